/*
 * Reads the change-log rows stored for domain type T and turns each into a LogObject<T> whose
 * State is the logged copy of T. The constructor resolves the log table name through
 * LogTableMapper and records in Exists whether that table is present. GetById and
 * GetCollectionById build SQL on that name, and ExecuteQuery fills a DataSet, maps the rows
 * through MapToEntity and MapProperties, and sorts them by ModTime. Queries run on a connection of
 * its own built from the admin connection string, while inspector lookups go through the unit of
 * work.
 */
namespace IS.DaldeNia.DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Reflection;

    using IS.DaldeNia.DAL.Common.Log.Interface;
    using IS.DaldeNia.Platform.Core.Data.Domain;
    using IS.DaldeNia.Platform.DAL.Common;

    public class CommonLogDAO<T> : AbstractDAO, ICommonLogDAO<T>
        where T : IS.DaldeNia.Platform.Core.Data.DomainObject
    {
        /// <summary>
        /// Left closed here; SqlDataAdapter.Fill opens it for each query and closes it again
        /// afterwards.
        /// </summary>
        private SqlConnection SqlConnection;

        private InspectorDAO _inspectorDao;

        private string TableName { get; set; }

        public bool Exists { get; private set; }

        /// <summary>
        /// Built on first use, then shared by the inspector lookup of every mapped row.
        /// </summary>
        private InspectorDAO InspectorDao
        {
            get
            {
                if (this._inspectorDao == null)
                {
                    this._inspectorDao = new InspectorDAO(this._unitOfWork);
                }

                return this._inspectorDao;
            }
        }

        public CommonLogDAO(UnitOfWorkBase uow) : base(uow)
        {
            // Must be set before CheckIfExists runs, since that method looks up this name; for T =
            // Taxi it is OperationSet_Taxi_Log.
            this.TableName = LogTableMapper.GetTableName(typeof(T));
            this.SqlConnection = new SqlConnection(UnitOfWorkBase.BuildAdminConnectionString());
            this.Exists = this.CheckIfExists();
        }

        /// <summary>
        /// object_id yields NULL for a name SQL Server does not know, the CASE turns that into the
        /// text 'false' or 'true', and Convert.ToBoolean parses that text into the result.
        /// </summary>
        private bool CheckIfExists()
        {
            using (var cmd = new SqlCommand("SELECT CASE WHEN(object_id(@tableName) IS NULL) THEN 'false' ELSE 'true' END", SqlConnection))
            {
                cmd.Parameters.AddWithValue("@tableName", TableName);

                using (SqlDataAdapter sda = new SqlDataAdapter())
                {
                    sda.SelectCommand = cmd;

                    DataSet ds = new DataSet();

                    sda.Fill(ds);
                    if (ds.Tables[0] == null)
                    {
                        return false;
                    }

                    return Convert.ToBoolean(ds.Tables[0].Rows?[0]?[0]);
                }
            }
        }

        /// <summary>
        /// Maps every returned row and sorts the list oldest first by ModTime; a query that returns
        /// no rows gives an empty list.
        /// </summary>
        private List<LogObject<T>> ExecuteQuery(string query)
        {
            var result = new List<LogObject<T>>();

            using (var cmd = new SqlCommand(query, this.SqlConnection))
            {
                using (SqlDataAdapter sda = new SqlDataAdapter())
                {
                    sda.SelectCommand = cmd;

                    DataSet ds = new DataSet();

                    sda.Fill(ds);
                    if (ds.Tables[0] == null)
                    {
                        return result;
                    }

                    var list = this.MapDataSet(ds.Tables[0]);

                    result = list.OrderBy(x => x.ModTime).ToList();
                }
            }

            return result;
        }

        /// <summary>
        /// Gives the full history of one object, oldest first, so the last item holds its latest
        /// logged state.
        /// </summary>
        public List<LogObject<T>> GetById(long id)
        {
            var query = $"SELECT * FROM {this.TableName} WHERE ObjectId = {id}";

            return this.ExecuteQuery(query);
        }

        /// <summary>
        /// Gives the latest logged version of each child whose log rows point at parent id through
        /// the column LogTableMapper picks for T and parentType. For each matching t1 row, CROSS
        /// APPLY takes the newest row with the same ObjectId, and DISTINCT folds the repeats: a
        /// child with three rows carrying Operation_Id 10 yields three identical t2 rows and is
        /// returned once.
        /// </summary>
        public List<LogObject<T>> GetCollectionById(System.Type parentType, long id)
        {
            var columnName = LogTableMapper.GetParentColumnName<T>(parentType);

            var query =
                $"SELECT DISTINCT t2.* FROM {this.TableName} t1 CROSS APPLY (SELECT TOP(1) * FROM {this.TableName} WHERE {this.TableName}.ObjectId = t1.ObjectId ORDER BY {this.TableName}.ModTime DESC) t2 WHERE t1.{columnName} = {id}";
            return this.ExecuteQuery(query);
        }

        private List<LogObject<T>> MapDataSet(DataTable table)
        {
            var list = new List<LogObject<T>>();
            foreach (DataRow row in table.Rows)
            {
                var item = this.MapToEntity(table.Columns, row);
                if (item != null)
                {
                    list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Maps the row twice. It builds a T from T's properties whose type is in the System
        /// namespace, skipping navigation objects and generic lists, and a LogObject&lt;T&gt; from
        /// its own System-typed properties not marked DoNotMap. Filling Inspector costs one
        /// InspectorDAO call per row.
        /// </summary>
        private LogObject<T> MapToEntity(DataColumnCollection columns, DataRow row)
        {
            var tProperties = typeof(T).GetProperties().Where(
                p => p.PropertyType.Namespace.Equals("System")).ToList();

            var mappedState = this.MapProperties<T>(tProperties, columns, row);

            var logProperties = typeof(LogObject<T>).GetProperties()
                .Where(
                    x => !x.IsDefined(typeof(DoNotMap), true)
                    && x.PropertyType.Namespace.Equals("System")).ToList();

            var mappedObject = this.MapProperties<LogObject<T>>(logProperties, columns, row);
            mappedObject.State = mappedState;

            mappedObject.Inspector = this.InspectorDao.GetById(mappedObject.ModInspector_Id);

            return mappedObject;
        }

        /// <summary>
        /// Properties with no matching column keep their default value, and DBNull is stored as
        /// null. Id reads the ObjectId column unless the property list also has an ObjectId
        /// property, so for a T with Id but no ObjectId, Id takes the row's ObjectId value.
        /// </summary>
        private R MapProperties<R>(
            IEnumerable<PropertyInfo> properties, DataColumnCollection columns,
            DataRow row)
        {
            var result = Activator.CreateInstance<R>();

            foreach (var property in properties)
            {
                var propertyName = property.Name;

                if (property.Name.Equals("Id"))
                {
                    if (!properties.Any(p => p.Name.Equals("ObjectId")))
                    {
                        propertyName = "ObjectId";
                    }
                }

                var index = columns.IndexOf(propertyName);

                if (index >= 0)
                {
                    var value = row[index];

                    if (value.GetType() == typeof(DBNull))
                    {
                        value = null;
                    }

                    property.SetValue(result, value, null);
                }
            }

            return result;
        }
    }
}
