using TelmeTor.Utils;

namespace TelmeTor.Interface
{

    /// <summary>
    /// 订单系统的Model层
    /// </summary>
   public interface IModel_JYOMS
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
