/*
 * Checks two DbHelperSQL rules on SQL Server. A multi-statement batch is undone when a statement
 * marked to require changed rows changes none. A failing statement is reported differently by
 * Query, ExecuteSql and GetSingle.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Framework;
using Xunit;

namespace OBMEVAN.Tests.SqlServer
{
    [Collection("Start")]
    public class RuleTests
    {
        [Fact]
        public void MultiSqlRollsBackWhenAStatementThatMustChangeRowsChangesNone()
        {
            PluginApplication app = SqlServerStart.Start();
            IAccMap maps = app.Get<IAccMap>();
            maps.InitTable();
            List<SqlStatement> batch = new List<SqlStatement> {
                new SqlStatement { CommandText = "insert into acc_map(map_name) values (@p)", Parameters = new[] { new SqlParameter("@p", "kept?") } },
                new SqlStatement { CommandText = "update acc_map set width=1 where map_name='none'", Parameters = new SqlParameter[0], EffentNextType = EffentNextType.ExcuteEffectRows } };
            // The update matches no map, so the batch returns 0 and the insert before it is rolled
            // back.
            Assert.Equal(0, DbHelperSQL.ExecuteMultiSql(batch));
            Assert.False(maps.Exists("kept?"));
            batch.RemoveAt(1);
            // Without that statement the insert alone commits, and the result is 1.
            Assert.Equal(1, DbHelperSQL.ExecuteMultiSql(batch));
            Assert.True(maps.Exists("kept?"));
        }

        [Fact]
        public void AFailingStatementReachesTheCallerAsItsHelperSays()
        {
            SqlServerStart.Start();
            // For the same missing table, Query throws with the database message, ExecuteSql
            // returns -1 and GetSingle returns null.
            Exception ex = Assert.Throws<Exception>(() => DbHelperSQL.Query("select * from no_such_table"));
            Assert.Contains("no_such_table", ex.Message);
            Assert.Equal(-1, DbHelperSQL.ExecuteSql("insert into no_such_table(a) values (@a)", new SqlParameter("@a", 1)));
            Assert.Null(DbHelperSQL.GetSingle("select count(*) from no_such_table"));
        }
    }
}
