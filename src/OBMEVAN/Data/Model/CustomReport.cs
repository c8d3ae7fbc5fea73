namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 自定义报表
    /// </summary>
   public class CustomReport
    {
       /// <summary>
       /// Other records refer to this report by this Id. ReportField.CRId is one such reference.
       /// </summary>
       public int Id { get; set; }

       /// <summary>
       /// 报表名称
       /// </summary>
       public string ReportName { get; set; }

       /// <summary>
       /// 备注
       /// </summary>
       public string Memo { get; set; }

       /// <summary>
       /// Shallow copy. The fields are immutable.
       /// </summary>
       public CustomReport Copy()
       {
           return (CustomReport)this.MemberwiseClone();
       }
    }
}
