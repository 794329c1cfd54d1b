using IS.DaldeNia.Platform.DAL.Common.Common.Interface;

namespace IS.DaldeNia.DAL.Common
{
    ///<summary>
    /// Интерфейс AutoCompleteDAO для сущности "Автозаполнение"
    /// </summary>
    public interface IAutoCompleteDAO : IChacheDAO
    {
        /// <summary>
        /// Добавляет значения в справочник автозаполнения
        /// </summary>
        /// <param name="inspector_Id">ссылка на инспектора или null для всех</param>
        /// <param name="inputValue">вводимое значение</param>
        /// <param name="autoCompleteType">тип</param>
        /// <param name="addToContext">сохранять сразу изменение</param>
        void AddValue(long? inspector_Id, string inputValue, long autoCompleteType, bool addToContext = true);
    }
}
