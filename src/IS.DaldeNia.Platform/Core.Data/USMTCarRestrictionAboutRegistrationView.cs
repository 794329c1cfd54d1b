using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Строка реестра УСМТ vwUSMTCarRestrictionAboutRegistration
    /// </summary>
    public class USMTCarRestrictionAboutRegistrationView : DomainObject
    {
        /// <summary>
        /// Дата создания записи
        /// </summary>
        public DateTime CreateDate { get; set; }
    }
}
