// Working replacement, written for this project, of the outside PgSQLSW library: the PGConnection
// class the program uses for all its PostgreSQL work (connect from PGSETUP.INI, run queries and
// statements, test for and create tables), over Npgsql.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Npgsql;

namespace PgSQLSW
{
    public class PGConnection
    {
        private NpgsqlConnection _conn;

        /// <summary>True after a successful PgConnect, false after Close or a failed connect.</summary>
        public bool Connected;

        public PGConnection()
        {
        }

        /// <summary>
        /// Reads PGSETUP.INI ([MAIN] SERVER, PORT, USERNAME, PASSWORD, DBNAME) from the working
        /// directory, opens the connection and sets DateStyle to 'ISO, DMY' (the SQL writes dates
        /// as 'dd/MM/yyyy'). Never throws; the result is Connected.
        /// </summary>
        public bool PgConnect()
        {
            Close();
            try
            {
                Dictionary<string, string> ini = ReadIniSection(Path.Combine(Directory.GetCurrentDirectory(), "PGSETUP.INI"), "MAIN");
                var csb = new NpgsqlConnectionStringBuilder
                {
                    Host = IniValue(ini, "SERVER", "localhost"),
                    Port = int.Parse(IniValue(ini, "PORT", "5432")),
                    Username = IniValue(ini, "USERNAME", "postgres"),
                    Password = IniValue(ini, "PASSWORD", "0000"),
                    Database = IniValue(ini, "DBNAME", "postgres")
                };
                _conn = new NpgsqlConnection(csb.ConnectionString);
                _conn.Open();
                using (var cmd = new NpgsqlCommand("SET DateStyle = 'ISO, DMY'", _conn))
                {
                    cmd.ExecuteNonQuery();
                }
                Connected = true;
            }
            catch (Exception)
            {
                Close();
            }
            return Connected;
        }

        /// <summary>Closes the connection; safe when it is not open.</summary>
        public void Close()
        {
            Connected = false;
            if (_conn == null)
                return;
            try
            {
                _conn.Dispose();
            }
            catch (Exception)
            {
            }
            _conn = null;
        }

        /// <summary>
        /// Runs a query and returns its result set, or null on any error. Values, if any, are
        /// bound as the parameters @p0, @p1, ...
        /// </summary>
        public DataTable MSD(string sql, params object[] values)
        {
            try
            {
                var table = new DataTable();
                using (var adapter = new NpgsqlDataAdapter(Command(sql, values)))
                {
                    adapter.Fill(table);
                }
                return table;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Runs any statement, values bound as in MSD; false instead of an exception on an error.</summary>
        public bool MSQ(string sql, params object[] values)
        {
            try
            {
                using (var cmd = Command(sql, values))
                {
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private NpgsqlCommand Command(string sql, object[] values)
        {
            var cmd = new NpgsqlCommand(sql, _conn);
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            }
            return cmd;
        }

        /// <summary>Whether a table of this name (any letter case) is in the schemas on the search path.</summary>
        public bool IsTable(string name)
        {
            try
            {
                const string sql = "SELECT count(*) FROM information_schema.tables "
                    + "WHERE lower(table_name) = lower(@n) AND table_schema = ANY (current_schemas(false))";
                using (var cmd = new NpgsqlCommand(sql, _conn))
                {
                    cmd.Parameters.AddWithValue("n", (name ?? "").Trim());
                    return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// CREATE TABLE from a GetStructTable/Faadd structure (rows NAZOV, TYP, LEN, DEC, in order).
        /// A column named ID becomes an auto-numbered serial; without one, ID serial is added first.
        /// C is bpchar with no length (LEN is not enforced; trailing spaces don't count in
        /// comparisons, as the program compares padded codes such as TOSK='1 '), M text, N integer
        /// (DEC = 0) or numeric(LEN,DEC) with DEFAULT 0 (lines are inserted without some numbers),
        /// D date, L boolean. The third argument (always true in the program) is not used.
        /// </summary>
        public bool ZalTab(string name, DataTable structure, bool x)
        {
            var cols = new List<string>();
            bool hasId = false;
            foreach (DataRow row in structure.Rows)
            {
                string col = Convert.ToString(row["NAZOV"]).Trim();
                string typ = Convert.ToString(row["TYP"]).Trim().ToUpperInvariant();
                int len = row["LEN"] == DBNull.Value ? 0 : Convert.ToInt32(row["LEN"]);
                int dec = row["DEC"] == DBNull.Value ? 0 : Convert.ToInt32(row["DEC"]);
                string pgType;
                if (string.Equals(col, "ID", StringComparison.OrdinalIgnoreCase))
                {
                    hasId = true;
                    pgType = "serial";
                }
                else if (typ == "N")
                    pgType = (dec > 0 ? "numeric(" + len + "," + dec + ")" : (len > 9 ? "bigint" : "integer")) + " DEFAULT 0";
                else if (typ == "D")
                    pgType = "date";
                else if (typ == "L")
                    pgType = "boolean";
                else if (typ == "C")
                    pgType = "bpchar";
                else
                    pgType = "text";
                cols.Add(col + " " + pgType);
            }
            if (!hasId)
                cols.Insert(0, "ID serial");
            return MSQ("CREATE TABLE " + name.Trim() + " (" + string.Join(", ", cols) + ")");
        }

        // The key=value lines of one [section] of an INI file (keys in any case); empty when the file is missing.
        private static Dictionary<string, string> ReadIniSection(string path, string section)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (!File.Exists(path))
                return values;
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(path, Encoding.Default))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int eq = line.IndexOf('=');
                if (inSection && eq > 0)
                {
                    string key = line.Substring(0, eq).Trim();
                    string value = line.Substring(eq + 1).Trim();
                    if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                        value = value.Substring(1, value.Length - 2);
                    if (!values.ContainsKey(key))
                        values[key] = value;
                }
            }
            return values;
        }

        private static string IniValue(Dictionary<string, string> ini, string key, string def)
        {
            string value;
            return ini.TryGetValue(key, out value) ? value : def;
        }
    }
}
