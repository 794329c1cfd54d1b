/*
 * Maps new registration data to XML elements named after the properties. The date fields are
 * written as xs:date, with no time part. They have no Specified flags, so they are always written,
 * and an unset one goes out as 0001-01-01.
 */
using System;
using System.Xml.Serialization;

namespace IS.DaldeNia.Platform.Core.Common
{
    /// <summary>
    /// Новая регистрационная информация
    /// </summary>
    public class T_NewRegistrationInformation
    {
        public string REGISTRATION_REGION_CODE { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime REGISTRATION_DATE { get; set; }

        public string REGISTRATION_ACTION { get; set; }

        public string CERTIFICATE_SERIES { get; set; }

        public string CERTIFICATE_NUMBER { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime CERTIFICATE_DATE { get; set; }

        public string CERTIFICATE_AGENCY { get; set; }
    }
}
