using IS.DaldeNia.DAL.Common.Administration;

namespace IS.DaldeNia.DAL.Common.EPGU
{
    public class EPGUCommonHelper
    {
        /// <summary>
        /// возвращает признак - использовать ли при работе EPGU. Эта настройка есть в Админе, но мы по-прежнему проверяем лицензию
        /// </summary>
        public static bool GetIsUseEPGU()
        {
            // True only if region option 49 is "1", Current is not SA and its region code is
            // licensed.
            return new RegionOptionDAO(new UnitOfWork(false)).Get(49).ValueData == "1" &&
                   !Platform.DAL.Common.Current.IsSA &&
                   SMEVServiceLicense.AllowUseSMEV.ListAllowPortal.ContainsKey(Platform.DAL.Common.Current.DbRegionCode.Value);
        }
    }
}
