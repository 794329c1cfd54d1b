/*
 * Reads auto-complete type records, adding a lookup by code to the shared AbstractDAO data access.
 */
namespace IS.DaldeNia.DAL.Common
{
    using System.Linq;

    using IS.DaldeNia.Core.Data;
    using IS.DaldeNia.Platform.DAL.Common;

    public class AutoCompleteTypeDAO : AbstractDAO<AutoCompleteType>, IAutoCompleteTypeDAO
    {
        public AutoCompleteTypeDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        public AutoCompleteType GetByCode(string typeCode)
        {
            // Yields null when no record has this code; if several match, the first one the query
            // returns wins.
            return DbSet.Where(x => x.Code == typeCode).FirstOrDefault();
        }
    }
}
