using System;
using System.IO;
using BomVmCommon;
using Npgsql;
using Xunit;

namespace BomVmCommon.Tests
{
    /// <summary>
    /// One archive for all the test classes (the stand-in reads PGDATABASE, one per process).
    /// Creates a database of its own from bom6_archive.sql and archive_seed.sql, and drops it.
    /// Connects with PGHOST / PGUSER / PGPASSWORD (127.0.0.1, postgres, postgres when unset); the
    /// BomHelperWrap stand-in reads the same variables and PGDATABASE.
    /// </summary>
    [CollectionDefinition("archive")]
    public class ArchiveCollection : ICollectionFixture<ArchiveFixture>
    {
    }

    public sealed class ArchiveFixture : IDisposable
    {
        public const string SourceComputer = "BOMSRV";
        public const string InstanceId = "VMINST01";

        public string Host { get; } = Env("PGHOST", "127.0.0.1");
        public string User { get; } = Env("PGUSER", "postgres");
        public string Password { get; } = Env("PGPASSWORD", "postgres");
        public string Database { get; } = "bomvm_test_" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public ArchiveFixture()
        {
            Execute("postgres", "CREATE DATABASE " + Database);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            Execute(Database, File.ReadAllText(Path.Combine(dir, "bom6_archive.sql")) + File.ReadAllText(Path.Combine(dir, "archive_seed.sql")));
            Environment.SetEnvironmentVariable("PGDATABASE", Database);
        }

        /// <summary>
        /// "server": ArchiveDbArchiveServer; "helper": the local ArchiveDbHelper; "remote": the
        /// remote ArchiveDbHelper with the encrypted password. A password given replaces the archive's.
        /// </summary>
        public ArchiveDb Open(string kind, string password = null)
        {
            switch (kind)
            {
                case "server":
                    return new ArchiveDbArchiveServer(SourceComputer, InstanceId, Host, Database, User, password ?? Password, 5, 30);
                case "helper":
                    return new ArchiveDbHelper(InstanceId);
                default:
                    ArchiveDb.EncryptString(password ?? Password, out string crypted);
                    return new ArchiveDbHelper(InstanceId, Host, 8000, 0, crypted);
            }
        }

        public void Dispose()
        {
            NpgsqlConnection.ClearAllPools();
            Execute("postgres", "DROP DATABASE IF EXISTS " + Database + " WITH (FORCE)");
        }

        private void Execute(string database, string sql)
        {
            var builder = new NpgsqlConnectionStringBuilder { Host = Host, Username = User, Password = Password, Database = database, Pooling = false };
            using (var connection = new NpgsqlConnection(builder.ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        private static string Env(string name, string value)
        {
            string set = Environment.GetEnvironmentVariable(name);
            if (string.IsNullOrEmpty(set))
            {
                Environment.SetEnvironmentVariable(name, value);
                return value;
            }
            return set;
        }
    }
}
