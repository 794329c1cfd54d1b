/*
 * EF database-first context opened from a connection string. It also resolves which store table
 * holds an entity type by walking the EF metadata: first the conceptual type, then the
 * conceptual-to-store mapping, then the mapped table.
 */
namespace IS.DaldeNia.Platform.DAL.Common
{
    using System.Data.Entity;
    using System.Data.Entity.Core.Mapping;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Data.Entity.Infrastructure;
    using System.Linq;

    /// <summary>
    /// Контекст модели платформы (database first, метаданные из строки подключения)
    /// </summary>
    public class MainContextPlatform : DbContext
    {
        public MainContextPlatform(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// Таблица хранилища, в которой лежит сущность T, в виде [dbo].[XxxSet]
        /// </summary>
        public string GetTableName<T>()
        {
            var metadata = ((IObjectContextAdapter)this).ObjectContext.MetadataWorkspace;
            // Matches by CLR class name only. Single throws if no conceptual type, or more than
            // one, has that name.
            var entityType = metadata.GetItems<EntityType>(DataSpace.CSpace).Single(x => x.Name == typeof(T).Name);
            // Assumes exactly one container mapping. First takes the first mapping that lists the
            // type directly or through IsTypeOf, and throws if none does.
            var typeMapping = metadata.GetItems<EntityContainerMapping>(DataSpace.CSSpace).Single()
                .EntitySetMappings.SelectMany(x => x.EntityTypeMappings)
                .First(x => x.EntityTypes.Contains(entityType) || x.IsOfEntityTypes.Contains(entityType));
            // Only the first mapping fragment is used, so an entity split across tables yields
            // just its first table.
            var table = typeMapping.Fragments.First().StoreEntitySet;
            // Table is set when the store table name differs from the entity set name; otherwise
            // Name is used. For example, schema dbo with set Inspectors gives [dbo].[Inspectors].
            return string.Format("[{0}].[{1}]", table.Schema, table.Table ?? table.Name);
        }
    }
}
