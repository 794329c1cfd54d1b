/*
 * Holds one USMT record of a technical inspection passed outside the place of permanent
 * registration. It lists the result, date, agency, region, inspection certificate and act, then
 * the vehicle's identifying numbers and registration certificate. HasOperation records whether an
 * inspection operation was already created from it.
 */
using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Запись УСМТ о техническом осмотре, пройденном не по месту постоянной регистрации (I01)
    /// </summary>
    public class USMTCheckupOperationCar : DomainObject
    {
        /// <summary>
        /// Nullable, so a record can leave the pass result unset.
        /// </summary>
        public bool? IsPassedTechnicalInspection { get; set; }

        public DateTime? InspectionDate { get; set; }

        public string InspectionAgency { get; set; }

        public string InspectionRegionCode { get; set; }

        public string InspectionCertificateSeries { get; set; }

        public string InspectionCertificateNumber { get; set; }

        public DateTime? InspectionCertificateValidity { get; set; }

        public string InspectionActNumber { get; set; }

        public DateTime? InspectionActDate { get; set; }

        /// <summary>
        /// From here on, the vehicle fields match those of USMTCarDeregistrationOperation and
        /// T_VehicleInformation.
        /// </summary>
        public string NumDocRegional { get; set; }

        public string NumDocAdditional { get; set; }

        public string NumDocFederal { get; set; }

        public string VIN { get; set; }

        public string EngineNumber { get; set; }

        public string CertificateSeries { get; set; }

        public string CertificateNumber { get; set; }

        public DateTime? CertificateDate { get; set; }

        public string CertificateAgency { get; set; }

        /// <summary>
        /// Nullable, so the record need not be tied to an inspectorate.
        /// </summary>
        public long? Inspectorate_Id { get; set; }

        /// <summary>
        /// По записи создана операция ТО
        /// </summary>
        public bool HasOperation { get; set; }

        public string Note { get; set; }
    }
}
