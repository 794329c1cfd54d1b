/*
 * Names GUID version numbers one to four as enum values.
 */
namespace IS.DaldeNia.DAL.Common
{
    public enum GuidVersion
    {
        TimeBased = 1,
        Reserved = 2,
        NameBased = 3,
        Random = 4
    }
}
