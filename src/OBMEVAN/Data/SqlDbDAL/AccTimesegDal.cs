/*
 * Reads and writes rows of the acc_timeseg table through the static DbHelperSQL helper. Each row
 * holds audit columns, a status, a timeseg_name, a memo, three start/end pairs for each weekday
 * and for three holiday types, and four integer zone ids. Add binds 73 typed SqlParameters and
 * Update binds 74 (the same 73 plus the id); GetModel and GetList select the same 74 columns that
 * DataConvert maps back into a model, so these column lists must change together. Exists, Search,
 * IsUsing and GetMaxId are lookups; IsUsing checks acc_door, acc_levelset and acc_firstopen for
 * references to an id. Delete removes one row and then calls two other data classes with that id,
 * while DeleteList and InitTable remove rows from this table alone.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;

namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:AccTimesegDal
	/// </summary>
	public class AccTimesegDal : IAccTimeseg
	{
		/// <summary>
		/// The class keeps no fields, so an instance carries no state between calls. Every method
		/// builds its SQL text afresh and passes it to the static DbHelperSQL helper, which is also
		/// why Delete can create other data classes inline with no setup.
		/// </summary>
		public AccTimesegDal()
		{}

        #region  BasicMethod

        /// <summary>
        /// Returns whatever DbHelperSQL.GetMaxID computes from the id column of acc_timeseg,
        /// including its result on an empty table. Nothing here holds the value between this read
        /// and a later insert, so two callers reading it before either inserts see the same number.
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperSQL.GetMaxID("id", "acc_timeseg");
        }

        /// <summary>
        /// Looks up the id of a row by its exact timeseg_name and returns it, or -1 when the query
        /// yields no value. The comparison is done by the database, so the column's collation
        /// decides whether case matters.
        /// </summary>
        public int Search(string strdata)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id ");
            strSql.Append(" FROM acc_timeseg ");
            // A null argument throws here, because Trim is called on it. When the trimmed name is
            // empty, no where clause is added, so the scalar read below comes from an unfiltered
            // select over the whole table rather than from a name match.
            if (strdata.Trim() != "")
                strSql.Append(" where timeseg_name=@p_timeseg_name");
            // The parameter is declared and filled even when the where clause is left out; an
            // unused parameter does not change the query. NVarChar of 50 matches how Add and
            // Update declare timeseg_name.
            SqlParameter[] parameters = {
					new SqlParameter("@p_timeseg_name", SqlDbType.NVarChar, 50)			};
            parameters[0].Value = strdata;

            // The check below covers both a null reference and DBNull.Value coming back from
            // GetSingle. Both map to -1, so -1 is the not-found sign and must not be taken for an
            // id.
            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            if (object.Equals(obj, null) || object.Equals(obj, System.DBNull.Value))
            {
                return -1;
            }
            else
            {
                // The id arrives boxed as an object, so it is turned into text and then parsed: a
                // boxed 7 becomes "7" and then 7.
                return int.Parse(obj.ToString());
            }

        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            // Counts rows whose id equals the argument, using a typed Int parameter so the id is
            // never spliced into the text. DbHelperSQL.Exists turns that count into the bool
            // returned here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_timeseg");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 时间是否被ACC相关的表使用
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool IsUsing(int id)
        {
            // Checks three tables in turn and returns true at the first one that references the
            // id: acc_door through lock_active_id or long_open_id, then acc_levelset through
            // level_timeseg_id, then acc_firstopen through timeseg_id. False means none of the
            // three matched. Once one check matches, the later queries are skipped, so the order
            // changes only how many round trips are made, not the result.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" select count(1) from acc_door ");
            // The int id is concatenated straight into the text; id 5 gives where lock_active_id=5
            // or long_open_id =5. The or means a door row counts as a reference through either
            // column.
            strSql.Append(" where lock_active_id=" + id + " or long_open_id =" + id);
            // This Exists overload takes plain text with no parameters; its bool alone decides
            // whether the remaining two checks run.
            if (DbHelperSQL.Exists(strSql.ToString()))
            {
                return true;
            }
            // A fresh builder is needed for each query. Appending to the old one would glue the
            // second select onto the first and send both as one command.
            strSql = new StringBuilder();
            strSql.Append(" select count(1) from acc_levelset ");
            strSql.Append(" where level_timeseg_id=" + id);
            if (DbHelperSQL.Exists(strSql.ToString()))
            {
                return true;
            }
            strSql = new StringBuilder();
            // This is the last check, so reaching the final false means DbHelperSQL.Exists
            // reported no match in any of the three tables.
            strSql.Append(" select count(1) from acc_firstopen ");
            strSql.Append(" where timeseg_id=" + id);
            if (DbHelperSQL.Exists(strSql.ToString()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string name)
        {
            // Works like Exists(int) but matches timeseg_name through a parameter. No size is
            // given, so ADO.NET sizes the NVarChar from the value passed. Unlike Search, an empty
            // name is still compared, so it matches only rows whose name is the empty string.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_timeseg");
            strSql.Append(" where timeseg_name=@p_timeseg_name");
            SqlParameter[] parameters = {
					new SqlParameter("@p_timeseg_name", SqlDbType.NVarChar)			};
            parameters[0].Value = name;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccTimeseg model)
        {
            // Inserts one row built from every model field except id. Because id is not in the
            // column list, its value comes from the table definition. The int returned is whatever
            // DbHelperSQL.ExecuteSql reports; Update, Delete and DeleteList read that same value
            // as an affected-row count.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into acc_timeseg(");
            // The column list must match the values list appended next position by position, so
            // the nth column takes the nth placeholder. After the nine audit, status, name and
            // memo columns come ten groups, Sunday through Saturday and then holiday types 1 to 3,
            // of six time columns each: 60 in all.
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,[status],timeseg_name,[memo],sunday_start1,sunday_end1,sunday_start2,sunday_end2,sunday_start3,sunday_end3,monday_start1,monday_end1,monday_start2,monday_end2,monday_start3,monday_end3,tuesday_start1,tuesday_end1,tuesday_start2,tuesday_end2,tuesday_start3,tuesday_end3,wednesday_start1,wednesday_end1,wednesday_start2,wednesday_end2,wednesday_start3,wednesday_end3,thursday_start1,thursday_end1,thursday_start2,thursday_end2,thursday_start3,thursday_end3,friday_start1,friday_end1,friday_start2,friday_end2,friday_start3,friday_end3,saturday_start1,saturday_end1,saturday_start2,saturday_end2,saturday_start3,saturday_end3,holidaytype1_start1,holidaytype1_end1,holidaytype1_start2,holidaytype1_end2,holidaytype1_start3,holidaytype1_end3,holidaytype2_start1,holidaytype2_end1,holidaytype2_start2,holidaytype2_end2,holidaytype2_start3,holidaytype2_end3,holidaytype3_start1,holidaytype3_end1,holidaytype3_start2,holidaytype3_end2,holidaytype3_start3,holidaytype3_end3");
            // The four zone id columns are appended separately. A new column must be added here,
            // in the values list, in the parameter array and in the assignments; otherwise the
            // insert fails on a column count mismatch or an undeclared parameter name.
            strSql.Append(",TimeZone1Id,TimeZone2Id,TimeZone3Id,TimeZoneHolidayId)");
            strSql.Append(" values (");
            // Each placeholder is @p_ followed by the column name, and parameters bind by that
            // name. The order of SqlParameters in the array therefore does not have to follow this
            // list; only the index assignments further down depend on array order.
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_timeseg_name,@p_memo,@p_sunday_start1,@p_sunday_end1,@p_sunday_start2,@p_sunday_end2,@p_sunday_start3,@p_sunday_end3,@p_monday_start1,@p_monday_end1,@p_monday_start2,@p_monday_end2,@p_monday_start3,@p_monday_end3,@p_tuesday_start1,@p_tuesday_end1,@p_tuesday_start2,@p_tuesday_end2,@p_tuesday_start3,@p_tuesday_end3,@p_wednesday_start1,@p_wednesday_end1,@p_wednesday_start2,@p_wednesday_end2,@p_wednesday_start3,@p_wednesday_end3,@p_thursday_start1,@p_thursday_end1,@p_thursday_start2,@p_thursday_end2,@p_thursday_start3,@p_thursday_end3,@p_friday_start1,@p_friday_end1,@p_friday_start2,@p_friday_end2,@p_friday_start3,@p_friday_end3,@p_saturday_start1,@p_saturday_end1,@p_saturday_start2,@p_saturday_end2,@p_saturday_start3,@p_saturday_end3,@p_holidaytype1_start1,@p_holidaytype1_end1,@p_holidaytype1_start2,@p_holidaytype1_end2,@p_holidaytype1_start3,@p_holidaytype1_end3,@p_holidaytype2_start1,@p_holidaytype2_end1,@p_holidaytype2_start2,@p_holidaytype2_end2,@p_holidaytype2_start3,@p_holidaytype2_end3,@p_holidaytype3_start1,@p_holidaytype3_end1,@p_holidaytype3_start2,@p_holidaytype3_end2,@p_holidaytype3_start3,@p_holidaytype3_end3");
            strSql.Append(",@p_TimeZone1Id,@p_TimeZone2Id,@p_TimeZone3Id,@p_TimeZoneHolidayId)");
            // The array holds 73 parameters. Indices 0 to 8 are the audit, status, name and memo
            // fields, 9 to 68 are the 60 time values in day order, and 69 to 72 are the zone ids.
            // All time values are typed DateTime and all text fields NVarChar of 50.
            SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_timeseg_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_memo", SqlDbType.NVarChar,50),
					new SqlParameter("@p_sunday_start1", SqlDbType.DateTime),
					new SqlParameter("@p_sunday_end1", SqlDbType.DateTime),
					new SqlParameter("@p_sunday_start2", SqlDbType.DateTime),
					new SqlParameter("@p_sunday_end2", SqlDbType.DateTime),
					new SqlParameter("@p_sunday_start3", SqlDbType.DateTime),
					new SqlParameter("@p_sunday_end3", SqlDbType.DateTime),
					new SqlParameter("@p_monday_start1", SqlDbType.DateTime),
					new SqlParameter("@p_monday_end1", SqlDbType.DateTime),
					new SqlParameter("@p_monday_start2", SqlDbType.DateTime),
					new SqlParameter("@p_monday_end2", SqlDbType.DateTime),
					new SqlParameter("@p_monday_start3", SqlDbType.DateTime),
					new SqlParameter("@p_monday_end3", SqlDbType.DateTime),
					new SqlParameter("@p_tuesday_start1", SqlDbType.DateTime),
					new SqlParameter("@p_tuesday_end1", SqlDbType.DateTime),
					new SqlParameter("@p_tuesday_start2", SqlDbType.DateTime),
					new SqlParameter("@p_tuesday_end2", SqlDbType.DateTime),
					new SqlParameter("@p_tuesday_start3", SqlDbType.DateTime),
					new SqlParameter("@p_tuesday_end3", SqlDbType.DateTime),
					new SqlParameter("@p_wednesday_start1", SqlDbType.DateTime),
					new SqlParameter("@p_wednesday_end1", SqlDbType.DateTime),
					new SqlParameter("@p_wednesday_start2", SqlDbType.DateTime),
					new SqlParameter("@p_wednesday_end2", SqlDbType.DateTime),
					new SqlParameter("@p_wednesday_start3", SqlDbType.DateTime),
					new SqlParameter("@p_wednesday_end3", SqlDbType.DateTime),
					new SqlParameter("@p_thursday_start1", SqlDbType.DateTime),
					new SqlParameter("@p_thursday_end1", SqlDbType.DateTime),
					new SqlParameter("@p_thursday_start2", SqlDbType.DateTime),
					new SqlParameter("@p_thursday_end2", SqlDbType.DateTime),
					new SqlParameter("@p_thursday_start3", SqlDbType.DateTime),
					new SqlParameter("@p_thursday_end3", SqlDbType.DateTime),
					new SqlParameter("@p_friday_start1", SqlDbType.DateTime),
					new SqlParameter("@p_friday_end1", SqlDbType.DateTime),
					new SqlParameter("@p_friday_start2", SqlDbType.DateTime),
					new SqlParameter("@p_friday_end2", SqlDbType.DateTime),
					new SqlParameter("@p_friday_start3", SqlDbType.DateTime),
					new SqlParameter("@p_friday_end3", SqlDbType.DateTime),
					new SqlParameter("@p_saturday_start1", SqlDbType.DateTime),
					new SqlParameter("@p_saturday_end1", SqlDbType.DateTime),
					new SqlParameter("@p_saturday_start2", SqlDbType.DateTime),
					new SqlParameter("@p_saturday_end2", SqlDbType.DateTime),
					new SqlParameter("@p_saturday_start3", SqlDbType.DateTime),
					new SqlParameter("@p_saturday_end3", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype1_start1", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype1_end1", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype1_start2", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype1_end2", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype1_start3", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype1_end3", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype2_start1", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype2_end1", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype2_start2", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype2_end2", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype2_start3", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype2_end3", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype3_start1", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype3_end1", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype3_start2", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype3_end2", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype3_start3", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype3_end3", SqlDbType.DateTime),
					  new SqlParameter("@p_TimeZone1Id", SqlDbType.Int,4),
					  new SqlParameter("@p_TimeZone2Id", SqlDbType.Int,4),
					  new SqlParameter("@p_TimeZone3Id", SqlDbType.Int,4),
					  new SqlParameter("@p_TimeZoneHolidayId", SqlDbType.Int,4) };
            // Each assignment relies on the array order above: index n must be the parameter named
            // for the same field. For example, index 7 is @p_timeseg_name and takes
            // model.timeseg_name. Inserting a parameter in the middle of the array shifts every
            // later index.
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.timeseg_name;
            parameters[8].Value = model.memo;
            // Indices 9 to 14 are Sunday's three start/end pairs. Each later day advances by six,
            // so Monday starts at 15, Tuesday at 21, Wednesday at 27, Thursday at 33, Friday at 39
            // and Saturday at 45.
            parameters[9].Value = model.sunday_start1;
            parameters[10].Value = model.sunday_end1;
            parameters[11].Value = model.sunday_start2;
            parameters[12].Value = model.sunday_end2;
            parameters[13].Value = model.sunday_start3;
            parameters[14].Value = model.sunday_end3;
            parameters[15].Value = model.monday_start1;
            parameters[16].Value = model.monday_end1;
            parameters[17].Value = model.monday_start2;
            parameters[18].Value = model.monday_end2;
            parameters[19].Value = model.monday_start3;
            parameters[20].Value = model.monday_end3;
            parameters[21].Value = model.tuesday_start1;
            parameters[22].Value = model.tuesday_end1;
            parameters[23].Value = model.tuesday_start2;
            parameters[24].Value = model.tuesday_end2;
            parameters[25].Value = model.tuesday_start3;
            parameters[26].Value = model.tuesday_end3;
            parameters[27].Value = model.wednesday_start1;
            parameters[28].Value = model.wednesday_end1;
            parameters[29].Value = model.wednesday_start2;
            parameters[30].Value = model.wednesday_end2;
            parameters[31].Value = model.wednesday_start3;
            parameters[32].Value = model.wednesday_end3;
            parameters[33].Value = model.thursday_start1;
            parameters[34].Value = model.thursday_end1;
            parameters[35].Value = model.thursday_start2;
            parameters[36].Value = model.thursday_end2;
            parameters[37].Value = model.thursday_start3;
            parameters[38].Value = model.thursday_end3;
            parameters[39].Value = model.friday_start1;
            parameters[40].Value = model.friday_end1;
            parameters[41].Value = model.friday_start2;
            parameters[42].Value = model.friday_end2;
            parameters[43].Value = model.friday_start3;
            parameters[44].Value = model.friday_end3;
            parameters[45].Value = model.saturday_start1;
            parameters[46].Value = model.saturday_end1;
            parameters[47].Value = model.saturday_start2;
            parameters[48].Value = model.saturday_end2;
            parameters[49].Value = model.saturday_start3;
            parameters[50].Value = model.saturday_end3;
            // Holiday type 1 starts at 51, type 2 at 57 and type 3 at 63, again six per group. 63
            // plus five gives 68, the last time slot.
            parameters[51].Value = model.holidaytype1_start1;
            parameters[52].Value = model.holidaytype1_end1;
            parameters[53].Value = model.holidaytype1_start2;
            parameters[54].Value = model.holidaytype1_end2;
            parameters[55].Value = model.holidaytype1_start3;
            parameters[56].Value = model.holidaytype1_end3;
            parameters[57].Value = model.holidaytype2_start1;
            parameters[58].Value = model.holidaytype2_end1;
            parameters[59].Value = model.holidaytype2_start2;
            parameters[60].Value = model.holidaytype2_end2;
            parameters[61].Value = model.holidaytype2_start3;
            parameters[62].Value = model.holidaytype2_end3;
            parameters[63].Value = model.holidaytype3_start1;
            parameters[64].Value = model.holidaytype3_end1;
            parameters[65].Value = model.holidaytype3_start2;
            parameters[66].Value = model.holidaytype3_end2;
            parameters[67].Value = model.holidaytype3_start3;
            parameters[68].Value = model.holidaytype3_end3;
            // The zone ids fill indices 69 to 72, the end of the array, each typed Int of size 4.
            parameters[69].Value = model.TimeZone1Id;
            parameters[70].Value = model.TimeZone2Id;
            parameters[71].Value = model.TimeZone3Id;
            parameters[72].Value = model.TimeZoneHolidayId;

            // No existence or name check is made before the insert, so a caller that needs unique
            // names calls Exists(string) or Search first.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AccTimeseg model)
        {
            // Overwrites every column of the row whose id equals model.id, including the create
            // and delete audit fields. The model must therefore carry the values to keep for all
            // 73 columns, as a model filled by GetModel and then edited does. Returns true when at
            // least one row changed and false when no row has that id.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update acc_timeseg set ");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            // Square brackets quote status and memo as identifiers; the select lists in GetModel
            // and GetList name the same columns without brackets.
            strSql.Append("[status]=@p_status,");
            strSql.Append("timeseg_name=@p_timeseg_name,");
            strSql.Append("[memo]=@p_memo,");
            strSql.Append("sunday_start1=@p_sunday_start1,");
            strSql.Append("sunday_end1=@p_sunday_end1,");
            strSql.Append("sunday_start2=@p_sunday_start2,");
            strSql.Append("sunday_end2=@p_sunday_end2,");
            strSql.Append("sunday_start3=@p_sunday_start3,");
            strSql.Append("sunday_end3=@p_sunday_end3,");
            strSql.Append("monday_start1=@p_monday_start1,");
            strSql.Append("monday_end1=@p_monday_end1,");
            strSql.Append("monday_start2=@p_monday_start2,");
            strSql.Append("monday_end2=@p_monday_end2,");
            strSql.Append("monday_start3=@p_monday_start3,");
            strSql.Append("monday_end3=@p_monday_end3,");
            strSql.Append("tuesday_start1=@p_tuesday_start1,");
            strSql.Append("tuesday_end1=@p_tuesday_end1,");
            strSql.Append("tuesday_start2=@p_tuesday_start2,");
            strSql.Append("tuesday_end2=@p_tuesday_end2,");
            strSql.Append("tuesday_start3=@p_tuesday_start3,");
            strSql.Append("tuesday_end3=@p_tuesday_end3,");
            strSql.Append("wednesday_start1=@p_wednesday_start1,");
            strSql.Append("wednesday_end1=@p_wednesday_end1,");
            strSql.Append("wednesday_start2=@p_wednesday_start2,");
            strSql.Append("wednesday_end2=@p_wednesday_end2,");
            strSql.Append("wednesday_start3=@p_wednesday_start3,");
            strSql.Append("wednesday_end3=@p_wednesday_end3,");
            strSql.Append("thursday_start1=@p_thursday_start1,");
            strSql.Append("thursday_end1=@p_thursday_end1,");
            strSql.Append("thursday_start2=@p_thursday_start2,");
            strSql.Append("thursday_end2=@p_thursday_end2,");
            strSql.Append("thursday_start3=@p_thursday_start3,");
            strSql.Append("thursday_end3=@p_thursday_end3,");
            strSql.Append("friday_start1=@p_friday_start1,");
            strSql.Append("friday_end1=@p_friday_end1,");
            strSql.Append("friday_start2=@p_friday_start2,");
            strSql.Append("friday_end2=@p_friday_end2,");
            strSql.Append("friday_start3=@p_friday_start3,");
            strSql.Append("friday_end3=@p_friday_end3,");
            strSql.Append("saturday_start1=@p_saturday_start1,");
            strSql.Append("saturday_end1=@p_saturday_end1,");
            strSql.Append("saturday_start2=@p_saturday_start2,");
            strSql.Append("saturday_end2=@p_saturday_end2,");
            strSql.Append("saturday_start3=@p_saturday_start3,");
            strSql.Append("saturday_end3=@p_saturday_end3,");
            strSql.Append("holidaytype1_start1=@p_holidaytype1_start1,");
            strSql.Append("holidaytype1_end1=@p_holidaytype1_end1,");
            strSql.Append("holidaytype1_start2=@p_holidaytype1_start2,");
            strSql.Append("holidaytype1_end2=@p_holidaytype1_end2,");
            strSql.Append("holidaytype1_start3=@p_holidaytype1_start3,");
            strSql.Append("holidaytype1_end3=@p_holidaytype1_end3,");
            strSql.Append("holidaytype2_start1=@p_holidaytype2_start1,");
            strSql.Append("holidaytype2_end1=@p_holidaytype2_end1,");
            strSql.Append("holidaytype2_start2=@p_holidaytype2_start2,");
            strSql.Append("holidaytype2_end2=@p_holidaytype2_end2,");
            strSql.Append("holidaytype2_start3=@p_holidaytype2_start3,");
            strSql.Append("holidaytype2_end3=@p_holidaytype2_end3,");
            strSql.Append("holidaytype3_start1=@p_holidaytype3_start1,");
            strSql.Append("holidaytype3_end1=@p_holidaytype3_end1,");
            strSql.Append("holidaytype3_start2=@p_holidaytype3_start2,");
            strSql.Append("holidaytype3_end2=@p_holidaytype3_end2,");
            strSql.Append("holidaytype3_start3=@p_holidaytype3_start3,");
            // This is the one time column without a trailing comma, because each zone id fragment
            // that follows begins with its own comma. A column added after this point must keep
            // that pattern.
            strSql.Append("holidaytype3_end3=@p_holidaytype3_end3");
            strSql.Append(",TimeZone1Id=@p_TimeZone1Id");
            strSql.Append(",TimeZone2Id=@p_TimeZone2Id");
            strSql.Append(",TimeZone3Id=@p_TimeZone3Id");
            strSql.Append(",TimeZoneHolidayId=@p_TimeZoneHolidayId");
            // The where clause limits the update to the given id; without it, every row in
            // acc_timeseg would be overwritten.
            strSql.Append(" where id=@p_id");
            // The first 73 declarations are the same as in Add and in the same order, so indices 0
            // to 72 line up identically. @p_id is appended last at index 73, so a new column must
            // go before it or the id's index moves.
            SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_timeseg_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_memo", SqlDbType.NVarChar,50),
					new SqlParameter("@p_sunday_start1", SqlDbType.DateTime),
					new SqlParameter("@p_sunday_end1", SqlDbType.DateTime),
					new SqlParameter("@p_sunday_start2", SqlDbType.DateTime),
					new SqlParameter("@p_sunday_end2", SqlDbType.DateTime),
					new SqlParameter("@p_sunday_start3", SqlDbType.DateTime),
					new SqlParameter("@p_sunday_end3", SqlDbType.DateTime),
					new SqlParameter("@p_monday_start1", SqlDbType.DateTime),
					new SqlParameter("@p_monday_end1", SqlDbType.DateTime),
					new SqlParameter("@p_monday_start2", SqlDbType.DateTime),
					new SqlParameter("@p_monday_end2", SqlDbType.DateTime),
					new SqlParameter("@p_monday_start3", SqlDbType.DateTime),
					new SqlParameter("@p_monday_end3", SqlDbType.DateTime),
					new SqlParameter("@p_tuesday_start1", SqlDbType.DateTime),
					new SqlParameter("@p_tuesday_end1", SqlDbType.DateTime),
					new SqlParameter("@p_tuesday_start2", SqlDbType.DateTime),
					new SqlParameter("@p_tuesday_end2", SqlDbType.DateTime),
					new SqlParameter("@p_tuesday_start3", SqlDbType.DateTime),
					new SqlParameter("@p_tuesday_end3", SqlDbType.DateTime),
					new SqlParameter("@p_wednesday_start1", SqlDbType.DateTime),
					new SqlParameter("@p_wednesday_end1", SqlDbType.DateTime),
					new SqlParameter("@p_wednesday_start2", SqlDbType.DateTime),
					new SqlParameter("@p_wednesday_end2", SqlDbType.DateTime),
					new SqlParameter("@p_wednesday_start3", SqlDbType.DateTime),
					new SqlParameter("@p_wednesday_end3", SqlDbType.DateTime),
					new SqlParameter("@p_thursday_start1", SqlDbType.DateTime),
					new SqlParameter("@p_thursday_end1", SqlDbType.DateTime),
					new SqlParameter("@p_thursday_start2", SqlDbType.DateTime),
					new SqlParameter("@p_thursday_end2", SqlDbType.DateTime),
					new SqlParameter("@p_thursday_start3", SqlDbType.DateTime),
					new SqlParameter("@p_thursday_end3", SqlDbType.DateTime),
					new SqlParameter("@p_friday_start1", SqlDbType.DateTime),
					new SqlParameter("@p_friday_end1", SqlDbType.DateTime),
					new SqlParameter("@p_friday_start2", SqlDbType.DateTime),
					new SqlParameter("@p_friday_end2", SqlDbType.DateTime),
					new SqlParameter("@p_friday_start3", SqlDbType.DateTime),
					new SqlParameter("@p_friday_end3", SqlDbType.DateTime),
					new SqlParameter("@p_saturday_start1", SqlDbType.DateTime),
					new SqlParameter("@p_saturday_end1", SqlDbType.DateTime),
					new SqlParameter("@p_saturday_start2", SqlDbType.DateTime),
					new SqlParameter("@p_saturday_end2", SqlDbType.DateTime),
					new SqlParameter("@p_saturday_start3", SqlDbType.DateTime),
					new SqlParameter("@p_saturday_end3", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype1_start1", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype1_end1", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype1_start2", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype1_end2", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype1_start3", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype1_end3", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype2_start1", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype2_end1", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype2_start2", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype2_end2", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype2_start3", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype2_end3", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype3_start1", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype3_end1", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype3_start2", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype3_end2", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype3_start3", SqlDbType.DateTime),
					new SqlParameter("@p_holidaytype3_end3", SqlDbType.DateTime),
					  new SqlParameter("@p_TimeZone1Id",SqlDbType.Int,4),
					  new SqlParameter("@p_TimeZone2Id",SqlDbType.Int,4),
					  new SqlParameter("@p_TimeZone3Id",SqlDbType.Int,4),
					  new SqlParameter("@p_TimeZoneHolidayId", SqlDbType.Int,4),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
            // Indices 0 to 72 are assigned exactly as in Add. A column added to both methods takes
            // the same index in each, as long as @p_id stays last.
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.timeseg_name;
            parameters[8].Value = model.memo;
            parameters[9].Value = model.sunday_start1;
            parameters[10].Value = model.sunday_end1;
            parameters[11].Value = model.sunday_start2;
            parameters[12].Value = model.sunday_end2;
            parameters[13].Value = model.sunday_start3;
            parameters[14].Value = model.sunday_end3;
            parameters[15].Value = model.monday_start1;
            parameters[16].Value = model.monday_end1;
            parameters[17].Value = model.monday_start2;
            parameters[18].Value = model.monday_end2;
            parameters[19].Value = model.monday_start3;
            parameters[20].Value = model.monday_end3;
            parameters[21].Value = model.tuesday_start1;
            parameters[22].Value = model.tuesday_end1;
            parameters[23].Value = model.tuesday_start2;
            parameters[24].Value = model.tuesday_end2;
            parameters[25].Value = model.tuesday_start3;
            parameters[26].Value = model.tuesday_end3;
            parameters[27].Value = model.wednesday_start1;
            parameters[28].Value = model.wednesday_end1;
            parameters[29].Value = model.wednesday_start2;
            parameters[30].Value = model.wednesday_end2;
            parameters[31].Value = model.wednesday_start3;
            parameters[32].Value = model.wednesday_end3;
            parameters[33].Value = model.thursday_start1;
            parameters[34].Value = model.thursday_end1;
            parameters[35].Value = model.thursday_start2;
            parameters[36].Value = model.thursday_end2;
            parameters[37].Value = model.thursday_start3;
            parameters[38].Value = model.thursday_end3;
            parameters[39].Value = model.friday_start1;
            parameters[40].Value = model.friday_end1;
            parameters[41].Value = model.friday_start2;
            parameters[42].Value = model.friday_end2;
            parameters[43].Value = model.friday_start3;
            parameters[44].Value = model.friday_end3;
            parameters[45].Value = model.saturday_start1;
            parameters[46].Value = model.saturday_end1;
            parameters[47].Value = model.saturday_start2;
            parameters[48].Value = model.saturday_end2;
            parameters[49].Value = model.saturday_start3;
            parameters[50].Value = model.saturday_end3;
            parameters[51].Value = model.holidaytype1_start1;
            parameters[52].Value = model.holidaytype1_end1;
            parameters[53].Value = model.holidaytype1_start2;
            parameters[54].Value = model.holidaytype1_end2;
            parameters[55].Value = model.holidaytype1_start3;
            parameters[56].Value = model.holidaytype1_end3;
            parameters[57].Value = model.holidaytype2_start1;
            parameters[58].Value = model.holidaytype2_end1;
            parameters[59].Value = model.holidaytype2_start2;
            parameters[60].Value = model.holidaytype2_end2;
            parameters[61].Value = model.holidaytype2_start3;
            parameters[62].Value = model.holidaytype2_end3;
            parameters[63].Value = model.holidaytype3_start1;
            parameters[64].Value = model.holidaytype3_end1;
            parameters[65].Value = model.holidaytype3_start2;
            parameters[66].Value = model.holidaytype3_end2;
            parameters[67].Value = model.holidaytype3_start3;
            parameters[68].Value = model.holidaytype3_end3;
            parameters[69].Value = model.TimeZone1Id;
            parameters[70].Value = model.TimeZone2Id;
            parameters[71].Value = model.TimeZone3Id;
            parameters[72].Value = model.TimeZoneHolidayId;
            // model.id selects the row. An id not present in the table updates nothing, and the
            // method returns false.
            parameters[73].Value = model.id;

            // rows is read as the affected-row count from DbHelperSQL.ExecuteSql, and any value
            // above zero counts as success.
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {

            // Removes the acc_timeseg row by id. Only if a row was removed does it call
            // AccFirstOpenDal.DeleteByTimeId and then AccLevelsetDal.DeleteByTimeID with the same
            // id. When nothing matched, it returns false and the other data classes are not
            // called.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_timeseg ");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                // Because the follow-ups are skipped on a zero count, deleting the same id twice
                // does not repeat them. The true returned reflects only the acc_timeseg delete,
                // since no result from these calls is read.
                AccFirstOpenDal bll = new AccFirstOpenDal();
                bll.DeleteByTimeId(id);


                AccLevelsetDal bll0 = new AccLevelsetDal();
                bll0.DeleteByTimeID(id);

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
        public bool DeleteList(string idlist)
        {
            // Takes a comma-separated id list and rebuilds it from integers only. Each token is
            // trimmed of whitespace, then of single quotes, and kept if int.TryParse succeeds: "1,
            // '2',x,3" becomes 1,2,3. A null argument, or text with no valid number, gives an
            // empty list and returns false without querying. Unlike Delete, no other data class is
            // called.
            StringBuilder ids = new StringBuilder();
            // The ?? turns a null argument into an empty string, whose split yields one empty
            // token that fails to parse.
            foreach (string part in (idlist ?? "").Split(','))
            {
                int value;
                // TryParse accepts a leading sign and surrounding spaces, so "-3" and "+3" are
                // kept as -3 and 3. A value too large for int, such as 99999999999, fails and is
                // dropped.
                if (int.TryParse(part.Trim().Trim('\''), out value))
                {
                    // A comma is written only between values, so the list never starts or ends
                    // with one. Duplicates such as 2,2 are kept and are harmless inside an in
                    // list.
                    if (ids.Length > 0)
                        ids.Append(",");
                    ids.Append(value);
                }
            }
            // An empty list would produce the clause in (), which SQL Server rejects as a syntax
            // error, so the method returns before building the statement.
            if (ids.Length == 0)
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_timeseg ");
            // The rebuilt list holds only int values turned back into text, so the in clause
            // contains nothing but digits, minus signs and commas.
            strSql.Append(" where id in (" + ids + ")  ");
            // Ids in the list that are not in the table are simply not matched by the in clause.
            // True means at least one listed id existed and was removed.
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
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
        /// 数据转换
        /// </summary>
        public OBMEVAN.Data.Model.AccTimeseg DataConvert(DataRow dr)
        {
            // Fills a new model from a row that must contain all 74 columns named below. Indexing
            // a DataRow by a column name it lacks throws, so a select that omits one fails here. A
            // column is copied only when its value is non-null and its text is non-empty;
            // DBNull.Value prints as an empty string, so SQL NULLs are skipped and the property
            // keeps its initial value.
            OBMEVAN.Data.Model.AccTimeseg model = new OBMEVAN.Data.Model.AccTimeseg();
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                // Numbers are read by printing the value and parsing the text: an int column
                // holding 12 gives "12" and then 12. A value outside int range, or text that is
                // not an integer, makes int.Parse throw.
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                // String columns are copied as text. An empty string stored in the database is
                // treated like NULL and leaves the property unset.
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // Dates make the same round trip through text, using the current culture for both
                // ToString and Parse. The default format omits fractions of a second, so a stored
                // 08:30:15.250 comes back as 08:30:15.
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
                // status is parsed as an int, the same type Add and Update bind it with.
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["timeseg_name"] != null && dr["timeseg_name"].ToString() != "")
            {
                model.timeseg_name = dr["timeseg_name"].ToString();
            }
            if (dr["memo"] != null && dr["memo"].ToString() != "")
            {
                model.memo = dr["memo"].ToString();
            }
            // The 60 time columns follow one pattern, Sunday through Saturday and then holiday
            // types 1 to 3, each with start and end for slots 1, 2 and 3. A slot stored as NULL
            // stays unset in the model.
            if (dr["sunday_start1"] != null && dr["sunday_start1"].ToString() != "")
            {
                model.sunday_start1 = DateTime.Parse(dr["sunday_start1"].ToString());
            }
            if (dr["sunday_end1"] != null && dr["sunday_end1"].ToString() != "")
            {
                model.sunday_end1 = DateTime.Parse(dr["sunday_end1"].ToString());
            }
            if (dr["sunday_start2"] != null && dr["sunday_start2"].ToString() != "")
            {
                model.sunday_start2 = DateTime.Parse(dr["sunday_start2"].ToString());
            }
            if (dr["sunday_end2"] != null && dr["sunday_end2"].ToString() != "")
            {
                model.sunday_end2 = DateTime.Parse(dr["sunday_end2"].ToString());
            }
            if (dr["sunday_start3"] != null && dr["sunday_start3"].ToString() != "")
            {
                model.sunday_start3 = DateTime.Parse(dr["sunday_start3"].ToString());
            }
            if (dr["sunday_end3"] != null && dr["sunday_end3"].ToString() != "")
            {
                model.sunday_end3 = DateTime.Parse(dr["sunday_end3"].ToString());
            }
            if (dr["monday_start1"] != null && dr["monday_start1"].ToString() != "")
            {
                model.monday_start1 = DateTime.Parse(dr["monday_start1"].ToString());
            }
            if (dr["monday_end1"] != null && dr["monday_end1"].ToString() != "")
            {
                model.monday_end1 = DateTime.Parse(dr["monday_end1"].ToString());
            }
            if (dr["monday_start2"] != null && dr["monday_start2"].ToString() != "")
            {
                model.monday_start2 = DateTime.Parse(dr["monday_start2"].ToString());
            }
            if (dr["monday_end2"] != null && dr["monday_end2"].ToString() != "")
            {
                model.monday_end2 = DateTime.Parse(dr["monday_end2"].ToString());
            }
            if (dr["monday_start3"] != null && dr["monday_start3"].ToString() != "")
            {
                model.monday_start3 = DateTime.Parse(dr["monday_start3"].ToString());
            }
            if (dr["monday_end3"] != null && dr["monday_end3"].ToString() != "")
            {
                model.monday_end3 = DateTime.Parse(dr["monday_end3"].ToString());
            }
            if (dr["tuesday_start1"] != null && dr["tuesday_start1"].ToString() != "")
            {
                model.tuesday_start1 = DateTime.Parse(dr["tuesday_start1"].ToString());
            }
            if (dr["tuesday_end1"] != null && dr["tuesday_end1"].ToString() != "")
            {
                model.tuesday_end1 = DateTime.Parse(dr["tuesday_end1"].ToString());
            }
            if (dr["tuesday_start2"] != null && dr["tuesday_start2"].ToString() != "")
            {
                model.tuesday_start2 = DateTime.Parse(dr["tuesday_start2"].ToString());
            }
            if (dr["tuesday_end2"] != null && dr["tuesday_end2"].ToString() != "")
            {
                model.tuesday_end2 = DateTime.Parse(dr["tuesday_end2"].ToString());
            }
            if (dr["tuesday_start3"] != null && dr["tuesday_start3"].ToString() != "")
            {
                model.tuesday_start3 = DateTime.Parse(dr["tuesday_start3"].ToString());
            }
            if (dr["tuesday_end3"] != null && dr["tuesday_end3"].ToString() != "")
            {
                model.tuesday_end3 = DateTime.Parse(dr["tuesday_end3"].ToString());
            }
            if (dr["wednesday_start1"] != null && dr["wednesday_start1"].ToString() != "")
            {
                model.wednesday_start1 = DateTime.Parse(dr["wednesday_start1"].ToString());
            }
            if (dr["wednesday_end1"] != null && dr["wednesday_end1"].ToString() != "")
            {
                model.wednesday_end1 = DateTime.Parse(dr["wednesday_end1"].ToString());
            }
            if (dr["wednesday_start2"] != null && dr["wednesday_start2"].ToString() != "")
            {
                model.wednesday_start2 = DateTime.Parse(dr["wednesday_start2"].ToString());
            }
            if (dr["wednesday_end2"] != null && dr["wednesday_end2"].ToString() != "")
            {
                model.wednesday_end2 = DateTime.Parse(dr["wednesday_end2"].ToString());
            }
            if (dr["wednesday_start3"] != null && dr["wednesday_start3"].ToString() != "")
            {
                model.wednesday_start3 = DateTime.Parse(dr["wednesday_start3"].ToString());
            }
            if (dr["wednesday_end3"] != null && dr["wednesday_end3"].ToString() != "")
            {
                model.wednesday_end3 = DateTime.Parse(dr["wednesday_end3"].ToString());
            }
            if (dr["thursday_start1"] != null && dr["thursday_start1"].ToString() != "")
            {
                model.thursday_start1 = DateTime.Parse(dr["thursday_start1"].ToString());
            }
            if (dr["thursday_end1"] != null && dr["thursday_end1"].ToString() != "")
            {
                model.thursday_end1 = DateTime.Parse(dr["thursday_end1"].ToString());
            }
            if (dr["thursday_start2"] != null && dr["thursday_start2"].ToString() != "")
            {
                model.thursday_start2 = DateTime.Parse(dr["thursday_start2"].ToString());
            }
            if (dr["thursday_end2"] != null && dr["thursday_end2"].ToString() != "")
            {
                model.thursday_end2 = DateTime.Parse(dr["thursday_end2"].ToString());
            }
            if (dr["thursday_start3"] != null && dr["thursday_start3"].ToString() != "")
            {
                model.thursday_start3 = DateTime.Parse(dr["thursday_start3"].ToString());
            }
            if (dr["thursday_end3"] != null && dr["thursday_end3"].ToString() != "")
            {
                model.thursday_end3 = DateTime.Parse(dr["thursday_end3"].ToString());
            }
            if (dr["friday_start1"] != null && dr["friday_start1"].ToString() != "")
            {
                model.friday_start1 = DateTime.Parse(dr["friday_start1"].ToString());
            }
            if (dr["friday_end1"] != null && dr["friday_end1"].ToString() != "")
            {
                model.friday_end1 = DateTime.Parse(dr["friday_end1"].ToString());
            }
            if (dr["friday_start2"] != null && dr["friday_start2"].ToString() != "")
            {
                model.friday_start2 = DateTime.Parse(dr["friday_start2"].ToString());
            }
            if (dr["friday_end2"] != null && dr["friday_end2"].ToString() != "")
            {
                model.friday_end2 = DateTime.Parse(dr["friday_end2"].ToString());
            }
            if (dr["friday_start3"] != null && dr["friday_start3"].ToString() != "")
            {
                model.friday_start3 = DateTime.Parse(dr["friday_start3"].ToString());
            }
            if (dr["friday_end3"] != null && dr["friday_end3"].ToString() != "")
            {
                model.friday_end3 = DateTime.Parse(dr["friday_end3"].ToString());
            }
            if (dr["saturday_start1"] != null && dr["saturday_start1"].ToString() != "")
            {
                model.saturday_start1 = DateTime.Parse(dr["saturday_start1"].ToString());
            }
            if (dr["saturday_end1"] != null && dr["saturday_end1"].ToString() != "")
            {
                model.saturday_end1 = DateTime.Parse(dr["saturday_end1"].ToString());
            }
            if (dr["saturday_start2"] != null && dr["saturday_start2"].ToString() != "")
            {
                model.saturday_start2 = DateTime.Parse(dr["saturday_start2"].ToString());
            }
            if (dr["saturday_end2"] != null && dr["saturday_end2"].ToString() != "")
            {
                model.saturday_end2 = DateTime.Parse(dr["saturday_end2"].ToString());
            }
            if (dr["saturday_start3"] != null && dr["saturday_start3"].ToString() != "")
            {
                model.saturday_start3 = DateTime.Parse(dr["saturday_start3"].ToString());
            }
            if (dr["saturday_end3"] != null && dr["saturday_end3"].ToString() != "")
            {
                model.saturday_end3 = DateTime.Parse(dr["saturday_end3"].ToString());
            }
            // The holiday type groups begin here and are read exactly like the weekday groups.
            if (dr["holidaytype1_start1"] != null && dr["holidaytype1_start1"].ToString() != "")
            {
                model.holidaytype1_start1 = DateTime.Parse(dr["holidaytype1_start1"].ToString());
            }
            if (dr["holidaytype1_end1"] != null && dr["holidaytype1_end1"].ToString() != "")
            {
                model.holidaytype1_end1 = DateTime.Parse(dr["holidaytype1_end1"].ToString());
            }
            if (dr["holidaytype1_start2"] != null && dr["holidaytype1_start2"].ToString() != "")
            {
                model.holidaytype1_start2 = DateTime.Parse(dr["holidaytype1_start2"].ToString());
            }
            if (dr["holidaytype1_end2"] != null && dr["holidaytype1_end2"].ToString() != "")
            {
                model.holidaytype1_end2 = DateTime.Parse(dr["holidaytype1_end2"].ToString());
            }
            if (dr["holidaytype1_start3"] != null && dr["holidaytype1_start3"].ToString() != "")
            {
                model.holidaytype1_start3 = DateTime.Parse(dr["holidaytype1_start3"].ToString());
            }
            if (dr["holidaytype1_end3"] != null && dr["holidaytype1_end3"].ToString() != "")
            {
                model.holidaytype1_end3 = DateTime.Parse(dr["holidaytype1_end3"].ToString());
            }
            if (dr["holidaytype2_start1"] != null && dr["holidaytype2_start1"].ToString() != "")
            {
                model.holidaytype2_start1 = DateTime.Parse(dr["holidaytype2_start1"].ToString());
            }
            if (dr["holidaytype2_end1"] != null && dr["holidaytype2_end1"].ToString() != "")
            {
                model.holidaytype2_end1 = DateTime.Parse(dr["holidaytype2_end1"].ToString());
            }
            if (dr["holidaytype2_start2"] != null && dr["holidaytype2_start2"].ToString() != "")
            {
                model.holidaytype2_start2 = DateTime.Parse(dr["holidaytype2_start2"].ToString());
            }
            if (dr["holidaytype2_end2"] != null && dr["holidaytype2_end2"].ToString() != "")
            {
                model.holidaytype2_end2 = DateTime.Parse(dr["holidaytype2_end2"].ToString());
            }
            if (dr["holidaytype2_start3"] != null && dr["holidaytype2_start3"].ToString() != "")
            {
                model.holidaytype2_start3 = DateTime.Parse(dr["holidaytype2_start3"].ToString());
            }
            if (dr["holidaytype2_end3"] != null && dr["holidaytype2_end3"].ToString() != "")
            {
                model.holidaytype2_end3 = DateTime.Parse(dr["holidaytype2_end3"].ToString());
            }
            if (dr["holidaytype3_start1"] != null && dr["holidaytype3_start1"].ToString() != "")
            {
                model.holidaytype3_start1 = DateTime.Parse(dr["holidaytype3_start1"].ToString());
            }
            if (dr["holidaytype3_end1"] != null && dr["holidaytype3_end1"].ToString() != "")
            {
                model.holidaytype3_end1 = DateTime.Parse(dr["holidaytype3_end1"].ToString());
            }
            if (dr["holidaytype3_start2"] != null && dr["holidaytype3_start2"].ToString() != "")
            {
                model.holidaytype3_start2 = DateTime.Parse(dr["holidaytype3_start2"].ToString());
            }
            if (dr["holidaytype3_end2"] != null && dr["holidaytype3_end2"].ToString() != "")
            {
                model.holidaytype3_end2 = DateTime.Parse(dr["holidaytype3_end2"].ToString());
            }
            if (dr["holidaytype3_start3"] != null && dr["holidaytype3_start3"].ToString() != "")
            {
                model.holidaytype3_start3 = DateTime.Parse(dr["holidaytype3_start3"].ToString());
            }
            if (dr["holidaytype3_end3"] != null && dr["holidaytype3_end3"].ToString() != "")
            {
                model.holidaytype3_end3 = DateTime.Parse(dr["holidaytype3_end3"].ToString());
            }
            // The four zone ids are parsed as int. A NULL id leaves the matching property
            // untouched rather than writing a value to it.
            if (dr["TimeZone1Id"]!=null && dr["TimeZone1Id"].ToString()!="")
            {
                model.TimeZone1Id=int.Parse(dr["TimeZone1Id"].ToString());
            }
            if (dr["TimeZone2Id"] != null && dr["TimeZone2Id"].ToString() != "")
            {
                model.TimeZone2Id = int.Parse(dr["TimeZone2Id"].ToString());
            }
            if (dr["TimeZone3Id"] != null && dr["TimeZone3Id"].ToString() != "")
            {
                model.TimeZone3Id = int.Parse(dr["TimeZone3Id"].ToString());
            }
            if (dr["TimeZoneHolidayId"] != null && dr["TimeZoneHolidayId"].ToString() != "")
            {
                model.TimeZoneHolidayId = int.Parse(dr["TimeZoneHolidayId"].ToString());
            }

            // The model returned is never null. A row whose other columns are all NULL yields a
            // model with only id set.
            return model;
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccTimeseg GetModel(int id)
        {

            // Selects one row by id and converts it with DataConvert. Returns null when the query
            // yields no data set, no table or no row. The column list matches what DataConvert
            // reads, so a new column has to be added here, in GetList and in DataConvert together.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,timeseg_name,memo,sunday_start1,sunday_end1,sunday_start2,sunday_end2,sunday_start3,sunday_end3,monday_start1,monday_end1,monday_start2,monday_end2,monday_start3,monday_end3,tuesday_start1,tuesday_end1,tuesday_start2,tuesday_end2,tuesday_start3,tuesday_end3,wednesday_start1,wednesday_end1,wednesday_start2,wednesday_end2,wednesday_start3,wednesday_end3,thursday_start1,thursday_end1,thursday_start2,thursday_end2,thursday_start3,thursday_end3,friday_start1,friday_end1,friday_start2,friday_end2,friday_start3,friday_end3,saturday_start1,saturday_end1,saturday_start2,saturday_end2,saturday_start3,saturday_end3,holidaytype1_start1,holidaytype1_end1,holidaytype1_start2,holidaytype1_end2,holidaytype1_start3,holidaytype1_end3,holidaytype2_start1,holidaytype2_end1,holidaytype2_start2,holidaytype2_end2,holidaytype2_start3,holidaytype2_end3,holidaytype3_start1,holidaytype3_end1,holidaytype3_start2,holidaytype3_end2,holidaytype3_start3,holidaytype3_end3 ");
            strSql.Append(",TimeZone1Id,TimeZone2Id,TimeZone3Id,TimeZoneHolidayId ");
            strSql.Append(" from acc_timeseg ");
            // The id is an int, so concatenating it adds only digits and an optional minus sign;
            // id 42 gives where id=42. Appending the empty string adds nothing.
            strSql.Append(" where id=" + id + "");
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            // Each level is checked before the next is indexed, so a null result or an empty table
            // yields null instead of an exception.
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is converted; any further rows with the same id are
                        // ignored.
                        DataRow dr = ds.Tables[0].Rows[0];
                        return DataConvert(dr);
                    }
                }
            }
            // Null is this method's not-found sign, whereas Search returns -1 for the same
            // situation.
            return null;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // Returns every row, or the rows matching strWhere, as a DataSet with the same 74
            // columns GetModel reads, so each row can be passed to DataConvert. strWhere is
            // appended verbatim after where and must be a complete SQL predicate, such as
            // status=1. Empty or whitespace-only text applies no filter, and null throws at Trim.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,timeseg_name,memo,sunday_start1,sunday_end1,sunday_start2,sunday_end2,sunday_start3,sunday_end3,monday_start1,monday_end1,monday_start2,monday_end2,monday_start3,monday_end3,tuesday_start1,tuesday_end1,tuesday_start2,tuesday_end2,tuesday_start3,tuesday_end3,wednesday_start1,wednesday_end1,wednesday_start2,wednesday_end2,wednesday_start3,wednesday_end3,thursday_start1,thursday_end1,thursday_start2,thursday_end2,thursday_start3,thursday_end3,friday_start1,friday_end1,friday_start2,friday_end2,friday_start3,friday_end3,saturday_start1,saturday_end1,saturday_start2,saturday_end2,saturday_start3,saturday_end3,holidaytype1_start1,holidaytype1_end1,holidaytype1_start2,holidaytype1_end2,holidaytype1_start3,holidaytype1_end3,holidaytype2_start1,holidaytype2_end1,holidaytype2_start2,holidaytype2_end2,holidaytype2_start3,holidaytype2_end3,holidaytype3_start1,holidaytype3_end1,holidaytype3_start2,holidaytype3_end2,holidaytype3_start3,holidaytype3_end3 ");
            strSql.Append(",TimeZone1Id,TimeZone2Id,TimeZone3Id,TimeZoneHolidayId ");
            strSql.Append(" FROM acc_timeseg ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // No order by is added, so rows come back in whatever order the database returns them.
            return DbHelperSQL.Query(strSql.ToString());
        }

        #endregion  BasicMethod
        /// <summary>
        /// 初始化表
        /// </summary>
        public void InitTable()
        {
            // Empties acc_timeseg with truncate table, which removes every row without deleting
            // them one by one. In SQL Server, truncate also resets an identity column to its seed,
            // so if id is an identity column, ids assigned afterwards start over.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("truncate table acc_timeseg");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }
    }
}
