using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace ShewhartControlChart.Database
{
    /// <summary>
    /// Opens one SQLite file and keeps its schema at the version given: a missing file is made by
    /// OnCreate, an older one is raised by OnUpgrade, a newer one goes to OnDowngrade. The stored
    /// version is SQLite's user_version.
    /// </summary>
    public abstract class SqliteOpenHelper
    {
        private readonly long _version;

        /// <summary>
        /// The SQLite build used here has no encryption, so the password is taken and not applied.
        /// </summary>
        protected SqliteOpenHelper(long version, string fileName, string password)
        {
            _version = version;
            FileName = fileName;
        }

        public string FileName { get; }

        public SQLiteConnection Connection { get; private set; }

        public bool IsOpen => Connection != null && Connection.State == ConnectionState.Open;

        public abstract void OnCreate();

        public abstract void OnOpen();

        public abstract void OnUpgrade(SQLiteConnection connection, SQLiteTransaction transaction, long oldVersion, long newVersion);

        public abstract void OnDowngrade(SQLiteConnection connection, SQLiteTransaction transaction, long oldVersion, long newVersion);

        public void Open()
        {
            var created = !File.Exists(FileName);
            if (created)
            {
                OnCreate();
            }

            Connection = new SQLiteConnection($"Data Source={FileName};");
            Connection.Open();
            if (created)
            {
                StoreVersion(null);
            }

            var stored = Convert.ToInt64(new SQLiteCommand("PRAGMA user_version", Connection).ExecuteScalar());
            if (stored < _version)
            {
                using (var transaction = Connection.BeginTransaction())
                {
                    OnUpgrade(Connection, transaction, stored, _version);
                    StoreVersion(transaction);
                    transaction.Commit();
                }
            }
            else if (stored > _version)
            {
                OnDowngrade(Connection, null, stored, _version);
            }

            OnOpen();
        }

        public void Close()
        {
            Connection?.Close();
        }

        /// <summary>
        /// A PRAGMA takes no parameters, so the number this class holds is written into the text.
        /// </summary>
        private void StoreVersion(SQLiteTransaction transaction)
        {
            new SQLiteCommand($"PRAGMA user_version = {_version}", Connection, transaction).ExecuteNonQuery();
        }
    }
}
