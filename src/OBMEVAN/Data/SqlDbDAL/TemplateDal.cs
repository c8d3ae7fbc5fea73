/*
 * Reads and writes rows of the TEMPLATE table in SQL Server, turning OBMEVAN.Data.Model.Template
 * objects into ADO.NET parameters and turning query rows back into models. Single-row methods hand
 * one statement to DbHelperSQL. The list overloads of Add and Update call DbHelperSqlDbEx.Open
 * once, run the same statement for each model with refreshed parameter values, and then call
 * DbHelperSqlDbEx.Close, so those three calls must stay in that order. Query methods return
 * DataSets or DataTables, and DataConvert maps one full row back into a model for GetModel.
 * Several methods place caller-supplied text (filters, ordering, field lists, id lists) directly
 * into the SQL.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Collections.Generic;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:Template
	/// </summary>
	public class TemplateDal:ITemplate
	{
        
		/// <summary>
		/// Holds no fields, so instances are interchangeable; each method builds its SQL text and
		/// parameter array afresh on every call.
		/// </summary>
		public TemplateDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Passes the key column and the table name to the shared helper, which computes the
		// result; nothing in this class changes the value it returns.
		return DbHelperSQL.GetMaxID("TEMPLATEID", "TEMPLATE"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int TEMPLATEID)
		{
			// Counts rows with the given key; the id travels as an Int parameter named
			// @p_TEMPLATEID, so that name must stay the same in the SQL text and in the
			// SqlParameter.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from TEMPLATE");
			strSql.Append(" where TEMPLATEID=@p_TEMPLATEID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_TEMPLATEID", SqlDbType.Int,4)			};
			parameters[0].Value = TEMPLATEID;

			// DbHelperSQL.Exists turns the result of the count query into the boolean returned
			// here.
			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}
        /// <summary>
        ///批量增加数据
        /// </summary>
        public void Add(List<OBMEVAN.Data.Model.Template> list)
        {
            // A null list or an empty list returns without touching the database, so
            // DbHelperSqlDbEx.Open is never called for them.
            if (null != list)
            {
                if (list.Count > 0)
                {
                    //增加单个数据
                    StringBuilder strSql = new StringBuilder();
                    // The 27 column names and the 27 placeholders in the values list must stay in
                    // the same order, because INSERT pairs them by position.
                    strSql.Append("insert into TEMPLATE(");
                    // TEMPLATEID is not in the column list, so whatever TEMPLATEID the models
                    // carry is not written by this insert.
                    strSql.Append("USERID,FINGERID,TEMPLATE,TEMPLATE2,BITMAPPICTURE,BITMAPPICTURE2,BITMAPPICTURE3,BITMAPPICTURE4,USETYPE,EMACHINENUM,TEMPLATE1,Flag,DivisionFP,TEMPLATE4,TEMPLATE3,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,Valid,Fpversion,bio_type,SN,UTime)");
                    strSql.Append(" values (");
                    strSql.Append("@USERID,@FINGERID,@TEMPLATE,@TEMPLATE2,@BITMAPPICTURE,@BITMAPPICTURE2,@BITMAPPICTURE3,@BITMAPPICTURE4,@USETYPE,@EMACHINENUM,@TEMPLATE1,@Flag,@DivisionFP,@TEMPLATE4,@TEMPLATE3,@change_operator,@change_time,@create_operator,@create_time,@delete_operator,@delete_time,@status,@Valid,@Fpversion,@bio_type,@SN,@UTime)");
                    // One parameter array is built once and reused for every model. Each position
                    // must match the index used in the loop below; for example, index 2 is
                    // @TEMPLATE and is filled from model.TempPlate.
                    SqlParameter[] parameters ={
					new SqlParameter("@USERID", SqlDbType.Int,4),
					new SqlParameter("@FINGERID", SqlDbType.Int,4),
					new SqlParameter("@TEMPLATE", SqlDbType.Image),
					new SqlParameter("@TEMPLATE2", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE2", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE3", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE4", SqlDbType.Image),
					new SqlParameter("@USETYPE", SqlDbType.SmallInt,2),
					new SqlParameter("@EMACHINENUM", SqlDbType.NVarChar,3),
					new SqlParameter("@TEMPLATE1", SqlDbType.Image),
					new SqlParameter("@Flag", SqlDbType.SmallInt,2),
					new SqlParameter("@DivisionFP", SqlDbType.SmallInt,2),
					new SqlParameter("@TEMPLATE4", SqlDbType.Image),
					new SqlParameter("@TEMPLATE3", SqlDbType.Image),
					new SqlParameter("@change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@change_time", SqlDbType.DateTime),
					new SqlParameter("@create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@create_time", SqlDbType.DateTime),
					new SqlParameter("@delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@delete_time", SqlDbType.DateTime),
					new SqlParameter("@status", SqlDbType.Int,4),
					new SqlParameter("@Valid", SqlDbType.Int,4),
					new SqlParameter("@Fpversion", SqlDbType.NVarChar,50),
					new SqlParameter("@bio_type", SqlDbType.Int,4),
					new SqlParameter("@SN", SqlDbType.Int,4),
					new SqlParameter("@UTime", SqlDbType.DateTime)};
                    //开启连接
                    DbHelperSqlDbEx.Open();
                    // Every pass overwrites all 27 parameter values before executing, so no value
                    // from the previous model carries over into the next row.
                    for (int i = 0; i < list.Count; i++)
                    {
                        OBMEVAN.Data.Model.Template model = list[i];
                        parameters[0].Value = model.USERID;
                        parameters[1].Value = model.FINGERID;
                        parameters[2].Value = model.TempPlate;
                        parameters[3].Value = model.TEMPLATE2;
                        parameters[4].Value = model.BITMAPPICTURE;
                        parameters[5].Value = model.BITMAPPICTURE2;
                        parameters[6].Value = model.BITMAPPICTURE3;
                        parameters[7].Value = model.BITMAPPICTURE4;
                        parameters[8].Value = model.USETYPE;
                        parameters[9].Value = model.EMACHINENUM;
                        parameters[10].Value = model.TEMPLATE1;
                        parameters[11].Value = model.Flag;
                        parameters[12].Value = model.DivisionFP;
                        parameters[13].Value = model.TEMPLATE4;
                        parameters[14].Value = model.TEMPLATE3;
                        parameters[15].Value = model.change_operator;
                        parameters[16].Value = model.change_time;
                        parameters[17].Value = model.create_operator;
                        parameters[18].Value = model.create_time;
                        parameters[19].Value = model.delete_operator;
                        parameters[20].Value = model.delete_time;
                        parameters[21].Value = model.status;
                        parameters[22].Value = model.Valid;
                        parameters[23].Value = model.Fpversion;
                        parameters[24].Value = model.bio_type;
                        parameters[25].Value = model.SN;
                        parameters[26].Value = model.UTime;
                        // Runs between the Open and Close calls around the loop; the statement
                        // text is the same for every model and only the parameter values change.
                        DbHelperSqlDbEx.ExecuteSql(strSql.ToString(), parameters);
                    }
                    //关闭连接
                    DbHelperSqlDbEx.Close();
                }
            }
        }
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.Template model)
		{
			// Builds the same insert as the list overload, but runs it as a single statement
			// through DbHelperSQL with its own fresh parameter array.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into TEMPLATE(");
			strSql.Append("USERID,FINGERID,TEMPLATE,TEMPLATE2,BITMAPPICTURE,BITMAPPICTURE2,BITMAPPICTURE3,BITMAPPICTURE4,USETYPE,EMACHINENUM,TEMPLATE1,Flag,DivisionFP,TEMPLATE4,TEMPLATE3,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,Valid,Fpversion,bio_type,SN,UTime)");
			strSql.Append(" values (");
			strSql.Append("@USERID,@FINGERID,@TEMPLATE,@TEMPLATE2,@BITMAPPICTURE,@BITMAPPICTURE2,@BITMAPPICTURE3,@BITMAPPICTURE4,@USETYPE,@EMACHINENUM,@TEMPLATE1,@Flag,@DivisionFP,@TEMPLATE4,@TEMPLATE3,@change_operator,@change_time,@create_operator,@create_time,@delete_operator,@delete_time,@status,@Valid,@Fpversion,@bio_type,@SN,@UTime)");
						SqlParameter[] parameters = {
					new SqlParameter("@USERID", SqlDbType.Int,4),
					new SqlParameter("@FINGERID", SqlDbType.Int,4),
					new SqlParameter("@TEMPLATE", SqlDbType.Image),
					new SqlParameter("@TEMPLATE2", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE2", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE3", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE4", SqlDbType.Image),
					new SqlParameter("@USETYPE", SqlDbType.SmallInt,2),
					new SqlParameter("@EMACHINENUM", SqlDbType.NVarChar,3),
					new SqlParameter("@TEMPLATE1", SqlDbType.Image),
					new SqlParameter("@Flag", SqlDbType.SmallInt,2),
					new SqlParameter("@DivisionFP", SqlDbType.SmallInt,2),
					new SqlParameter("@TEMPLATE4", SqlDbType.Image),
					new SqlParameter("@TEMPLATE3", SqlDbType.Image),
					new SqlParameter("@change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@change_time", SqlDbType.DateTime),
					new SqlParameter("@create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@create_time", SqlDbType.DateTime),
					new SqlParameter("@delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@delete_time", SqlDbType.DateTime),
					new SqlParameter("@status", SqlDbType.Int,4),
					new SqlParameter("@Valid", SqlDbType.Int,4),
					new SqlParameter("@Fpversion", SqlDbType.NVarChar,50),
					new SqlParameter("@bio_type", SqlDbType.Int,4),
					new SqlParameter("@SN", SqlDbType.Int,4),
					new SqlParameter("@UTime", SqlDbType.DateTime)};
			parameters[0].Value = model.USERID;
			parameters[1].Value = model.FINGERID;
			parameters[2].Value = model.TempPlate;
			parameters[3].Value = model.TEMPLATE2;
			parameters[4].Value = model.BITMAPPICTURE;
			parameters[5].Value = model.BITMAPPICTURE2;
			parameters[6].Value = model.BITMAPPICTURE3;
			parameters[7].Value = model.BITMAPPICTURE4;
			parameters[8].Value = model.USETYPE;
			parameters[9].Value = model.EMACHINENUM;
			parameters[10].Value = model.TEMPLATE1;
			parameters[11].Value = model.Flag;
			parameters[12].Value = model.DivisionFP;
			parameters[13].Value = model.TEMPLATE4;
			parameters[14].Value = model.TEMPLATE3;
			parameters[15].Value = model.change_operator;
			parameters[16].Value = model.change_time;
			parameters[17].Value = model.create_operator;
			parameters[18].Value = model.create_time;
			parameters[19].Value = model.delete_operator;
			parameters[20].Value = model.delete_time;
			parameters[21].Value = model.status;
			parameters[22].Value = model.Valid;
			parameters[23].Value = model.Fpversion;
			parameters[24].Value = model.bio_type;
			parameters[25].Value = model.SN;
			parameters[26].Value = model.UTime;

			// Returns the helper's result unchanged. Other methods here store that value as the
			// affected row count, which would be 1 for one inserted row.
			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.Template model)
		{
			// Overwrites every column of the row whose TEMPLATEID matches model.TEMPLATEID,
			// including USERID and FINGERID, so the model must be fully filled in and not only the
			// fields meant to change.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update TEMPLATE set ");
			strSql.Append("USERID=@USERID,");
			strSql.Append("FINGERID=@FINGERID,");
			// The model property TempPlate supplies the TEMPLATE column, here as well as in both
			// Add methods and in DataConvert.
			strSql.Append("TEMPLATE=@TEMPLATE,");
			strSql.Append("TEMPLATE2=@TEMPLATE2,");
			strSql.Append("BITMAPPICTURE=@BITMAPPICTURE,");
			strSql.Append("BITMAPPICTURE2=@BITMAPPICTURE2,");
			strSql.Append("BITMAPPICTURE3=@BITMAPPICTURE3,");
			strSql.Append("BITMAPPICTURE4=@BITMAPPICTURE4,");
			strSql.Append("USETYPE=@USETYPE,");
			strSql.Append("EMACHINENUM=@EMACHINENUM,");
			strSql.Append("TEMPLATE1=@TEMPLATE1,");
			strSql.Append("Flag=@Flag,");
			strSql.Append("DivisionFP=@DivisionFP,");
			strSql.Append("TEMPLATE4=@TEMPLATE4,");
			strSql.Append("TEMPLATE3=@TEMPLATE3,");
			strSql.Append("change_operator=@change_operator,");
			strSql.Append("change_time=@change_time,");
			strSql.Append("create_operator=@create_operator,");
			strSql.Append("create_time=@create_time,");
			strSql.Append("delete_operator=@delete_operator,");
			strSql.Append("delete_time=@delete_time,");
			strSql.Append("status=@status,");
			strSql.Append("Valid=@Valid,");
			strSql.Append("Fpversion=@Fpversion,");
			strSql.Append("bio_type=@bio_type,");
			strSql.Append("SN=@SN,");
			strSql.Append("UTime=@UTime");
			strSql.Append(" where TEMPLATEID=@TEMPLATEID ");
						// The array lists TEMPLATEID, USERID and FINGERID last, although USERID
						// and FINGERID come first in the SQL. SqlClient matches parameters by
						// name, so only the indexes used in the assignments below have to agree
						// with this order.
						SqlParameter[] parameters = {
					new SqlParameter("@TEMPLATE", SqlDbType.Image),
					new SqlParameter("@TEMPLATE2", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE2", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE3", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE4", SqlDbType.Image),
					new SqlParameter("@USETYPE", SqlDbType.SmallInt,2),
					new SqlParameter("@EMACHINENUM", SqlDbType.NVarChar,3),
					new SqlParameter("@TEMPLATE1", SqlDbType.Image),
					new SqlParameter("@Flag", SqlDbType.SmallInt,2),
					new SqlParameter("@DivisionFP", SqlDbType.SmallInt,2),
					new SqlParameter("@TEMPLATE4", SqlDbType.Image),
					new SqlParameter("@TEMPLATE3", SqlDbType.Image),
					new SqlParameter("@change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@change_time", SqlDbType.DateTime),
					new SqlParameter("@create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@create_time", SqlDbType.DateTime),
					new SqlParameter("@delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@delete_time", SqlDbType.DateTime),
					new SqlParameter("@status", SqlDbType.Int,4),
					new SqlParameter("@Valid", SqlDbType.Int,4),
					new SqlParameter("@Fpversion", SqlDbType.NVarChar,50),
					new SqlParameter("@bio_type", SqlDbType.Int,4),
					new SqlParameter("@SN", SqlDbType.Int,4),
					new SqlParameter("@UTime", SqlDbType.DateTime),
					new SqlParameter("@TEMPLATEID", SqlDbType.Int,4),
					new SqlParameter("@USERID", SqlDbType.Int,4),
					new SqlParameter("@FINGERID", SqlDbType.Int,4)};

			parameters[0].Value = model.TempPlate;
			parameters[1].Value = model.TEMPLATE2;
			parameters[2].Value = model.BITMAPPICTURE;
			parameters[3].Value = model.BITMAPPICTURE2;
			parameters[4].Value = model.BITMAPPICTURE3;
			parameters[5].Value = model.BITMAPPICTURE4;
			parameters[6].Value = model.USETYPE;
			parameters[7].Value = model.EMACHINENUM;
			parameters[8].Value = model.TEMPLATE1;
			parameters[9].Value = model.Flag;
			parameters[10].Value = model.DivisionFP;
			parameters[11].Value = model.TEMPLATE4;
			parameters[12].Value = model.TEMPLATE3;
			parameters[13].Value = model.change_operator;
			parameters[14].Value = model.change_time;
			parameters[15].Value = model.create_operator;
			parameters[16].Value = model.create_time;
			parameters[17].Value = model.delete_operator;
			parameters[18].Value = model.delete_time;
			parameters[19].Value = model.status;
			parameters[20].Value = model.Valid;
			parameters[21].Value = model.Fpversion;
			parameters[22].Value = model.bio_type;
			parameters[23].Value = model.SN;
			parameters[24].Value = model.UTime;
			// Index 25 is @TEMPLATEID, the WHERE key; indexes 26 and 27 are @USERID and @FINGERID.
			parameters[25].Value = model.TEMPLATEID;
			parameters[26].Value = model.USERID;
			parameters[27].Value = model.FINGERID;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// True only when at least one row matched the key; a TEMPLATEID that is not in the
			// table gives false.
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
        /// Applies the same full-row update as the single-model Update to each model in the list,
        /// keyed by that model's TEMPLATEID. A null or empty list returns before Open is called.
        /// </summary>
        public void Update(List<OBMEVAN.Data.Model.Template> list)
        {
            if (null == list || list.Count == 0)
                return;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update TEMPLATE set ");
            strSql.Append("USERID=@USERID,");
            strSql.Append("FINGERID=@FINGERID,");
            strSql.Append("TEMPLATE=@TEMPLATE,");
            strSql.Append("TEMPLATE2=@TEMPLATE2,");
            strSql.Append("BITMAPPICTURE=@BITMAPPICTURE,");
            strSql.Append("BITMAPPICTURE2=@BITMAPPICTURE2,");
            strSql.Append("BITMAPPICTURE3=@BITMAPPICTURE3,");
            strSql.Append("BITMAPPICTURE4=@BITMAPPICTURE4,");
            strSql.Append("USETYPE=@USETYPE,");
            strSql.Append("EMACHINENUM=@EMACHINENUM,");
            strSql.Append("TEMPLATE1=@TEMPLATE1,");
            strSql.Append("Flag=@Flag,");
            strSql.Append("DivisionFP=@DivisionFP,");
            strSql.Append("TEMPLATE4=@TEMPLATE4,");
            strSql.Append("TEMPLATE3=@TEMPLATE3,");
            strSql.Append("change_operator=@change_operator,");
            strSql.Append("change_time=@change_time,");
            strSql.Append("create_operator=@create_operator,");
            strSql.Append("create_time=@create_time,");
            strSql.Append("delete_operator=@delete_operator,");
            strSql.Append("delete_time=@delete_time,");
            strSql.Append("status=@status,");
            strSql.Append("Valid=@Valid,");
            strSql.Append("Fpversion=@Fpversion,");
            strSql.Append("bio_type=@bio_type,");
            strSql.Append("SN=@SN,");
            strSql.Append("UTime=@UTime");
            strSql.Append(" where TEMPLATEID=@TEMPLATEID ");

            //开启连接
            DbHelperSqlDbEx.Open();
            // Built once after Open and refilled for each model. The order, with TEMPLATEID,
            // USERID and FINGERID at the end, matches the single-model Update, so the same
            // index-to-column mapping applies.
            SqlParameter[] parameters = {
					new SqlParameter("@TEMPLATE", SqlDbType.Image),
					new SqlParameter("@TEMPLATE2", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE2", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE3", SqlDbType.Image),
					new SqlParameter("@BITMAPPICTURE4", SqlDbType.Image),
					new SqlParameter("@USETYPE", SqlDbType.SmallInt,2),
					new SqlParameter("@EMACHINENUM", SqlDbType.NVarChar,3),
					new SqlParameter("@TEMPLATE1", SqlDbType.Image),
					new SqlParameter("@Flag", SqlDbType.SmallInt,2),
					new SqlParameter("@DivisionFP", SqlDbType.SmallInt,2),
					new SqlParameter("@TEMPLATE4", SqlDbType.Image),
					new SqlParameter("@TEMPLATE3", SqlDbType.Image),
					new SqlParameter("@change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@change_time", SqlDbType.DateTime),
					new SqlParameter("@create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@create_time", SqlDbType.DateTime),
					new SqlParameter("@delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@delete_time", SqlDbType.DateTime),
					new SqlParameter("@status", SqlDbType.Int,4),
					new SqlParameter("@Valid", SqlDbType.Int,4),
					new SqlParameter("@Fpversion", SqlDbType.NVarChar,50),
					new SqlParameter("@bio_type", SqlDbType.Int,4),
					new SqlParameter("@SN", SqlDbType.Int,4),
					new SqlParameter("@UTime", SqlDbType.DateTime),
					new SqlParameter("@TEMPLATEID", SqlDbType.Int,4),
					new SqlParameter("@USERID", SqlDbType.Int,4),
					new SqlParameter("@FINGERID", SqlDbType.Int,4)};
            // Each model gets its own ExecuteSql call, so a list of n models sends n update
            // statements; no count of matched rows is collected or returned.
            for (int i = 0; i < list.Count; i++)
            {
                OBMEVAN.Data.Model.Template model = list[i];
                parameters[0].Value = model.TempPlate;
                parameters[1].Value = model.TEMPLATE2;
                parameters[2].Value = model.BITMAPPICTURE;
                parameters[3].Value = model.BITMAPPICTURE2;
                parameters[4].Value = model.BITMAPPICTURE3;
                parameters[5].Value = model.BITMAPPICTURE4;
                parameters[6].Value = model.USETYPE;
                parameters[7].Value = model.EMACHINENUM;
                parameters[8].Value = model.TEMPLATE1;
                parameters[9].Value = model.Flag;
                parameters[10].Value = model.DivisionFP;
                parameters[11].Value = model.TEMPLATE4;
                parameters[12].Value = model.TEMPLATE3;
                parameters[13].Value = model.change_operator;
                parameters[14].Value = model.change_time;
                parameters[15].Value = model.create_operator;
                parameters[16].Value = model.create_time;
                parameters[17].Value = model.delete_operator;
                parameters[18].Value = model.delete_time;
                parameters[19].Value = model.status;
                parameters[20].Value = model.Valid;
                parameters[21].Value = model.Fpversion;
                parameters[22].Value = model.bio_type;
                parameters[23].Value = model.SN;
                parameters[24].Value = model.UTime;
                parameters[25].Value = model.TEMPLATEID;
                parameters[26].Value = model.USERID;
                parameters[27].Value = model.FINGERID;

                // All updates share the single Open before the loop, and Close is called once
                // after the loop ends.
                DbHelperSqlDbEx.ExecuteSql(strSql.ToString(), parameters);
            }

            //关闭连接
            DbHelperSqlDbEx.Close();
        }

         /// <summary>
        /// 更新一批数据
        /// </summary>
        public void Update(List<OBMEVAN.Data.Model.Template> list, int FpVersion)
        {
            // A null or empty list leaves the table untouched and skips both Open and Close.
            if (null == list || list.Count == 0)
                return;

            StringBuilder strSql = new StringBuilder();
            // A list is used because the first parameter depends on FpVersion; position 0 is
            // always the template column and position 1 is always the key.
            List<SqlParameter> parameters = new List<SqlParameter>();

            strSql.Append("update TEMPLATE set ");
            // FpVersion 9 selects column TEMPLATE3. Any other value, for example 10, selects
            // TEMPLATE4, giving "update TEMPLATE set TEMPLATE4=@TEMPLATE4  where
            // TEMPLATEID=@TEMPLATEID ". No other column is changed.
            if (FpVersion == 9)
            {
                strSql.Append("TEMPLATE3=@TEMPLATE3 ");
                parameters.Add(new SqlParameter("@TEMPLATE3", SqlDbType.Image));
            }
            else
            {
                strSql.Append("TEMPLATE4=@TEMPLATE4 ");
                parameters.Add(new SqlParameter("@TEMPLATE4", SqlDbType.Image));
            }
            strSql.Append(" where TEMPLATEID=@TEMPLATEID ");
            parameters.Add(new SqlParameter("@TEMPLATEID", SqlDbType.Int, 4));

            //开启连接
            DbHelperSqlDbEx.Open();
            for (int i = 0; i < list.Count; i++)
            {
                OBMEVAN.Data.Model.Template model = list[i];
                // Repeats the FpVersion == 9 test from the SQL construction, so the value sent
                // always comes from the model property that matches the column named in the
                // statement.
                parameters[0].Value = FpVersion == 9 ? model.TEMPLATE3 : model.TEMPLATE4;
                parameters[1].Value = model.TEMPLATEID;

                // ToArray makes a new array on each pass, but it holds the same two SqlParameter
                // objects whose values were just set.
                DbHelperSqlDbEx.ExecuteSql(strSql.ToString(), parameters.ToArray());
            }

            //关闭连接
            DbHelperSqlDbEx.Close();
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int TEMPLATEID)
		{
			
			// Removes the rows whose TEMPLATEID equals the argument, which is sent as parameter
			// @p_TEMPLATEID.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from TEMPLATE ");
			strSql.Append(" where TEMPLATEID=@p_TEMPLATEID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_TEMPLATEID", SqlDbType.Int,4)			};
			parameters[0].Value = TEMPLATEID;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			// True when at least one row was removed; deleting an id that is not present returns
			// false.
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
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string TEMPLATEIDlist )
		{
			// TEMPLATEIDlist is placed inside the IN parentheses exactly as given, so it must
			// already be comma-separated SQL values; for example, "3,8,12" gives "where TEMPLATEID
			// in (3,8,12)".
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from TEMPLATE ");
			strSql.Append(" where TEMPLATEID in ("+TEMPLATEIDlist + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString());
			// Returns true if any row was deleted and false when none of the listed ids matched.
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
        /// DataRow转换成Model
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public Model.Template DataConvert(DataRow dr)
        {
            // Starts from a new model, so columns that are NULL or empty keep the model's default
            // values.
            Model.Template model = new Model.Template();
            // The row must contain every column checked below, because DataRow's indexer throws
            // for an unknown column name. A database NULL arrives as DBNull.Value, whose ToString
            // is an empty string, so the second test is the one that skips NULLs.
            if (dr["TEMPLATEID"] != null && dr["TEMPLATEID"].ToString() != "")
            {
                model.TEMPLATEID = int.Parse(dr["TEMPLATEID"].ToString());
            }
            if (dr["USERID"] != null && dr["USERID"].ToString() != "")
            {
                model.USERID = int.Parse(dr["USERID"].ToString());
            }
            if (dr["FINGERID"] != null && dr["FINGERID"].ToString() != "")
            {
                model.FINGERID = int.Parse(dr["FINGERID"].ToString());
            }
            if (dr["TEMPLATE"] != null && dr["TEMPLATE"].ToString() != "")
            {
                // Binary columns are cast directly to byte[]. A non-null array's ToString is its
                // type name, so it passes the empty-string test even when the array has zero
                // length.
                model.TempPlate = (byte[])dr["TEMPLATE"];
            }
            if (dr["TEMPLATE2"] != null && dr["TEMPLATE2"].ToString() != "")
            {
                model.TEMPLATE2 = (byte[])dr["TEMPLATE2"];
            }
            if (dr["BITMAPPICTURE"] != null && dr["BITMAPPICTURE"].ToString() != "")
            {
                model.BITMAPPICTURE = (byte[])dr["BITMAPPICTURE"];
            }
            if (dr["BITMAPPICTURE2"] != null && dr["BITMAPPICTURE2"].ToString() != "")
            {
                model.BITMAPPICTURE2 = (byte[])dr["BITMAPPICTURE2"];
            }
            if (dr["BITMAPPICTURE3"] != null && dr["BITMAPPICTURE3"].ToString() != "")
            {
                model.BITMAPPICTURE3 = (byte[])dr["BITMAPPICTURE3"];
            }
            if (dr["BITMAPPICTURE4"] != null && dr["BITMAPPICTURE4"].ToString() != "")
            {
                model.BITMAPPICTURE4 = (byte[])dr["BITMAPPICTURE4"];
            }
            if (dr["USETYPE"] != null && dr["USETYPE"].ToString() != "")
            {
                // Numeric columns go through ToString and Parse, so any numeric type the reader
                // returns is accepted as long as its text fits the target type.
                model.USETYPE = short.Parse(dr["USETYPE"].ToString());
            }
            if (dr["EMACHINENUM"] != null && dr["EMACHINENUM"].ToString() != "")
            {
                // Text columns are copied as their string value; an empty string is skipped just
                // like NULL, so the model keeps its default.
                model.EMACHINENUM = dr["EMACHINENUM"].ToString();
            }
            if (dr["TEMPLATE1"] != null && dr["TEMPLATE1"].ToString() != "")
            {
                model.TEMPLATE1 = (byte[])dr["TEMPLATE1"];
            }
            if (dr["Flag"] != null && dr["Flag"].ToString() != "")
            {
                // Unlike the other numeric columns, Flag is unboxed with a direct cast, which
                // succeeds only when the stored value is a boxed short, as a SmallInt column
                // supplies.
                model.Flag = (short)dr["Flag"];
            }
            if (dr["DivisionFP"] != null && dr["DivisionFP"].ToString() != "")
            {
                model.DivisionFP = short.Parse(dr["DivisionFP"].ToString());
            }
            if (dr["TEMPLATE4"] != null && dr["TEMPLATE4"].ToString() != "")
            {
                model.TEMPLATE4 = (byte[])dr["TEMPLATE4"];
            }
            if (dr["TEMPLATE3"] != null && dr["TEMPLATE3"].ToString() != "")
            {
                model.TEMPLATE3 = (byte[])dr["TEMPLATE3"];
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // DateTime.Parse reads text that DateTime.ToString produced under the same current
                // culture, so the round trip keeps the value to whole seconds and drops any
                // fraction.
                model.change_time = DateTime.Parse(dr["change_time"].ToString());
            }
            if (dr["create_operator"] != null && dr["create_operator"].ToString() != "")
            {
                model.create_operator = dr["create_operator"].ToString();
            }
            if (dr["create_time"] != null && dr["create_time"].ToString() != "")
            {
                model.create_time = DateTime.Parse(dr["create_time"].ToString());
            }
            if (dr["delete_operator"] != null && dr["delete_operator"].ToString() != "")
            {
                model.delete_operator = dr["delete_operator"].ToString();
            }
            if (dr["delete_time"] != null && dr["delete_time"].ToString() != "")
            {
                model.delete_time = DateTime.Parse(dr["delete_time"].ToString());
            }
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["Valid"] != null && dr["Valid"].ToString() != "")
            {
                model.Valid = int.Parse(dr["Valid"].ToString());
            }
            if (dr["Fpversion"] != null && dr["Fpversion"].ToString() != "")
            {
                model.Fpversion = dr["Fpversion"].ToString();
            }
            if (dr["bio_type"] != null && dr["bio_type"].ToString() != "")
            {
                model.bio_type = int.Parse(dr["bio_type"].ToString());
            }
            if (dr["SN"] != null && dr["SN"].ToString() != "")
            {
                model.SN = int.Parse(dr["SN"].ToString());
            }
            if (dr["UTime"] != null && dr["UTime"].ToString() != "")
            {
                model.UTime = DateTime.Parse(dr["UTime"].ToString());
            }
            return model;
        }

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.Template GetModel(int TEMPLATEID)
		{
			
			// Selects the same 28 columns that DataConvert reads, so the two column lists must
			// change together.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" TEMPLATEID,USERID,FINGERID,TEMPLATE,TEMPLATE2,BITMAPPICTURE,BITMAPPICTURE2,BITMAPPICTURE3,BITMAPPICTURE4,USETYPE,EMACHINENUM,TEMPLATE1,Flag,DivisionFP,TEMPLATE4,TEMPLATE3,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,Valid,Fpversion,bio_type,SN,UTime ");
			strSql.Append(" from TEMPLATE ");
			// TEMPLATEID is an int, so the concatenated text is always a number; for example, 42
			// gives "where TEMPLATEID=42".
			strSql.Append(" where TEMPLATEID=" + TEMPLATEID+"" );
			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			// Null is returned when the helper gives no DataSet, no table or no row; if several
			// rows match, only the first is converted.
			if(ds!=null)
			{
				if (ds.Tables.Count > 0 )
				{
					if (ds.Tables[0].Rows.Count > 0)
					{
						return DataConvert(ds.Tables[0].Rows[0]);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// strWhere is appended after " where " exactly as given. It must not be null, because
			// Trim is called on it; pass an empty or blank string to get all rows.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select TEMPLATEID,USERID,FINGERID,TEMPLATE,TEMPLATE2,BITMAPPICTURE,BITMAPPICTURE2,BITMAPPICTURE3,BITMAPPICTURE4,USETYPE,EMACHINENUM,TEMPLATE1,Flag,DivisionFP,TEMPLATE4,TEMPLATE3,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,Valid,Fpversion,bio_type,SN,UTime ");
			strSql.Append(" FROM TEMPLATE ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// The result holds every binary column for each matched row.
			return DbHelperSQL.Query(strSql.ToString());
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
            // A Top of zero or less leaves out the TOP clause; Top 10 produces "select  top 10
            // TEMPLATEID,...".
            if(Top>0)
            {
                strSql.Append(" top "+Top.ToString()+"");
            }
            strSql.Append(" TEMPLATEID,USERID,FINGERID,TEMPLATE,TEMPLATE2,BITMAPPICTURE,BITMAPPICTURE2,BITMAPPICTURE3,BITMAPPICTURE4,USETYPE,EMACHINENUM,TEMPLATE1,Flag,DivisionFP,TEMPLATE4,TEMPLATE3,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,Valid,Fpversion,bio_type,SN,UTime ");
			strSql.Append(" FROM TEMPLATE ");
			// Same filter rule as the other GetList: the text must not be null, and blank text
			// means no WHERE clause.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// ORDER BY is always appended, so filedOrder must name at least one column or
			// expression, for example "TEMPLATEID desc".
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

        /// <summary>
        /// 获取人员模板统计(键值：UserId、所拥有的模版数量)
        /// </summary>
        public Dictionary<int, int> GetUserId_TemplateCountDic(string Filter)
        {
            // Maps each USERID to the number of TEMPLATEID values it has among the rows that pass
            // Filter; Filter may be null or blank to cover the whole table.
            Dictionary<int, int> dic_UserTemplateCount = new Dictionary<int, int>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select Count(TEMPLATEID) as TemplateCount,USERID From TEMPLATE ");
            if ((null != Filter) && (Filter.Trim() != ""))
            {
                strSql.Append("where " + Filter);
            }
            // Grouping by user gives one row per USERID, so Add below never meets a repeated key.
            // The group for a NULL USERID has empty text and fails TryParse, so it is left out.
            strSql.Append(" Group by UserId ");
            // Expects the helper to return a DataSet with at least one table; the first table
            // holds the grouped counts.
            DataTable dt = DbHelperSQL.Query(strSql.ToString()).Tables[0];
            int UserId, TemplateCount;
            foreach (DataRow dr in dt.Rows)
            {
                // Rows whose count or user id does not parse as an int are skipped and the loop
                // continues; for example, a row with TemplateCount 3 and USERID 7 becomes dic[7] =
                // 3.
                if (!int.TryParse(dr["TemplateCount"].ToString(), out TemplateCount))
                {
                    continue;
                }
                else
                {
                    if (!int.TryParse(dr["USERID"].ToString(), out UserId))
                    {
                        continue;
                    }

                    dic_UserTemplateCount.Add(UserId, TemplateCount);
                }
            }
            return dic_UserTemplateCount;
        }

        /// <summary>
        /// Returns only the columns named in Fields, inserted verbatim into the select list, with
        /// an optional WHERE. For example, Fields "USERID,FINGERID" and a blank strWhere give
        /// "Select USERID,FINGERID From TEMPLATE ". These rows lack the other columns, so they
        /// cannot be passed to DataConvert.
        /// </summary>
        public DataTable GetFields(string Fields, string strWhere)
        {
            string sql = string.Format("Select {0} From TEMPLATE ", Fields);
            if (null != strWhere && strWhere.Trim() != "")
            {
                sql += "Where " + strWhere;
            }
            // Only the first table of the DataSet is returned.
            DataTable dt = DbHelperSQL.Query(sql).Tables[0];
            return dt;
        }

        #endregion

        #region 重新拉取指纹时将旧数据删除
        /// <summary>
        /// 删除指纹表中所有数据
        /// </summary>
        public void InitTable()
        {
            // TRUNCATE TABLE removes every row of TEMPLATE in one statement, with no filter and no
            // row-by-row deletes.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("truncate table TEMPLATE");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());

        }
        #endregion

        /// <summary>
        /// 修改所有门禁相关表中状态，是否为迁移效力机可用数据，迁移过或者还未拉取的数据置为"0"，未迁移的置为"1"
        /// </summary>
        public bool Update_StateMigrationFlag(int TEMPLATEID)
        {

            // Sets StateMigrationFlag to '1' for the row with the given TEMPLATEID. No other
            // method here selects or writes this column, so models never carry it.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update TEMPLATE set StateMigrationFlag='1' ");
            strSql.Append(" where TEMPLATEID=@TEMPLATEID ");
            SqlParameter[] parameters = {
					new SqlParameter("@TEMPLATEID", SqlDbType.Int,4)			};

            parameters[0].Value = TEMPLATEID;
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            // True only if a row with that id exists and was updated.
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
        /// 修改所有门禁相关表中状态，批量处理，是否为迁移效力机可用数据，迁移过或者还未拉取的数据置为"0"，未迁移的置为"1"
        /// </summary>
        public bool UpdateList_StateMigrationFlag(List<int> lists)
        {
            StringBuilder strSql = new StringBuilder();
            string sqlLst = string.Empty;
             
               // Null or empty input returns false without any database call.
               if (null != lists && lists.Count > 0)
            {
                // Each id is written followed by a comma, so [3, 8, 12] gives "3,8,12,", and the
                // trailing comma is then removed to leave "3,8,12".
                for (int i = 0; i < lists.Count; i++)
                {
                    strSql.Append(lists[i].ToString()).Append(",");
                }
                // The list has at least one element at this point, so the builder is never empty
                // here and one character is always removed.
                if ( strSql.ToString().Length>0) {
                 strSql.Remove(strSql.Length - 1, 1);
                }
              sqlLst=strSql.ToString();
                   StringBuilder strSqlTwo = new StringBuilder();
            strSqlTwo.Append("update TEMPLATE set StateMigrationFlag='1' ");
            // The ids are ints, so the IN list holds only digits, minus signs and commas.
            strSqlTwo.Append(" where TEMPLATEID in ("+sqlLst+")");
            int rows = DbHelperSQL.ExecuteSql(strSqlTwo.ToString());
            // True whenever the helper's result is zero or more, so a call where no listed id
            // matches still returns true, unlike the single-id version, which needs at least one
            // updated row.
            return rows >= 0;
                   }
                   else return false;

        }

    }
}
