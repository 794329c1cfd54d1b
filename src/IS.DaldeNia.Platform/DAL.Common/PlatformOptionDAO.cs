namespace IS.DaldeNia.Platform.DAL.Common
{
    using System.Collections.Generic;
    using System.Linq;

    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Настройки инспекции: сохранённое значение или значение по умолчанию
    /// </summary>
    public class PlatformOptionDAO : AbstractDAO<Option>
    {
        public PlatformOptionDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// Значения по умолчанию по типам настроек
        /// </summary>
        protected virtual Dictionary<long, string> GetDefaultValue()
        {
            return new Dictionary<long, string>();
        }

        /// <summary>
        /// Настройка инспекции; если её нет в базе - новая (не добавленная в контекст) со значением по умолчанию
        /// </summary>
        public Option Get(long inspectorate_Id, long optionType_Id)
        {
            var option = DbSetView.FirstOrDefault(x => x.OptionType_Id == optionType_Id && x.Inspectorate.Id == inspectorate_Id);
            if (option != null)
            {
                return option;
            }

            string value;
            GetDefaultValue().TryGetValue(optionType_Id, out value);
            return new Option { OptionType_Id = optionType_Id, ValueData = value };
        }
    }
}
