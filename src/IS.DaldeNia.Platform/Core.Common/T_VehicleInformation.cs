/*
 * Holds a registered vehicle's identifying data as a plain record for XML serialization: regional,
 * additional and federal document numbers, VIN, engine number, and the certificate's series,
 * number, date and agency.
 */
using System;
using System.Xml.Serialization;

namespace IS.DaldeNia.Platform.Core.Common
{
    /// <summary>
    /// Сведения о технике, состоящей на учёте
    /// </summary>
    public class T_VehicleInformation
    {
        public string NUM_DOC_REGIONAL { get; set; }

        public string NUM_DOC_ADDITIONAL { get; set; }

        public string NUM_DOC_FEDERAL { get; set; }

        public string VIN { get; set; }

        public string ENGINE_NUMBER { get; set; }

        public string CERTIFICATE_SERIES { get; set; }

        public string CERTIFICATE_NUMBER { get; set; }

        /// <summary>
        /// Serialized as xs:date, so only the date part is written and read.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime CERTIFICATE_DATE { get; set; }

        public string CERTIFICATE_AGENCY { get; set; }
    }
}
