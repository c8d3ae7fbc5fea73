namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 报表字段
    /// </summary>
    public class ReportField
    {
        /// <summary>
        /// CRId ties the field to CustomReport.Id. ShowIndex orders the columns.
        /// </summary>
        public int CRId { get; set; }

        /// <summary>
        /// 表名称
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// 字段名
        /// </summary>
        public string FieldName { get; set; }

        public int ShowIndex { get; set; }
    }
}
