using System.Data.SQLite;
using System.IO;

namespace KSuite.Tests
{
    /// <summary>
    /// Builds a database the way the data tables read it: from a shipped schema (Res/data/*.sql),
    /// encrypted when a password is given, with rows inserted as parameters.
    /// </summary>
    internal static class VehicleDatabase
    {
        public static string Create(string schema, string password)
        {
            // The file name follows the schema, e.g. "cars.sql" becomes "cars.s3db", in a new temp
            // folder for each call.
            string path = Path.Combine(TestFolders.NewTemp(), Path.ChangeExtension(schema, ".s3db"));
            Run(path, password, File.ReadAllText(Path.Combine(TestFolders.BinDir, "Res", "data", schema)));
            return path;
        }

        public static void Insert(string path, string password, string table, string columns, params object[][] rows)
        {
            // Each column gets a positional parameter, e.g. columns "Make,Model" give VALUES (@p0,
            // @p1). Each row must hold its values in that column order.
            string[] names = columns.Split(',');
            for (int i = 0; i < names.Length; i++)
                names[i] = "@p" + i;
            foreach (object[] row in rows)
                Run(path, password, string.Format("INSERT INTO {0} ({1}) VALUES ({2});", table, columns, string.Join(", ", names)), row);
        }

        private static void Run(string path, string password, string sql, params object[] values)
        {
            // A null password adds no Password key, so the file is opened without encryption.
            string connection = "Data Source=" + path + (password != null ? ";Password=" + password : "");
            using (SQLiteConnection db = new SQLiteConnection(connection))
            using (SQLiteCommand cmd = db.CreateCommand())
            {
                db.Open();
                cmd.CommandText = sql;
                // When the schema runs there are no values, so nothing is bound.
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
