/*
 * Holds one USMT record saying that a vehicle must be deregistered. It carries the vehicle's
 * identifying numbers and current certificate, the registration region, date and action, and a
 * second certificate block in the fields ending in New. Car_Id links the record to a matched
 * vehicle.
 */
using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Запись УСМТ о необходимости снятия техники с учёта (I02)
    /// </summary>
    public class USMTCarDeregistrationOperation : DomainObject
    {
        public string NumDocRegional { get; set; }

        public string NumDocAdditional { get; set; }

        public string NumDocFederal { get; set; }

        public string VIN { get; set; }

        public string EngineNumber { get; set; }

        public string CertificateSeries { get; set; }

        public string CertificateNumber { get; set; }

        /// <summary>
        /// Nullable, unlike CERTIFICATE_DATE in T_VehicleInformation, so a record can lack this
        /// date.
        /// </summary>
        public DateTime? CertificateDate { get; set; }

        public string CertificateAgency { get; set; }

        public string RegistrationRegionCode { get; set; }

        public DateTime? RegistrationDate { get; set; }

        public string RegistrationAction { get; set; }

        /// <summary>
        /// Each field ending in New pairs with the certificate field of the same name above.
        /// </summary>
        public string CertificateSeriesNew { get; set; }

        public string CertificateNumberNew { get; set; }

        public DateTime? CertificateDateNew { get; set; }

        public string CertificateAgencyNew { get; set; }

        /// <summary>
        /// Найденная техника
        /// </summary>
        public long? Car_Id { get; set; }

        public string Note { get; set; }
    }
}
