using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;

namespace HydraRingAccess
{
    /// <summary>
    /// Runs SQL scripts on SQLite project databases and stores embedded files in their Files table.
    /// </summary>
    public static class DataProvider
    {
        /// <summary>
        /// Executes the SQL of the embedded resource scriptName of assembly on the database fileName,
        /// which is created when absent.
        /// </summary>
        /// <param name="assembly">assembly holding the script</param>
        /// <param name="fileName">.sqlite file</param>
        /// <param name="scriptName">bare file name of the embedded script</param>
        public static void ExecuteScript(Assembly assembly, string fileName, string scriptName)
        {
            using (StreamReader reader = new StreamReader(GetResource(assembly, scriptName)))
            {
                ExecuteSql(fileName, reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Executes the SQL of the file sqlFile on the database projectDatabase.
        /// </summary>
        /// <param name="projectDatabase">.sqlite file</param>
        /// <param name="sqlFile">.sql file on disk, trimmed here</param>
        public static void CreateProjectDatabaseFromSql(ref string projectDatabase, ref string sqlFile)
        {
            ExecuteSql(projectDatabase, File.ReadAllText(sqlFile.Trim()));
        }

        /// <summary>
        /// Stores, for each file named in the Files table, the content of the embedded resource of
        /// that name of assembly.
        /// </summary>
        /// <param name="assembly">assembly holding the files</param>
        /// <param name="fileName">.sqlite file</param>
        public static void FillFiles(Assembly assembly, string fileName)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + fileName, true))
            {
                conn.Open();
                List<string> names = new List<string>();
                using (SQLiteCommand cmd = new SQLiteCommand("select FileName from Files", conn))
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        names.Add(rdr.GetString(0));
                    }
                }
                foreach (string name in names)
                {
                    using (MemoryStream content = new MemoryStream())
                    using (SQLiteCommand cmd = new SQLiteCommand("update Files set Content = @content where FileName = @name", conn))
                    {
                        using (Stream stream = GetResource(assembly, name))
                        {
                            stream.CopyTo(content);
                        }
                        cmd.Parameters.AddWithValue("@content", content.ToArray());
                        cmd.Parameters.AddWithValue("@name", name);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        private static Stream GetResource(Assembly assembly, string name)
        {
            Stream stream = assembly.GetManifestResourceStream(name);
            if (stream == null)
            {
                throw new ApplicationException(string.Format("Resource {0} is not embedded in {1}", name, assembly.GetName().Name));
            }
            return stream;
        }

        private static void ExecuteSql(string fileName, string sql)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + fileName, true))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
