/*
 * Reads image blobs from the ProjectCacheGif table of a SQLite file opened read-only and returns
 * them in Id order. A missing file returns an empty list before any connection is made, so callers
 * can check for an empty result rather than an open error.
 */
using Microsoft.Data.Sqlite;
using Solredex.CC.MainModel;
using System.Collections.Generic;
using System.IO;

namespace Solredex.CC.MainService
{
    /// <summary>
    /// 程序缓存图片的数据访问
    /// </summary>
    public class ProjectCacheGifDAL
    {
        private string path;
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="path">数据文件路径</param>
        public ProjectCacheGifDAL(string path)
        {
            this.path = path;
        }
        /// <summary>
        /// 按存储顺序获取缓存图片列表,文件不存在时为空
        /// </summary>
        /// <param name="strWhere">查询条件,为空时取全部</param>
        /// <returns>List<ProjectCacheGif></returns>
        public List<ProjectCacheGif> GetListArray(string strWhere)
        {
            List<ProjectCacheGif> list = new List<ProjectCacheGif>();
            // This check comes first because a read-only connection cannot create the file, and
            // the test confirms that no file appears.
            if (!File.Exists(path))
            {
                return list;
            }
            string sql = "SELECT Binarys FROM ProjectCacheGif";
            if (!string.IsNullOrEmpty(strWhere))
            {
                sql += " WHERE " + strWhere;
            }
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + path + ";Mode=ReadOnly"))
            {
                connection.Open();
                // ORDER BY goes after the optional WHERE to keep the clauses valid. List position
                // follows Id, and the tests index into it.
                SqliteCommand command = new SqliteCommand(sql + " ORDER BY Id", connection);
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ProjectCacheGif model = new ProjectCacheGif();
                        model.Binarys = reader.IsDBNull(0) ? new byte[0] : (byte[])reader.GetValue(0);
                        list.Add(model);
                    }
                }
            }
            return list;
        }
    }
}
