/*
 * Maps technical inspection data to XML for the serializer. Three dates have a Specified flag,
 * which decides whether the element is written and is set when the element is read.
 * IS_PASSED_TECHNICAL_INSPECTION and the strings have no such flag. For example, setting
 * INSPECTION_DATE but leaving INSPECTION_DATESpecified false leaves the element out of the output.
 */
using System;
using System.Xml.Serialization;

namespace IS.DaldeNia.Platform.Core.Common
{
    /// <summary>
    /// Сведения о техническом осмотре
    /// </summary>
    public class T_TechnicalInspectionInformation
    {
        public bool IS_PASSED_TECHNICAL_INSPECTION { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime INSPECTION_DATE { get; set; }

        /// <summary>
        /// The flag itself is kept out of the XML; callers must set it to true along with
        /// INSPECTION_DATE.
        /// </summary>
        [XmlIgnore]
        public bool INSPECTION_DATESpecified { get; set; }

        public string INSPECTION_AGENCY { get; set; }

        public string INSPECTION_REGION_CODE { get; set; }

        public string INSPECTION_CERTIFICATE_SERIES { get; set; }

        public string INSPECTION_CERTIFICATE_NUMBER { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime INSPECTION_CERTIFICATE_VALIDITY { get; set; }

        /// <summary>
        /// Same rule as for the inspection date: the validity element is written only when this
        /// flag is true.
        /// </summary>
        [XmlIgnore]
        public bool INSPECTION_CERTIFICATE_VALIDITYSpecified { get; set; }

        public string INSPECTION_ACT_NUMBER { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime INSPECTION_ACT_DATE { get; set; }

        [XmlIgnore]
        public bool INSPECTION_ACT_DATESpecified { get; set; }
    }
}
