namespace TelmeTor.Interface
{
    /// <summary>
    /// 控制器返回信息接口
    /// </summary>
    public interface IResponseMessage
    {
        /// <summary>
        /// 返回码
        /// </summary>
        int code { get; set; }

        /// <summary>
        /// 返回信息
        /// </summary>
        string msg { get; set; }

    }
}
