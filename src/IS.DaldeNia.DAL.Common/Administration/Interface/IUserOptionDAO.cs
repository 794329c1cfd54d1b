/*
 * Declares a lookup returning the user options for one inspector id.
 */
using System.Collections.Generic;
using IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.DAL.Common.Administration.Interface
{
    public interface IUserOptionDAO
    {
        List<UserOption> GetAllForInspector(long inspector_Id);
    }
}
