/*
 * Maintains reader settings in ReaderProperty, one row per device (DevID) and door. Insert and
 * delete use parameterized SQL through DbHelperSQL, while Update and GetList build SQL text from
 * the values; GetList joins Machines to name each door.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:ReaderPropertyDal
	/// </summary>
    public class ReaderPropertyDal : IReaderProperty
    {
        public ReaderPropertyDal()
		{}
		#region  BasicMethod



		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from ReaderProperty ");
			// Matches DevID, not ID, so every reader row of that device is removed.
			strSql.Append(" where DevID=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int)			};
			parameters[0].Value = id;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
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
        /// 初始化表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ReaderProperty ");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.ReaderProperty model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into ReaderProperty(");
			strSql.Append("DevID,DoorID,Address,create_operator,Disable,InOut,VerifyType,id,Type)");
			strSql.Append(" values (");
			strSql.Append("@p_devid,@p_doorid,@p_address,@p_create_operator,@p_Disable,@p_InOut,@p_VerifyType,@p_id,@p_type)");
			SqlParameter[] parameters = {
					new SqlParameter("@p_devid", SqlDbType.Int),
					new SqlParameter("@p_doorid", SqlDbType.Int),
					new SqlParameter("@p_address", SqlDbType.Int),
					new SqlParameter("@p_create_operator", SqlDbType.VarChar,50),
					new SqlParameter("@p_Disable", SqlDbType.Int),
					new SqlParameter("@p_InOut", SqlDbType.Int),
					new SqlParameter("@p_VerifyType", SqlDbType.Int),
					new SqlParameter("@p_id", SqlDbType.Int),
					new SqlParameter("@p_type",SqlDbType.Int)};
			parameters[0].Value = model.DevID;
			parameters[1].Value = model.DoorId;
			parameters[2].Value = model.Address;
			parameters[3].Value = model.create_operator;
			// Disable, InOut and VerifyType are always inserted as 1, 0 and 0, whatever the model
			// holds; only Update writes the model's values for them.
			parameters[4].Value = 1;
			parameters[5].Value = 0;
			parameters[6].Value = 0;
			// The id comes from the model, so the caller must supply an unused value.
			parameters[7].Value = model.Id;
            parameters[8].Value = model.Type;
			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.ReaderProperty model)
		{
			// Single quotes are doubled inside the quoted operator name, and a null operator
			// becomes an empty string; every other value is a number formatted in directly.
			string createOperator = model.create_operator == null ? "" : model.create_operator.Replace("'", "''");
			// model.DoorId fills both the new DoorID and the DoorID filter, so the door number
			// never changes. For example, Id 3, DevID 2 and DoorId 1 update only the row holding
			// all three values.
			string sqlUpdate = string.Format(@"update ReaderProperty set DoorID={1},Address={2},create_operator='{3}',Disable={4},InOut={5},VerifyType={6},Type={9}    where ID={0}  and DevId={7}  and DoorID={8}   ", model.Id, model.DoorId, model.Address, createOperator, model.Disable, model.InOut, model.VerifyType, model.DevID, model.DoorId,model.Type);
            int rows = DbHelperSQL.ExecuteSql(sqlUpdate);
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
        /// 获取最大编号
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperSQL.GetMaxID("ID", "ReaderProperty");
        }

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			
			StringBuilder strSql=new StringBuilder();
            // doorName joins the machine alias and door number, so alias M1 with door 2 gives
            // M1_2. The inner join drops readers whose DevID has no matching machine.
            strSql.Append("SELECT  [Machines].[MachineAlias]+'_'+CAST([ReaderProperty].[DoorID] AS nvarchar(10)) as doorName, 'F' as ch ,\r\n[ReaderProperty].[DoorID]  as doorId ,[ReaderProperty].[Address] as Rs, [ReaderProperty].[ID],Disable,InOut,VerifyType, [Machines].[MachineAlias] as machineName   ,'' as res,  DevID, [ReaderProperty].Type\r\nFROM [ReaderProperty] INNER JOIN [Machines] ON [Machines].[id] = [ReaderProperty].[DevID]  ");
			if(strWhere.Trim()!="")
			{
				// Both tables have an id column, so strWhere has to qualify it.
				strSql.Append(" where "+strWhere);
			}
            return DbHelperSQL.Query(strSql.ToString() + " order by [ReaderProperty].[ID] ");
		}
		#endregion  BasicMethod
	}
}
