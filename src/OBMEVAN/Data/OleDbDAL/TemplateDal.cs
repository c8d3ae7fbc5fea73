/*
 * Reads and writes rows of the TEMPLATE table through OleDb and maps each row to and from
 * Data.Model.Template. Single-row inserts, updates, deletes and queries go through DbHelperOleDb.
 * The list-based Add and Update methods call DbHelperOleDbEx.Open before their loop of statements
 * and DbHelperOleDbEx.Close after it, so every row's statement runs between those two calls. OleDb
 * binds parameters by position, not by name, so each parameter array must keep the same order as
 * the placeholders in its SQL text. DataConvert turns a fetched DataRow back into a model for
 * GetModel, while the list, count and field queries append caller-supplied filter text to the SQL
 * as given.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:Template
	/// </summary>
	public class TemplateDal:ITemplate
	{
		/// <summary>
		/// The class holds no fields; every method builds its own SQL text and parameter objects on
		/// each call, so instances carry no state between calls.
		/// </summary>
		public TemplateDal()
		{}
        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // The column and table names are handed to the helper, which produces the value; this
            // class adds nothing to it.
            return DbHelperOleDb.GetMaxID("TEMPLATEID", "TEMPLATE");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int TEMPLATEID)
        {
            // Counts rows with the given key and lets DbHelperOleDb.Exists turn that count into a
            // bool.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from TEMPLATE");
            strSql.Append(" where TEMPLATEID=@p_TEMPLATEID");
            // A single Integer parameter of size 4 carries the key, so the id goes to the database
            // as a bound value rather than as SQL text.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_TEMPLATEID", OleDbType.Integer,4)			};
            parameters[0].Value = TEMPLATEID;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 增加一条数据
        /// 开启事务使用，Open(),Close()方法不可少
        /// 使用方法：要操作的地方调用此方法
		/// </summary>
        public void Add(System.Collections.Generic.List<Data.Model.Template> list)
		{
            // A null or empty list does nothing: Open and Close are not called and no SQL is sent.
            if (list != null && list.Count > 0)
            {
                // Opens the DbHelperOleDbEx connection once for the whole batch; the inserts in
                // the loop below go through the same helper, and Close is called only after the
                // last row.
                DbHelperOleDbEx.Open();
                for (int i = 0; i < list.Count; i++)
                {
                    // The list is already typed as Template, so this cast never changes the
                    // element; a null element stays null and throws NullReferenceException at the
                    // first property read below.
                    Data.Model.Template model = list[i] as Data.Model.Template;
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("insert into TEMPLATE(");
                    // Lists 27 columns and leaves out TEMPLATEID, so the key value comes from the
                    // database, not from the model.
                    strSql.Append("USERID,FINGERID,TEMPLATE,TEMPLATE2,BITMAPPICTURE,BITMAPPICTURE2,BITMAPPICTURE3,BITMAPPICTURE4,USETYPE,EMACHINENUM,TEMPLATE1,Flag,DivisionFP,TEMPLATE4,TEMPLATE3,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,Valid,Fpversion,bio_type,SN,UTime)");
                    strSql.Append(" values (");
                    strSql.Append("@p_USERID,@p_FINGERID,@p_TEMPLATE,@p_TEMPLATE2,@p_BITMAPPICTURE,@p_BITMAPPICTURE2,@p_BITMAPPICTURE3,@p_BITMAPPICTURE4,@p_USETYPE,@p_EMACHINENUM,@p_TEMPLATE1,@p_Flag,@p_DivisionFP,@p_TEMPLATE4,@p_TEMPLATE3,@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_Valid,@p_Fpversion,@p_bio_type,@p_SN,@p_UTime)");
                    // The 27 parameters follow the column list above one for one, because OleDb
                    // binds them by position; adding or moving a column means changing the column
                    // list, the placeholder list, this array and the index assignments together.
                    OleDbParameter[] parameters = {
					new OleDbParameter("@p_USERID", OleDbType.Integer,4),
					new OleDbParameter("@p_FINGERID", OleDbType.Integer,4),
					new OleDbParameter("@p_TEMPLATE", OleDbType.Binary),
					new OleDbParameter("@p_TEMPLATE2", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE2", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE3", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE4", OleDbType.Binary),
					new OleDbParameter("@p_USETYPE", OleDbType.SmallInt),
					new OleDbParameter("@p_EMACHINENUM", OleDbType.VarChar,3),
					new OleDbParameter("@p_TEMPLATE1", OleDbType.Binary),
					new OleDbParameter("@p_Flag", OleDbType.SmallInt),
					new OleDbParameter("@p_DivisionFP", OleDbType.SmallInt),
					new OleDbParameter("@p_TEMPLATE4", OleDbType.Binary),
					new OleDbParameter("@p_TEMPLATE3", OleDbType.Binary),
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_Valid", OleDbType.Integer,4),
					new OleDbParameter("@p_Fpversion", OleDbType.VarChar,50),
					new OleDbParameter("@p_bio_type", OleDbType.Integer,4),
					new OleDbParameter("@p_SN", OleDbType.Integer,4),
					new OleDbParameter("@p_UTime", OleDbType.Date)};
                    parameters[0].Value = model.USERID;
                    parameters[1].Value = model.FINGERID;
                    // The model property TempPlate feeds the TEMPLATE column; every other property
                    // maps to the column of the same name.
                    parameters[2].Value = model.TempPlate;//TEMPLATE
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
                    // An insert that throws is skipped and the loop goes on with the next element,
                    // so the caller gets no sign of which rows were not written; per the existing
                    // note, duplicate fingerprint rows are the case this is meant to absorb.
                    try
                    {
                        DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters);
                    }
                    catch (Exception)
                    {
                        //日志不记录指纹重复问题
                    }
                }
                // Closes the connection opened before the loop, only after every element has been
                // tried.
                DbHelperOleDbEx.Close();
            }
		}
        /// <summary>
        ///   增加一条数据
        /// </summary>
        /// <returns>当前添加的主键值 失败返回-1</returns>
        public int Add(Data.Model.Template model)
        {
            // Builds the same 27-column insert as the batch Add, but runs it alone through
            // DbHelperOleDb with no Open or Close bracket.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into TEMPLATE(");
            strSql.Append("USERID,FINGERID,TEMPLATE,TEMPLATE2,BITMAPPICTURE,BITMAPPICTURE2,BITMAPPICTURE3,BITMAPPICTURE4,USETYPE,EMACHINENUM,TEMPLATE1,Flag,DivisionFP,TEMPLATE4,TEMPLATE3,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,Valid,Fpversion,bio_type,SN,UTime)");
            strSql.Append(" values (");
            strSql.Append("@p_USERID,@p_FINGERID,@p_TEMPLATE,@p_TEMPLATE2,@p_BITMAPPICTURE,@p_BITMAPPICTURE2,@p_BITMAPPICTURE3,@p_BITMAPPICTURE4,@p_USETYPE,@p_EMACHINENUM,@p_TEMPLATE1,@p_Flag,@p_DivisionFP,@p_TEMPLATE4,@p_TEMPLATE3,@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_Valid,@p_Fpversion,@p_bio_type,@p_SN,@p_UTime)");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_USERID", OleDbType.Integer,4),
					new OleDbParameter("@p_FINGERID", OleDbType.Integer,4),
					new OleDbParameter("@p_TEMPLATE", OleDbType.Binary),
					new OleDbParameter("@p_TEMPLATE2", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE2", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE3", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE4", OleDbType.Binary),
					new OleDbParameter("@p_USETYPE", OleDbType.SmallInt),
					new OleDbParameter("@p_EMACHINENUM", OleDbType.VarChar,3),
					new OleDbParameter("@p_TEMPLATE1", OleDbType.Binary),
					new OleDbParameter("@p_Flag", OleDbType.SmallInt),
					new OleDbParameter("@p_DivisionFP", OleDbType.SmallInt),
					new OleDbParameter("@p_TEMPLATE4", OleDbType.Binary),
					new OleDbParameter("@p_TEMPLATE3", OleDbType.Binary),
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_Valid", OleDbType.Integer,4),
					new OleDbParameter("@p_Fpversion", OleDbType.VarChar,50),
					new OleDbParameter("@p_bio_type", OleDbType.Integer,4),
					new OleDbParameter("@p_SN", OleDbType.Integer,4),
					new OleDbParameter("@p_UTime", OleDbType.Date)};
            parameters[0].Value = model.USERID;
            parameters[1].Value = model.FINGERID;
            parameters[2].Value = model.TempPlate;//TEMPLATE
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

            // Returns whatever DbHelperOleDb.ExecuteSql returns; Update and Delete in this class
            // treat that same value as an affected-row count, so a caller reading it as the new
            // key should check the helper.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Data.Model.Template model)
		{
			// Writes every column except the key and returns true only when at least one row
			// changed; an id that matches no row returns false.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update TEMPLATE set ");
			// The SET list starts at TEMPLATE and leaves out USERID and FINGERID, so an update
			// never moves a template to another user or finger.
			strSql.Append("TEMPLATE=@p_TEMPLATE,");
			strSql.Append("TEMPLATE2=@p_TEMPLATE2,");
			strSql.Append("BITMAPPICTURE=@p_BITMAPPICTURE,");
			strSql.Append("BITMAPPICTURE2=@p_BITMAPPICTURE2,");
			strSql.Append("BITMAPPICTURE3=@p_BITMAPPICTURE3,");
			strSql.Append("BITMAPPICTURE4=@p_BITMAPPICTURE4,");
			strSql.Append("USETYPE=@p_USETYPE,");
			strSql.Append("EMACHINENUM=@p_EMACHINENUM,");
			strSql.Append("TEMPLATE1=@p_TEMPLATE1,");
			strSql.Append("Flag=@p_Flag,");
			strSql.Append("DivisionFP=@p_DivisionFP,");
			strSql.Append("TEMPLATE4=@p_TEMPLATE4,");
			strSql.Append("TEMPLATE3=@p_TEMPLATE3,");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("Valid=@p_Valid,");
			strSql.Append("Fpversion=@p_Fpversion,");
			strSql.Append("bio_type=@p_bio_type,");
			strSql.Append("SN=@p_SN,");
			strSql.Append("UTime=@p_UTime");
			strSql.Append(" where TEMPLATEID=@p_TEMPLATEID");
			// Holds 25 SET parameters in SET order, then the key parameter last, to match the
			// WHERE clause at the end of the SQL text.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_TEMPLATE", OleDbType.Binary),
					new OleDbParameter("@p_TEMPLATE2", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE2", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE3", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE4", OleDbType.Binary),
					new OleDbParameter("@p_USETYPE", OleDbType.SmallInt),
					new OleDbParameter("@p_EMACHINENUM", OleDbType.VarChar,3),
					new OleDbParameter("@p_TEMPLATE1", OleDbType.Binary),
					new OleDbParameter("@p_Flag", OleDbType.SmallInt),
					new OleDbParameter("@p_DivisionFP", OleDbType.SmallInt),
					new OleDbParameter("@p_TEMPLATE4", OleDbType.Binary),
					new OleDbParameter("@p_TEMPLATE3", OleDbType.Binary),
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_Valid", OleDbType.Integer,4),
					new OleDbParameter("@p_Fpversion", OleDbType.VarChar,50),
					new OleDbParameter("@p_bio_type", OleDbType.Integer,4),
					new OleDbParameter("@p_SN", OleDbType.Integer,4),
					new OleDbParameter("@p_UTime", OleDbType.Date),
					new OleDbParameter("@p_TEMPLATEID", OleDbType.Integer,4)};
			// Indices here are shifted by two against the insert arrays because USERID and
			// FINGERID are absent: index 0 is TEMPLATE, not USERID.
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
			// Index 25 is the key used by the WHERE clause; a model with no key set keeps the int
			// default of 0 and updates only a row whose TEMPLATEID is 0.
			parameters[25].Value = model.TEMPLATEID;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			// For example, 1 affected row gives true and 0 gives false; the result does not
			// separate a missing row from an update that changed nothing.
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
        /// 更新一批数据
        /// 开启事务使用，Open(),Close()方法不可少
        /// 使用方法：要操作的地方调用此方法
        /// </summary>
        public void Update(System.Collections.Generic.List<Data.Model.Template> list)
        {
            // A null or empty list returns before Open is called, so no connection is opened for
            // nothing.
            if (list == null || list.Count == 0) return;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update TEMPLATE set ");
            strSql.Append("TEMPLATE=@p_TEMPLATE,");
            strSql.Append("TEMPLATE2=@p_TEMPLATE2,");
            strSql.Append("BITMAPPICTURE=@p_BITMAPPICTURE,");
            strSql.Append("BITMAPPICTURE2=@p_BITMAPPICTURE2,");
            strSql.Append("BITMAPPICTURE3=@p_BITMAPPICTURE3,");
            strSql.Append("BITMAPPICTURE4=@p_BITMAPPICTURE4,");
            strSql.Append("USETYPE=@p_USETYPE,");
            strSql.Append("EMACHINENUM=@p_EMACHINENUM,");
            strSql.Append("TEMPLATE1=@p_TEMPLATE1,");
            strSql.Append("Flag=@p_Flag,");
            strSql.Append("DivisionFP=@p_DivisionFP,");
            strSql.Append("TEMPLATE4=@p_TEMPLATE4,");
            strSql.Append("TEMPLATE3=@p_TEMPLATE3,");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            strSql.Append("status=@p_status,");
            strSql.Append("Valid=@p_Valid,");
            strSql.Append("Fpversion=@p_Fpversion,");
            strSql.Append("bio_type=@p_bio_type,");
            strSql.Append("SN=@p_SN,");
            strSql.Append("UTime=@p_UTime");
            strSql.Append(" where TEMPLATEID=@p_TEMPLATEID");
            // The connection is opened once, before the loop, and the SQL text built above is
            // reused unchanged for every row.
            DbHelperOleDbEx.Open();
            // One parameter array is shared across all rows; each pass overwrites every Value, so
            // no value from an earlier row can leak into the next.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_TEMPLATE", OleDbType.Binary),
					new OleDbParameter("@p_TEMPLATE2", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE2", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE3", OleDbType.Binary),
					new OleDbParameter("@p_BITMAPPICTURE4", OleDbType.Binary),
					new OleDbParameter("@p_USETYPE", OleDbType.SmallInt),
					new OleDbParameter("@p_EMACHINENUM", OleDbType.VarChar,3),
					new OleDbParameter("@p_TEMPLATE1", OleDbType.Binary),
					new OleDbParameter("@p_Flag", OleDbType.SmallInt),
					new OleDbParameter("@p_DivisionFP", OleDbType.SmallInt),
					new OleDbParameter("@p_TEMPLATE4", OleDbType.Binary),
					new OleDbParameter("@p_TEMPLATE3", OleDbType.Binary),
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_Valid", OleDbType.Integer,4),
					new OleDbParameter("@p_Fpversion", OleDbType.VarChar,50),
					new OleDbParameter("@p_bio_type", OleDbType.Integer,4),
					new OleDbParameter("@p_SN", OleDbType.Integer,4),
					new OleDbParameter("@p_UTime", OleDbType.Date),
					new OleDbParameter("@p_TEMPLATEID", OleDbType.Integer,4)};

            // Unlike the batch Add, there is no try/catch here, so the first failing row ends the
            // loop and the exception reaches the caller.
            for (int i = 0; i < list.Count; i++)
            {
                Data.Model.Template model = list[i] as Data.Model.Template;
                parameters[0].Value = model.TempPlate;//TEMPLATE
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
                // Each call sends the same 26 parameters in SET order with the key last, matching
                // the positional binding of the statement.
                DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters);
            }
            // Runs only after every row has been sent without an exception.
            DbHelperOleDbEx.Close();
        }

        /// <summary>
        /// 按指纹版本更新TEMPLATE3或TEMPLATE4列
        /// </summary>
        /// <param name="FpVersion">指纹版本，9或10</param>
        public void Update(System.Collections.Generic.List<Data.Model.Template> list, int FpVersion)
        {
            // Updates only one blob column per row, chosen by FpVersion, and leaves every other
            // column untouched.
            if (list == null || list.Count == 0) return;            
            StringBuilder strSql = new StringBuilder();
            System.Collections.Generic.List<OleDbParameter> parameters = new System.Collections.Generic.List<OleDbParameter>();
            strSql.Append("update TEMPLATE set ");
            // Only the value 9 picks TEMPLATE3; every other value, 10 or not, picks TEMPLATE4.
            if (FpVersion == 9)
            {
                strSql.Append("TEMPLATE3=@TEMPLATE3 ");
                parameters.Add(new OleDbParameter("@TEMPLATE3", OleDbType.Binary));
            }
            else
            {
                strSql.Append("TEMPLATE4=@TEMPLATE4 ");
                parameters.Add(new OleDbParameter("@TEMPLATE4", OleDbType.Binary)); 
            }            
            // For FpVersion 10 the text becomes "update TEMPLATE set TEMPLATE4=@TEMPLATE4  where
            // TEMPLATEID=@TEMPLATEID ".
            strSql.Append(" where TEMPLATEID=@TEMPLATEID ");
            
            // The key parameter is added after the blob parameter, so position 0 is always the
            // blob and position 1 the key, matching their order in the SQL.
            parameters.Add(new OleDbParameter("@TEMPLATEID", OleDbType.Integer, 4));
            DbHelperOleDbEx.Open();
            for (int i = 0; i < list.Count; i++)
            {
                Data.Model.Template model = list[i];
                // Uses the same FpVersion test as the SQL choice above, so the blob written always
                // comes from the model property that matches the column named in the statement.
                parameters[0].Value = FpVersion == 9 ? model.TEMPLATE3 : model.TEMPLATE4;
                parameters[1].Value = model.TEMPLATEID;
                // The parameter list is turned into a new array on each pass; the parameter
                // objects inside are the same ones, with the Values just set.
                DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters.ToArray());
            }
            DbHelperOleDbEx.Close();
        }
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int TEMPLATEID)
		{
			
			// Removes one row by key and reports true only when the helper reports more than zero
			// affected rows.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from TEMPLATE ");
			strSql.Append(" where TEMPLATEID=@p_TEMPLATEID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_TEMPLATEID", OleDbType.Integer,4)			};
			parameters[0].Value = TEMPLATEID;

			// A key that matches no row gives 0 rows, so the method returns false rather than
			// throwing.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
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
			// Rebuilds the id list from parsed integers, so only digits, signs and commas reach
			// the IN clause.
			StringBuilder ids = new StringBuilder();
			// Empty entries from doubled or trailing commas are dropped; for example " 3, 7,,12,"
			// yields " 3", " 7" and "12".
			foreach (string item in TEMPLATEIDlist.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				// Each entry is trimmed and parsed with the invariant culture; any non-numeric
				// entry throws FormatException and a value beyond int range throws
				// OverflowException, before any SQL is sent.
				int id = int.Parse(item.Trim(), System.Globalization.CultureInfo.InvariantCulture);
				if (ids.Length > 0) ids.Append(",");
				ids.Append(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			// An input with no ids, such as "" or ",,", returns false without querying; a null
			// input throws at Split.
			if (ids.Length == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from TEMPLATE ");
			// For the input " 3, 7,,12," the clause becomes "where TEMPLATEID in (3,7,12)".
			strSql.Append(" where TEMPLATEID in ("+ids.ToString() + ")  ");
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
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
        /// dr 转化为Model
        /// </summary>
        public Data.Model.Template DataConvert(DataRow dr)
        {
            // Copies each column of the row into a new model only when the value is present, so a
            // null database value leaves the model's own default for that property.
            Data.Model.Template model = new Data.Model.Template();
            // A database null arrives as DBNull, whose ToString gives an empty string, so the
            // empty-string test is what skips it; the row indexer throws if the column is missing,
            // so the row must carry all 28 columns.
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
            // A byte array's ToString is its type name, never empty, so any non-null blob passes
            // the test and is cast straight to byte[].
            if (dr["TEMPLATE"] != null && dr["TEMPLATE"].ToString() != "")
            {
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
                // Small-integer columns go through text and Int16.Parse, so any stored value
                // outside -32768..32767 throws OverflowException.
                model.USETYPE = Int16.Parse(dr["USETYPE"].ToString());
            }
            if (dr["EMACHINENUM"] != null && dr["EMACHINENUM"].ToString() != "")
            {
                model.EMACHINENUM = dr["EMACHINENUM"].ToString();
            }
            if (dr["TEMPLATE1"] != null && dr["TEMPLATE1"].ToString() != "")
            {
                model.TEMPLATE1 = (byte[])dr["TEMPLATE1"];
            }
            if (dr["Flag"] != null && dr["Flag"].ToString() != "")
            {
                // Flag is unboxed directly instead of parsed, which only succeeds when the
                // column's value is stored as an Int16; another numeric type throws
                // InvalidCastException.
                model.Flag = (Int16)dr["Flag"];
            }
            if (dr["DivisionFP"] != null && dr["DivisionFP"].ToString() != "")
            {
                model.DivisionFP = Int16.Parse(dr["DivisionFP"].ToString());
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
                // The DateTime is turned into text and parsed back with the current culture, so
                // formatting and parsing use the same culture settings in one process.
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

            // Returns a model even when every column was null; only TEMPLATEID tells whether a key
            // was read.
            return model;
        }

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Data.Model.Template GetModel(int TEMPLATEID)
		{
			
			// Selects all 28 columns that DataConvert reads, so the row it gets always has every
			// column it indexes.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" TEMPLATEID,USERID,FINGERID,TEMPLATE,TEMPLATE2,BITMAPPICTURE,BITMAPPICTURE2,BITMAPPICTURE3,BITMAPPICTURE4,USETYPE,EMACHINENUM,TEMPLATE1,Flag,DivisionFP,TEMPLATE4,TEMPLATE3,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,Valid,Fpversion,bio_type,SN,UTime ");
			strSql.Append(" from TEMPLATE ");
			// The integer key is formatted into the SQL text; for id 42 the clause is "where
			// TEMPLATEID=42".
			strSql.Append(" where TEMPLATEID=" + TEMPLATEID+"" );
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());
			// Each level is checked so a null DataSet, a DataSet with no table and a table with no
			// rows all fall through to the null return.
			if(ds!=null)
			{
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is converted; any further rows with the same key are
                        // ignored.
                        return DataConvert(ds.Tables[0].Rows[0]);
                    }
                }
			}
            // Null means no row was found, so callers must test for it before using the model.
            return null;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// Returns all 28 columns as a raw DataSet, without converting rows to models.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select TEMPLATEID,USERID,FINGERID,TEMPLATE,TEMPLATE2,BITMAPPICTURE,BITMAPPICTURE2,BITMAPPICTURE3,BITMAPPICTURE4,USETYPE,EMACHINENUM,TEMPLATE1,Flag,DivisionFP,TEMPLATE4,TEMPLATE3,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,Valid,Fpversion,bio_type,SN,UTime ");
			strSql.Append(" FROM TEMPLATE ");
			// A blank or whitespace filter means no WHERE clause; a null filter throws
			// NullReferenceException at Trim, and any other text is appended exactly as given.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}


        /// <summary>
        /// 获得 员工-数量字典
        /// </summary>
        public System.Collections.Generic.Dictionary<int, int> GetUserId_TemplateCountDic(string Filter)
        {
            // Maps each USERID to the number of its template rows; for example rows for users 5, 5
            // and 8 give {5: 2, 8: 1}.
            System.Collections.Generic.Dictionary<int, int> dic = new System.Collections.Generic.Dictionary<int, int>();
            StringBuilder sb = new StringBuilder();
            sb.Append("Select Count(TEMPLATEID) as TemplateCount,USERID From TEMPLATE ");
            // The filter is optional here: null or blank text adds no WHERE clause, and other text
            // is appended as given.
            if (Filter != null && Filter.Trim() != "")
            {
                sb.Append("where " + Filter);
            }
            // Grouping by user gives one row per USERID, so each key reaches the dictionary once.
            sb.Append(" Group by UserId ");
            // Takes the first table from the result and assumes the helper returns one.
            DataTable dt = DbHelperOleDb.Query(sb.ToString()).Tables[0];
            int userId;
            int count;
            foreach (DataRow dr in dt.Rows)
            {
                // Rows whose count or user id does not parse as an int are skipped; a null USERID
                // becomes an empty string through DBNull and is skipped this way.
                if (!int.TryParse(dr["TemplateCount"].ToString(), out count)) continue;
                if (!int.TryParse(dr["USERID"].ToString(), out userId)) continue;
                // Add throws ArgumentException on a repeated key; the GROUP BY above makes one row
                // per user, so a repeat would need two groups whose USERID text parses to the same
                // int.
                dic.Add(userId, count);
            }
            return dic;
        }
        public System.Data.DataTable GetFields(string Fields, string strWhere)
        {
            // Fields is placed into the select list as given; for Fields "USERID,FINGERID" and
            // strWhere "USERID=5" the SQL is "Select USERID,FINGERID From TEMPLATE Where
            // USERID=5".
            string sql = string.Format("Select {0} From TEMPLATE ", Fields);
            if (strWhere != null && strWhere.Trim() != "")
            {
                // A null or blank filter returns every row of the table; the text returned is the
                // first table of the result.
                sql = sql + "Where " + strWhere;
            }
            return DbHelperOleDb.Query(sql).Tables[0];
        }

        #region  BasicMethod
        /// <summary>
        /// Deletes every row of TEMPLATE with no condition.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from TEMPLATE");
            int result = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 更新迁移标记
        /// </summary>
        /// <param name="TEMPLATEID">TEMPLATEID主键</param>
        public bool Update_StateMigrationFlag(int TEMPLATEID)
        {
            // Marks a single row by key and returns true only when more than zero rows are
            // reported changed.
            StringBuilder strSql = new StringBuilder();
            // The flag is written as the quoted literal '1' for every row this statement touches.
            strSql.Append("update Template set StateMigrationFlag='1' ");
            strSql.Append(" where TEMPLATEID=@TEMPLATEID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@TEMPLATEID", OleDbType.Integer,4)};
            parameters[0].Value = TEMPLATEID;
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // A key that matches no row gives 0 and returns false.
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
        /// 批量更新迁移标记为已迁移
        /// </summary>
        public bool UpdateList_StateMigrationFlag(System.Collections.Generic.List<int> lists)
        {
            // Sets the flag for every id in the list with one statement instead of one statement
            // per id.
            StringBuilder strSql = new StringBuilder();
            string strWhere = string.Empty;
            // A null or empty list returns false without touching the database.
            if (lists != null && lists.Count > 0)
            {
                for (int i = 0; i < lists.Count; i++)
                {
                    // Every id is followed by a comma; for the list [4, 9] the builder holds
                    // "4,9," after the loop.
                    strSql.Append(lists[i].ToString()).Append(",");
                }
                // Drops the last character, so "4,9," becomes "4,9" and the IN clause has no
                // trailing comma.
                if (strSql.ToString().Length > 0)
                {
                    //移走结尾的逗号
                    strSql.Remove(strSql.Length - 1, 1);
                }
                strWhere = strSql.ToString();

                StringBuilder strSqlRes = new StringBuilder();
                strSqlRes.Append("update Template set StateMigrationFlag='1' ");
                strSqlRes.Append(" where TEMPLATEID in (" + strWhere + ")");
                int rows = DbHelperOleDb.ExecuteSql(strSqlRes.ToString());
                // Returns true for any count of zero or more, so true also results when none of
                // the ids matched a row; only a negative value from the helper gives false.
                return rows >= 0;
            }
            else return false;
        }
        #endregion  BasicMethod
    }
}
