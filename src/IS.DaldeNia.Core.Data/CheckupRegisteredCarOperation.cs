/*
 * Holds one technical inspection of a registered vehicle as an Operation subtype. Operation type,
 * inspector, checkup result and USMT record each come as an id paired with a virtual navigation
 * property. The person and the registration operation are referenced by id only. Dates, the
 * inspector and the USMT link are nullable, so a record can exist without them.
 */
using System;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Операция технического осмотра зарегистрированной техники
    /// </summary>
    public class CheckupRegisteredCarOperation : Operation
    {
        /// <summary>
        /// Must name an existing OperationType row, since the id is not nullable.
        /// </summary>
        public long OperationType_Id { get; set; }

        public virtual OperationType OperationType { get; set; }

        public DateTime? OperationDate { get; set; }

        public long Person_Id { get; set; }

        /// <summary>
        /// Null leaves the inspection without an inspector; the navigation property is then null
        /// too.
        /// </summary>
        public long? Inspector_Id { get; set; }

        public virtual Inspector Inspector { get; set; }

        /// <summary>
        /// Операция регистрации техники
        /// </summary>
        public long CarOperation_Id { get; set; }

        public long CheckupResult_Id { get; set; }

        public virtual CheckupResult CheckupResult { get; set; }

        /// <summary>
        /// Null means no next inspection date has been recorded.
        /// </summary>
        public DateTime? NextCheckupDate { get; set; }

        public string InspectionCertificateSeries { get; set; }

        public string InspectionCertificateNumber { get; set; }

        public string InspectionAgency { get; set; }

        /// <summary>
        /// Номер акта
        /// </summary>
        public string NumberOfAct { get; set; }

        public string Note { get; set; }

        /// <summary>
        /// Осмотр пройден в другом регионе
        /// </summary>
        public bool IsCheckupInOtherRegion { get; set; }

        /// <summary>
        /// The boolean flags are plain bools, so any flag not set is stored as false.
        /// </summary>
        public bool IsNotPayment { get; set; }

        public bool CheckupTax { get; set; }

        public bool IsIssueAct { get; set; }

        public bool IsNotGetAllTax { get; set; }

        public bool IsNotGetGosTax { get; set; }

        public bool IsNotGetGosTaxAct { get; set; }

        public bool IsNotGetTax { get; set; }

        public bool IsTaxOnCategory { get; set; }

        /// <summary>
        /// Null when the inspection has no linked USMT record.
        /// </summary>
        public long? USMTCheckupOperationCar_Id { get; set; }

        public virtual USMTCheckupOperationCar USMTCheckupOperationCar { get; set; }
    }
}
