/*
 * Tests LoginRecordDAL against a new SQLite file in a unique temp folder: table creation, reading
 * hand-inserted rows, a filtered read and a delete.
 */
using Microsoft.Data.Sqlite;
using Solredex.CC.LoginModel;
using Solredex.CC.LoginService;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Solredex.CC.Tests
{
    /// <summary>
    /// 登录账号记录的测试
    /// </summary>
    public class LoginRecordDALTests
    {
        /// <summary>
        /// 建表、列出、按条件列出与删除保存的账号
        /// </summary>
        [Fact]
        public void SavedAccountsAreListedAndDeleted()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "UserRecord.db");
            // Only the folder is created, and the file must not exist until CreateTable opens a
            // connection.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            LoginRecordDAL dal = new LoginRecordDAL(path);
            Assert.False(File.Exists(path));
            dal.CreateTable();
            Assert.Empty(dal.GetListArray(string.Empty));

            using (SqliteConnection connection = new SqliteConnection("Data Source=" + path))
            {
                connection.Open();
                // Rows are inserted with raw SQL so that only the reader is under test. X'616263'
                // is the three-byte blob asserted below, and the second row's NULL password and
                // unset images exercise the null-to-empty mapping.
                new SqliteCommand("INSERT INTO LoginRecord (UserIdentity, RealName, Password, Isrp, ActiveState) VALUES ('10001', '张三', X'616263', 1, 1), ('10002', '李四', NULL, 0, 0)", connection).ExecuteNonQuery();
            }
            List<AccountInfoModel> list = dal.GetListArray(string.Empty);
            Assert.Equal(2, list.Count);
            // Rows are found by key rather than by position, because the query has no ORDER BY.
            AccountInfoModel first = list.Find(m => m.UserIdentity == "10001");
            Assert.Equal("张三", first.RealName);
            Assert.Equal(new byte[] { 0x61, 0x62, 0x63 }, first.Password);
            Assert.Equal(1, first.Isrp);
            Assert.Equal(1, first.ActiveState);
            AccountInfoModel second = list.Find(m => m.UserIdentity == "10002");
            Assert.Empty(second.Password);
            Assert.Equal(0, second.Isrp);
            // The filter string becomes the WHERE clause and matches only the row whose Isrp is 0.
            Assert.Equal("10002", Assert.Single(dal.GetListArray("Isrp = 0")).UserIdentity);

            dal.Delete("10001");
            Assert.Equal("10002", Assert.Single(dal.GetListArray(string.Empty)).UserIdentity);
        }
    }
}
