using System;
using ADODB;

namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// The connection of a DbHelperADODB instance: Open before GetRecordSet, ExecuteScalar or the
    /// transaction methods; Close (also run by Dispose) closes every recordset and the connection.
    /// </summary>
    public partial class DbHelperADODB
    {
        public void Open()
        {
            batConn = new ConnectionClass();
            batConn.BeginTransComplete += batConn_BeginTransComplete;
            batConn.CommitTransComplete += batConn_CommitTransComplete;
            batConn.RollbackTransComplete += batConn_RollbackTransComplete;
            batConn.Open(ConnectionString, "", "", -1);
        }

        public void Close()
        {
            if (lstRS != null)
                ClearRecordSet();
            if (batConn != null && batConn.State != 0)
                batConn.Close();
        }
    }
}
