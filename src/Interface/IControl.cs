/*
 * Contract for a controller that runs a request from a Hashtable and builds code-and-message
 * responses.
 */
using System;

namespace TelmeTor.Interface
{
    public interface IControl
    {
        /// <summary>
        /// 执行同步信息
        /// </summary>
        /// <returns></returns>
       IResponseMessage excute( System.Collections.Hashtable param);
        IResponseMessage createResponseMessage(int code,String msg);
    }
}
