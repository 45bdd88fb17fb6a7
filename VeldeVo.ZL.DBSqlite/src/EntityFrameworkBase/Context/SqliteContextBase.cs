using System.Data;
using System.Data.Entity;
using System.Data.SQLite;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context
{
    /// <summary>
    /// Entity Framework context over one SQLite file: the derived context names its mappers and
    /// registers its initializer; transactions and the connection are driven through ISqliteOperation.
    /// </summary>
    public abstract class SqliteContextBase : DbContext, ISqliteOperation
    {
        private DbContextTransaction _transaction;

        /// <summary>
        /// Opens the file without a password: the SQLite library used here has no encryption.
        /// </summary>
        protected SqliteContextBase(string dbFile)
            : base(new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = dbFile }.ConnectionString), true)
        {
        }

        /// <summary>
        /// Mappings of the tables this context holds.
        /// </summary>
        protected abstract IEntityMapper[] Mappers { get; }

        /// <summary>
        /// Registers the database initializer for the model being built.
        /// </summary>
        protected abstract void Initialize(DbModelBuilder modelBuilder);

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            foreach (var mapper in Mappers)
            {
                mapper.RegistTo(modelBuilder.Configurations);
            }
            Initialize(modelBuilder);
        }

        public void BeginTransation()
        {
            _transaction = Database.BeginTransaction();
        }

        /// <summary>
        /// Saves the pending changes, then commits the open transaction if there is one.
        /// </summary>
        public void Commit()
        {
            SaveChanges();
            _transaction?.Commit();
            EndTransaction();
        }

        public void RollBack()
        {
            _transaction?.Rollback();
            EndTransaction();
        }

        public void Open()
        {
            if (Database.Connection.State != ConnectionState.Open)
                Database.Connection.Open();
        }

        public void Close()
        {
            Database.Connection.Close();
        }

        private void EndTransaction()
        {
            _transaction?.Dispose();
            _transaction = null;
        }
    }
}
