namespace TelmeTor.Interface
{
   public interface IResponse_JYOMS
    {

        /// <summary>
        /// 获取数据总参数
        /// </summary>
        /// <returns></returns>
        int getTotal();
    }

    
}
