/*
 * Maintains the ReaderProperty table, where each row describes one reader by device (DevID) and
 * door (DoorID), through DbHelperOleDb with bound parameters. Add and Update write rows from the
 * ReaderProperty model, Delete and InitTable remove them, and GetList joins them to Machines to
 * build display rows ordered by ID.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// 数据访问类:ReaderProperty
    /// </summary>
    public class ReaderPropertyDal : IReaderProperty
    {
        public ReaderPropertyDal()
        { }
        #region  BasicMethod



        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {
            // Rows are matched on DevID rather than on ID, so every reader row of that device is
            // removed; the result is true when any row was reported deleted.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ReaderProperty ");
            strSql.Append(" where DevID=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer)
			};
            parameters[0].Value = id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Empties the whole table; the row count is not used.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ReaderProperty ");

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.ReaderProperty model)
        {
            // ID is written from model.Id as given, and model.Disable and model.VerifyType are
            // ignored: the new row always gets Disable 1 and VerifyType 0.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into ReaderProperty(");
            strSql.Append("DevID,DoorID,Address,create_operator,Disable,InOut,VerifyType,id,Type)");
            strSql.Append(" values (");
            strSql.Append("@p_devid,@p_doorid,@p_address,@p_create_operator,@p_Disable,@p_InOut,@p_VerifyType,@p_id,@p_type)");
            // Parameters bind by position, so this array must follow the column order of the
            // INSERT list.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_devid", OleDbType.Integer),
					new OleDbParameter("@p_doorid", OleDbType.Integer),
					new OleDbParameter("@p_address", OleDbType.Integer),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_Disable", OleDbType.Integer),
					new OleDbParameter("@p_InOut", OleDbType.Integer),
					new OleDbParameter("@p_VerifyType", OleDbType.Integer),
                    new OleDbParameter("@p_id", OleDbType.Integer),
                    new OleDbParameter("@p_type", OleDbType.Integer)
			};
            parameters[0].Value = model.DevID;
            parameters[1].Value = model.DoorId;
            parameters[2].Value = model.Address;
            parameters[3].Value = model.create_operator;
            parameters[4].Value = 1;  //门常开
            parameters[5].Value = model.InOut;
            parameters[6].Value = 0;
            parameters[7].Value = model.Id;
            parameters[8].Value = model.Type;

            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.ReaderProperty model)
        {
            // The row is matched on ID, DevId and DoorID together, and DoorID is set to the same
            // value it is matched on, so this update cannot move a reader to another door; it
            // returns true when at least one row was reported changed.
            string strSql = "update ReaderProperty set DoorID=@p_doorid,Address=@p_address,create_operator=@p_create_operator,Disable=@p_Disable,InOut=@p_InOut,VerifyType=@p_VerifyType ,Type=@p_type   where  ID=@p_id  and DevId=@p_devid  and DoorID=@p_doorid2 ";
            // OleDb binds by position, so the door id is passed twice, once for the SET list and
            // once as @p_doorid2 for the WHERE clause, and this order must match the placeholders;
            // a null create_operator is sent as DBNull.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_doorid", model.DoorId),
					new OleDbParameter("@p_address", model.Address),
					new OleDbParameter("@p_create_operator", (object)model.create_operator ?? DBNull.Value),
					new OleDbParameter("@p_Disable", model.Disable),
					new OleDbParameter("@p_InOut", model.InOut),
					new OleDbParameter("@p_VerifyType", model.VerifyType),
					new OleDbParameter("@p_type", model.Type),
					new OleDbParameter("@p_id", model.Id),
					new OleDbParameter("@p_devid", model.DevID),
					new OleDbParameter("@p_doorid2", model.DoorId)
			};


            int rows = DbHelperOleDb.ExecuteSql(strSql, parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion  BasicMethod
        #region  ExtensionMethod
        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("ID", "ReaderProperty");
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // MachineAlias and DoorID are joined with the & string-concatenation operator into
            // doorName, so alias M1 with door 2 gives M1_2; ch and res are constant columns, and
            // the inner join returns only readers whose DevID matches a Machines id.
            strSql.Append("SELECT  [Machines].[MachineAlias]&'_'& [ReaderProperty].[DoorID] as doorName, 'F' as ch ,\r\n[ReaderProperty].[DoorID] as doorId ,[ReaderProperty].[Address] as Rs, [ReaderProperty].[ID],Disable,InOut,VerifyType, [Machines].[MachineAlias] as machineName  ,'' as res , DevID, [ReaderProperty].Type\r\nFROM [ReaderProperty] INNER JOIN [Machines] ON [Machines].[id] = [ReaderProperty].[DevID] \r\n");
            // strWhere must not be null; a non-blank value becomes the whole WHERE clause, and the
            // result is always sorted by reader ID.
            if (strWhere.Trim() != "")
                strSql.Append(" where " + strWhere);
            return DbHelperOleDb.Query(strSql.ToString() + " order by [ReaderProperty].[ID] ");
        }

        #endregion  ExtensionMethod
    }
}
