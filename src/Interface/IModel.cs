using TelmeTor.Utils;
namespace TelmeTor.Interface
{
    /// <summary>
    /// WebApi的Model层
    /// </summary>
    public interface IModel
    {
        /// <summary>
        /// 设置日志
        /// </summary>
        /// <param name="log"></param>
        void setLog(LogUtils log);

        /// <summary>
        /// 设置URL地址
        /// </summary>
        /// <param name="apiurl"></param>
        void setApiUrl(string apiurl);

        /// <summary>
        /// 设置secretkey
        /// </summary>
        /// <param name="secretkey"></param>
        void setSecretkey(string secretkey);

        /// <summary>
        /// 设置appkey
        /// </summary>
        /// <param name="appkey"></param>
        void setAppkey(string appkey);

        /// <summary>
        /// 设置sessionkey
        /// </summary>
        /// <param name="sessionkey"></param>
        void setSessionkey(string sessionkey);

        /// <summary>
        /// 查询商品列表接口
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        IResponse GetProductAll(IRequest req);

        /// <summary>
        /// 查询库存接口
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        IResponse GetStock(IRequest req);

        /// <summary>
        /// 推送库存接口
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        IResponse UpdateStock(IRequest req);

        /// <summary>
        /// 推送物流接口
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        IResponse UpdateExpressNo(IRequest req);

    }
}
