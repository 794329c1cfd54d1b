/*
 * Declares lookups of an inspector's option by type name, returning the UserOption itself or its
 * value as a string, int, bool or nullable DateTime.
 */
using System;
using IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.DAL.Common
{
    public interface IUserOptionWebDAO
    {
        UserOption Get(long inspector_Id, string optionTypeName);

        string GetString(long inspector_Id, string optionTypeName);

        int GetInt(long inspector_Id, string optionTypeName);

        bool GetBool(long inspector_Id, string optionTypeName);

        DateTime? GetDateTime(long inspector_Id, string optionTypeName);
    }
}
