namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// How a statement of ExecuteMultiSql decides whether the batch goes on.
    /// </summary>
    public enum EffentNextType
    {
        /// <summary>No condition.</summary>
        None,
        /// <summary>A count( query that must find rows, else the batch is rolled back.</summary>
        WhenHaveContine,
        /// <summary>A count( query that must find no rows, else the batch is rolled back.</summary>
        WhenNoHaveContine,
        /// <summary>A statement that must change at least one row, else the batch is rolled back.</summary>
        ExcuteEffectRows
    }
}
