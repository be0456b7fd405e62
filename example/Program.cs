/*
 * Example caller of the library: implements IControl by posting the parameters as JSON to the URL
 * given on the command line, logs the call and the answer, and prints the returned message.
 * Usage: Example.exe URL [key=value ...]
 */
using System;
using System.Collections;
using System.Net;
using TelmeTor.Interface;
using TelmeTor.Utils;
using TelmeTor.Web;

namespace TelmeTor.Example
{
    /// <summary>
    /// 以JSON方式POST参数的控制器
    /// </summary>
    public class PostControl : IControl
    {
        private string url;
        private LogUtils log;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="url">接口地址</param>
        /// <param name="log">日志</param>
        public PostControl(string url, LogUtils log)
        {
            this.url = url;
            this.log = log;
        }

        /// <summary>
        /// 执行同步信息
        /// </summary>
        public IResponseMessage excute(Hashtable param)
        {
            string body = JsonUtils.JsonSerializer(param);
            log.InfoLog("POST " + url + " " + body);
            HttpStatusCode statuscode;
            string answer = HttpUtils.PostSync(url, body, out statuscode);
            log.InfoLog("ANSWER " + (int)statuscode + " " + answer);
            return createResponseMessage((int)statuscode, answer);
        }

        /// <summary>
        /// 生成返回信息
        /// </summary>
        public IResponseMessage createResponseMessage(int code, String msg)
        {
            return new ResponseMessage(code, msg);
        }
    }

    /// <summary>
    /// 示例程序入口
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Example.exe URL [key=value ...]");
                return 1;
            }
            Hashtable param = new Hashtable();
            for (int i = 1; i < args.Length; i++)
            {
                int eq = args[i].IndexOf('=');
                if (eq > 0) param[args[i].Substring(0, eq)] = args[i].Substring(eq + 1);
            }
            IControl control = new PostControl(args[0], LogUtils.CreateInstance());
            Console.WriteLine(JsonUtils.JsonSerializer(control.excute(param)));
            return 0;
        }
    }
}
