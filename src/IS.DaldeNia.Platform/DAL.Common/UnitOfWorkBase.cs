/*
 * Wraps one Entity Framework context and passes set access, saving, raw SQL and disposal through
 * to it. Every constructor ends in the connection-string one, which gets the context from the
 * subclass through GetMainContext. The other constructors only build that string, from the Current
 * settings or from explicit server, database and login values. A caller uses DbSet and SaveChanges
 * on one instance and disposes it to release the context.
 */
namespace IS.DaldeNia.Platform.DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Linq;

    /// <summary>
    /// Единица работы: контекст модели на одном подключении к базе данных
    /// </summary>
    public abstract class UnitOfWorkBase : IDisposable
    {
        protected MainContextPlatform _context;

        /// <summary>
        /// Uses the current settings' server, database, login and password; enlist sets whether the
        /// connection joins an ambient transaction.
        /// </summary>
        protected UnitOfWorkBase(bool enlist)
            : this(BuildConnectionString(Current.ServerName, Current.DatabaseName, Current.Login, Current.Password, enlist))
        {
        }

        /// <summary>
        /// Sets the timeout, in seconds, only after the chain through the enlist constructor, with
        /// enlist false, has created the context.
        /// </summary>
        protected UnitOfWorkBase(int commandTimeout)
            : this(false)
        {
            _context.Database.CommandTimeout = commandTimeout;
        }

        protected UnitOfWorkBase(string connectionString)
        {
            // GetMainContext runs inside the base constructor, before any subclass constructor
            // body, so an override must not rely on fields set there.
            _context = GetMainContext(connectionString);
        }

        protected UnitOfWorkBase(string serverName, string dbName, string login, string password, bool enlist)
            : this(BuildConnectionString(serverName, dbName, login, password, enlist))
        {
        }

        /// <summary>
        /// Создать контекст модели по строке подключения SqlClient
        /// </summary>
        protected abstract MainContextPlatform GetMainContext(string connectionString);

        public virtual string GetTableName<T>()
        {
            return _context.GetTableName<T>();
        }

        /// <summary>
        /// Строка подключения под администратором базы данных
        /// </summary>
        public static string BuildAdminConnectionString()
        {
            return BuildConnectionString(Current.ServerName, Current.DatabaseName, Current.DbAdminLogin, Current.DbAdminPassword, false);
        }

        private static string BuildConnectionString(string serverName, string dbName, string login, string password, bool enlist)
        {
            // MultipleActiveResultSets is off, so one connection allows only one open reader at a
            // time.
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = serverName,
                InitialCatalog = dbName,
                UserID = login,
                Password = password,
                Enlist = enlist,
                MultipleActiveResultSets = false
            };
            return builder.ConnectionString;
        }

        public DbSet<T> DbSet<T>() where T : class
        {
            return _context.Set<T>();
        }

        public int SaveChanges()
        {
            return _context.SaveChanges();
        }

        /// <summary>
        /// Сохранить изменения без проверки сущностей
        /// </summary>
        public int SaveChangesWithoutCheck()
        {
            _context.Configuration.ValidateOnSaveEnabled = false;
            try
            {
                return _context.SaveChanges();
            }
            finally
            {
                // Restored in finally, even when saving throws, so later SaveChanges calls on this
                // context still validate.
                _context.Configuration.ValidateOnSaveEnabled = true;
            }
        }

        /// <summary>
        /// Выполнить запрос; {0}, {1}... передаются параметрами
        /// </summary>
        public IEnumerable<T> ExecuteQuery<T>(string sql, params object[] args)
        {
            return _context.Database.SqlQuery<T>(sql, ToParameterValues(args));
        }

        public int ExecuteCommand(string sql, params object[] args)
        {
            return _context.Database.ExecuteSqlCommand(sql, ToParameterValues(args));
        }

        private static object[] ToParameterValues(object[] args)
        {
            // Null arguments become DBNull.Value so they reach SQL as NULL; for example, arguments
            // (5, null) are sent as (5, DBNull.Value).
            return args.Select(x => x ?? DBNull.Value).ToArray();
        }

        public void Dispose()
        {
            _context.Dispose();
        }
    }
}
