/*
 * Checks how the Access data layer answers through its helper: the user service's replies for an
 * id that isn't there, the rollback rule of a checked SQL batch, and the copy made by a backup.
 * Each test first calls AccessStart.Start, and the backup test leaves the static connection string
 * pointing at its copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using Xunit;

namespace OBMEVAN.Tests.Access
{
    [Collection("Start")]
    public class AccessRulesOfTheHelperTests
    {
        [Fact]
        public void MissingRecordsAnswerAsTheCodeSays()
        {
            PluginApplication app = AccessStart.Start();
            IUserInfo users = app.Get<IUserInfo>();
            // Id 42 has no row, so each single-record call gives its "not found" answer: false,
            // null and false.
            Assert.False(users.Exists(42));
            Assert.Null(users.GetModel(42));
            Assert.False(users.Delete(42));
            Assert.Equal(1, users.GetMaxId());
            // A batch update whose only entry matches no row reports false.
            Assert.False(users.Update(new List<UserInfo> { new UserInfo { UserId = 42, BadgeNumber = "1" } }));
        }

        [Fact]
        public void BatchIsRolledBackWhenItsCheckFindsNothing()
        {
            AccessStart.Start();
            // The second statement is a check inside the same batch; its count of rows named 'b'
            // is 0, and its EffentNextType decides whether that zero lets the batch go on.
            List<SqlStatement> batch = new List<SqlStatement> {
                new SqlStatement { CommandText = "insert into AttParam(PARANAME,PARAVALUE) values ('a','1')" },
                new SqlStatement { CommandText = "select count(1) from AttParam where PARANAME='b'", EffentNextType = EffentNextType.WhenHaveContine } };
            // With WhenHaveContine a count of 0 stops the batch: it answers 0 and the earlier
            // insert is undone, so Exists then finds no rows.
            Assert.Equal(0, DbHelperOleDb.ExecuteMultiSql(batch));
            Assert.False(DbHelperOleDb.Exists("select count(1) from AttParam"));
            // With WhenNoHaveContine the same zero lets the batch go on, so the insert is
            // committed and the batch answers 1.
            batch[1].EffentNextType = EffentNextType.WhenNoHaveContine;
            Assert.Equal(1, DbHelperOleDb.ExecuteMultiSql(batch));
            Assert.True(DbHelperOleDb.Exists("select count(1) from AttParam"));
            // A single ADODB statement that fails throws instead of answering 0.
            Assert.ThrowsAny<Exception>(() => DbHelperADODB.Execute("insert into AttParam(NoSuchColumn) values ('a')"));
        }

        [Fact]
        public void BackupCopiesTheDatabaseFile()
        {
            PluginApplication app = AccessStart.Start();
            app.Get<IUserInfo>().Add(new UserInfo { BadgeNumber = "7", Name = "Ann" });
            string copy = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The backup goes to a fresh temp path; reading the added user from the copy shows the
            // row came with it.
            Assert.True(DbHelperOleDb.BackupDataBase(copy));
            DbHelperOleDb.connectionString = DbHelperOleDb.GenerateConnectionString(copy);
            Assert.True(DbHelperOleDb.Exists("select count(1) from USERINFO where Name='Ann'"));
        }
    }
}
