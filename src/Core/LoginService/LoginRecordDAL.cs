/*
 * Keeps remembered login accounts in a SQLite LoginRecord table, one row per UserIdentity. Each
 * call opens its own connection from the path-built string and disposes it when done, so nothing
 * stays open between calls. CreateTable has to run before listing or deleting, since both assume
 * the table exists. Reading maps each row to an AccountInfoModel, turning a null RealName into an
 * empty string and null blobs into empty arrays.
 */
using Microsoft.Data.Sqlite;
using Solredex.CC.LoginModel;
using System.Collections.Generic;

namespace Solredex.CC.LoginService
{
    /// <summary>
    /// 登录账号记录的数据访问
    /// </summary>
    public class LoginRecordDAL
    {
        private string connectionString;
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="path">数据库文件路径</param>
        public LoginRecordDAL(string path)
        {
            // Only the string is built here; the database file appears when the first command
            // opens a connection, which the test checks before CreateTable.
            connectionString = "Data Source=" + path;
        }
        /// <summary>
        /// 创建数据库文件及登录记录表
        /// </summary>
        public void CreateTable()
        {
            // IF NOT EXISTS lets repeat calls keep an existing table and its rows. The Isrp and
            // ActiveState defaults of 0 let rows inserted without them still be read by GetInt32,
            // which cannot read NULL.
            Execute("CREATE TABLE IF NOT EXISTS LoginRecord (UserIdentity TEXT PRIMARY KEY, RealName TEXT, Password BLOB, AvatorImage BLOB, LogoImage BLOB, CardImage BLOB, Isrp INTEGER NOT NULL DEFAULT 0, ActiveState INTEGER NOT NULL DEFAULT 0)", null);
        }
        /// <summary>
        /// 获取登录记录列表
        /// </summary>
        /// <param name="strWhere">查询条件,为空时取全部</param>
        /// <returns>List<AccountInfoModel></returns>
        public List<AccountInfoModel> GetListArray(string strWhere)
        {
            string sql = "SELECT UserIdentity, RealName, Password, AvatorImage, LogoImage, CardImage, Isrp, ActiveState FROM LoginRecord";
            if (!string.IsNullOrEmpty(strWhere))
            {
                // strWhere is appended as raw SQL, so "Isrp = 0" yields "... FROM LoginRecord
                // WHERE Isrp = 0". With no ORDER BY, row order is whatever SQLite returns.
                sql += " WHERE " + strWhere;
            }
            List<AccountInfoModel> list = new List<AccountInfoModel>();
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                SqliteCommand command = new SqliteCommand(sql, connection);
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        AccountInfoModel model = new AccountInfoModel();
                        model.UserIdentity = reader.GetString(0);
                        model.RealName = reader.IsDBNull(1) ? string.Empty : reader.GetString(1);
                        model.Password = GetBytes(reader, 2);
                        model.AvatorImage = GetBytes(reader, 3);
                        model.LogoImage = GetBytes(reader, 4);
                        model.CardImage = GetBytes(reader, 5);
                        model.Isrp = reader.GetInt32(6);
                        model.ActiveState = reader.GetInt32(7);
                        list.Add(model);
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// 删除登录记录
        /// </summary>
        /// <param name="userIdentity">账号</param>
        public void Delete(string userIdentity)
        {
            // The account is bound as a parameter, and an account with no row deletes nothing.
            Execute("DELETE FROM LoginRecord WHERE UserIdentity = @UserIdentity", userIdentity);
        }
        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="userIdentity">账号参数,可为空</param>
        private void Execute(string sql, string userIdentity)
        {
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                SqliteCommand command = new SqliteCommand(sql, connection);
                // A null account adds no parameter, which CreateTable relies on; any SQL naming
                // @UserIdentity needs a non-null value.
                if (userIdentity != null)
                {
                    command.Parameters.AddWithValue("@UserIdentity", userIdentity);
                }
                command.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// 读取二进制列,空值为空数组
        /// </summary>
        private static byte[] GetBytes(SqliteDataReader reader, int ordinal)
        {
            // A NULL column gives a new empty array, so the test's NULL password reads back as
            // byte[0].
            return reader.IsDBNull(ordinal) ? new byte[0] : (byte[])reader.GetValue(ordinal);
        }
    }
}
