namespace TelmeTor.Interface
{
    /// <summary>
    /// 返回信息基类
    /// </summary>
    public interface IResponse
    {
        /// <summary>
        /// 响应成功
        /// </summary>
        /// <returns></returns>
        bool IsResult();

        /// <summary>
        /// 获取数据总参数
        /// </summary>
        /// <returns></returns>
        int getTotal();
        
    }

}
