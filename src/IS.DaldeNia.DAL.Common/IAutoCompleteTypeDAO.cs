using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common.Common.Interface;

namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// Интерфейс DAO для работы с полем "Реализация AutoCompleteType 
    /// </summary>
    public interface IAutoCompleteTypeDAO
    {
        /// <summary>
        /// Возвращает сутность по коду типа, ипользуется в BLL
        /// </summary>
        /// <param name="typeCode">Код типа</param>
        AutoCompleteType GetByCode(string typeCode);
    }
}
