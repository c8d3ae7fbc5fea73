namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// One statement of a transaction run by ExecuteMultiSql; Parameters holds the helper's own
    /// parameter array (OleDbParameter[] or SqlParameter[]).
    /// </summary>
    public class SqlStatement
    {
        public string CommandText { get; set; }

        public object Parameters { get; set; }

        public EffentNextType EffentNextType { get; set; }
    }
}
