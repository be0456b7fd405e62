namespace TelmeTor.Interface
{
    /// <summary>
    /// 请求信息基类
    /// </summary>
    public interface IRequest
    {

        /// <summary>
        /// 设置分页大小
        /// </summary>
        /// <returns></returns>
        void setPageSize(int pagesize);


        /// <summary>
        /// 设置页码
        /// </summary>
        /// <returns></returns>
        void setPageNo(int pageno);


        /// <summary>
        /// 获取分页大小
        /// </summary>
        /// <returns></returns>
        int getPageSize();

        /// <summary>
        /// 商品编码
        /// </summary>
        /// <returns></returns>
        string getItemCode();


        /// <summary>
        /// 库存编码
        /// </summary>
        /// <returns></returns>
        string getSkuCode();

    }
   
    
}
