/*
 * Data access for option types, using only what the base DAO provides.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common
{
    internal class UserOptionTypeDAO : AbstractDAO<UserOptionType>
    {
        public UserOptionTypeDAO(UnitOfWorkBase context)
            : base(context)
        {
        }
    }
}
