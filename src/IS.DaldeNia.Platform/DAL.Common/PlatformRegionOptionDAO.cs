namespace IS.DaldeNia.Platform.DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Настройки региона: сохранённое значение или значение по умолчанию
    /// </summary>
    public class PlatformRegionOptionDAO : AbstractDAO<RegionOption>
    {
        public PlatformRegionOptionDAO(UnitOfWorkBase unitOfWork)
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
        /// Настройка региона; если её нет в базе - новая (не добавленная в контекст) со значением по умолчанию
        /// </summary>
        public RegionOption Get(long optionType_Id)
        {
            var option = DbSetView.FirstOrDefault(x => x.RegionOptionType_Id == optionType_Id);
            if (option != null)
            {
                return option;
            }

            string value;
            GetDefaultValue().TryGetValue(optionType_Id, out value);
            return new RegionOption { RegionOptionType_Id = optionType_Id, ValueData = value };
        }

        /// <summary>
        /// Логическое значение настройки: "1" или "true"
        /// </summary>
        public bool GetOptionBoolean(long optionType_Id)
        {
            var value = GetOptionString(optionType_Id);
            return value == "1" || string.Equals(value, bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }

        public string GetOptionString(long optionType_Id)
        {
            return Get(optionType_Id).ValueData;
        }
    }
}
