/*
 * Lists employee access-level assignments, each joined with its level name, its time segment name
 * and the employee's user details, with an optional caller filter.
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
    /// 数据访问类:LevelDataClassDal
    /// </summary>
    public class LevelDataClassDal : ILevelDataClass
    {
        public LevelDataClassDal()
        { }
        #region  BasicMethod

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select FF.*,USERINFO.Badgenumber, USERINFO.Name,USERINFO.lastname,USERINFO.Gender,USERINFO.CardNo,USERINFO.DEFAULTDEPTID as deptId from (");
            // Left joins keep every acc_levelset_emp row even when its level, time segment or user
            // has no match, leaving those columns null.
            strSql.Append("select acc_levelset_emp.id,acc_levelset_emp.acclevelset_id,acc_levelset_emp.employee_id, EE.level_name,EE.timeseg_name FROM acc_levelset_emp ");
            strSql.Append("left join ( ");
            strSql.Append("select acc_levelset.id,acc_levelset.level_name,acc_timeseg.timeseg_name FROM acc_levelset ");
            strSql.Append("left join  acc_timeseg on acc_timeseg.id= acc_levelset.level_timeseg_id ");
            strSql.Append(" ) as EE on acc_levelset_emp.acclevelset_id=EE.id ");
            strSql.Append(" ) as FF ");
            strSql.Append("left join  USERINFO on FF.employee_id=USERINFO.USERID ");
            // The filter is applied after all the joins, so it may name columns of FF or USERINFO;
            // a null or blank strWhere returns every assignment.
            if (!String.IsNullOrWhiteSpace(strWhere)) strSql.Append(" where " + strWhere);
            return DbHelperOleDb.Query(strSql.ToString());
        }
        #endregion  BasicMethod
    }
}
