using TelmeTor.Interface;
using System.Runtime.Serialization;

namespace TelmeTor.Web
{
    /// <summary>
    /// 返回类信息基类
    /// </summary>
    public class ResponseMessage:IResponseMessage
    {   /// <summary>
        /// 返回码
        /// </summary>
        [DataMember]
        public  int code { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        [DataMember]
        public  string msg { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ResponseMessage()
        {
            code = 0;
            msg = string.Empty;
        }
          /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="code">返回码</param>
        /// <param name="message">消息</param>
        public ResponseMessage(int code, string message)
        {
            this.code = code;
            this.msg = message;
        }
    }
}
