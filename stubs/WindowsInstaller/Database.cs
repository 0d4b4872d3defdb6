// Stand-in for WixToolset.Dtf.WindowsInstaller (not served; it needs msi.dll): the database, view and
// record members BomEasySettingInstaller calls. A view of "SELECT cols FROM table [WHERE col = 'v']"
// reads the table with msitools' `msiinfo export` (an IDT text: column names, types, table line, rows).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace WixToolset.Dtf.WindowsInstaller
{
    /// <summary>
    /// Only ReadOnly; the real enum also has modes that write, and the Database constructor here
    /// ignores the mode it receives.
    /// </summary>
    public enum DatabaseOpenMode
    {
        ReadOnly = 0,
    }

    public class Database : IDisposable
    {
        private readonly string filePath;

        public Database(string filePath, DatabaseOpenMode mode)
        {
            // a Windows path handed on to msiinfo: its backslashes are separators
            this.filePath = filePath.Replace('\\', Path.DirectorySeparatorChar);
            ExportTable("_Tables");
        }

        public View OpenView(string sql)
        {
            Match m = Regex.Match(sql, @"^\s*SELECT\s+(.+?)\s+FROM\s+`?(\w+)`?(?:\s+WHERE\s+`?(\w+)`?\s*=\s*'([^']*)')?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                throw new InstallerException("Unsupported query: " + sql);
            }
            string[] columns = m.Groups[1].Value.Split(',').Select(c => c.Trim().Trim('`')).ToArray();
            return new View(this, m.Groups[2].Value, columns, m.Groups[3].Success ? m.Groups[3].Value : null, m.Groups[4].Value);
        }

        internal string[] ExportTable(string table)
        {
            var info = new ProcessStartInfo("msiinfo", "export \"" + filePath + "\" " + table)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (Process p = Process.Start(info))
            {
                var error = p.StandardError.ReadToEndAsync();
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                {
                    throw new InstallerException("msiinfo export " + table + ": " + error.Result.Trim());
                }
                return text.Replace("\r\n", "\n").Split('\n');
            }
        }

        public void Dispose()
        {
        }
    }

    public class View : IDisposable
    {
        private readonly Database database;
        private readonly string table;
        private readonly string[] columns;
        private readonly string whereColumn;
        private readonly string whereValue;
        private Queue<Record> rows;

        internal View(Database database, string table, string[] columns, string whereColumn, string whereValue)
        {
            this.database = database;
            this.table = table;
            this.columns = columns;
            this.whereColumn = whereColumn;
            this.whereValue = whereValue;
        }

        public void Execute()
        {
            string[] lines = database.ExportTable(table);
            string[] names = lines[0].Split('\t');
            // A column list of * is looked up as a column named *, so it throws Unknown column,
            // where the real view returns every column.
            int[] selected = columns.Select(c => IndexOf(names, c)).ToArray();
            int where = whereColumn == null ? -1 : IndexOf(names, whereColumn);
            rows = new Queue<Record>();
            foreach (string line in lines.Skip(3).Where(l => l.Length > 0))
            {
                string[] fields = line.Split('\t');
                if (where < 0 || fields[where] == whereValue)
                {
                    rows.Enqueue(new Record(selected.Select(i => fields[i]).ToArray()));
                }
            }
        }

        private int IndexOf(string[] names, string column)
        {
            int i = Array.IndexOf(names, column);
            if (i < 0)
            {
                throw new InstallerException("Unknown column " + column + " in " + table);
            }
            return i;
        }

        /// <summary>The next row, or null after the last.</summary>
        public Record Fetch()
        {
            return rows.Count > 0 ? rows.Dequeue() : null;
        }

        public void Dispose()
        {
        }
    }

    public class Record : IDisposable
    {
        private readonly string[] fields;

        internal Record(string[] fields)
        {
            this.fields = fields;
        }

        /// <summary>Field by its 1-based number.</summary>
        public string GetString(int field)
        {
            // Field 0, which the real Record keeps for a format template, throws here, since
            // fields holds only the selected columns.
            return fields[field - 1];
        }

        public void Dispose()
        {
        }
    }

    public class InstallerException : Exception
    {
        public InstallerException(string message) : base(message)
        {
        }
    }
}
