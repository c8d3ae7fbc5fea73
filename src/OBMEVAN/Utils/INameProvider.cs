/*
 * Contract for objects exposing a readable and writable Name.
 */
namespace OBMEVAN.Utils
{
    /// <summary>
    /// 定义Name属性接口
    /// </summary>
    public interface INameProvider
    {
        string Name
        {
            get;
            set;
        }
    }
}
