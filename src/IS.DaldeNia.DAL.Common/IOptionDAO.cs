using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common.Common.Interface;

namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// Интерфейс Dao для сущности "Настройки"
    /// </summary>
    public interface IOptionDAO
    {
        /// <summary>
        /// Looks up an option by both inspectorate id and option type id.
        /// </summary>
        Option Get(long inspectorate_Id, long optionType_Id);
    }
}
