/*
 * Derives the SQL names the log queries need: the log table for a domain type, and the column
 * through which a child type's log rows refer to a parent. Both lookups scan a fixed collection
 * first and fall back to a naming convention, so types that follow the convention need no entry.
 * GetTableName serves CommonLogDAO's constructor and GetParentColumnName serves its
 * GetCollectionById. GetNavPropertyField applies the same _Id suffix rule to a navigation
 * property.
 */
namespace IS.DaldeNia.DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using IS.DaldeNia.Core.Data;
    using IS.DaldeNia.Platform.Core.Data;
    using IS.DaldeNia.Platform.Core.Data.Domain;

    /// <summary>
    /// Holds no instance state; the two static collections are filled by their initializers, and no
    /// method here changes them.
    /// </summary>
    public static class LogTableMapper
    {
        /// <summary>
        /// Base table names for 22 domain types whose storage is named OperationSet_ plus the type
        /// name instead of following the TypeName + Set convention; GetTableName appends _Log to
        /// each. Keys are types, so two types with the same simple name in different namespaces
        /// stay distinct. Adding a key that is already present makes the initializer throw
        /// ArgumentException when the class is first used, which surfaces as a
        /// TypeInitializationException on any call.
        /// </summary>
        private static Dictionary<Type, string> TableDictionary = new Dictionary<Type, string>
            {
                { typeof(AdministrativeAdmonishment), "OperationSet_AdministrativeAdmonishment" },
                { typeof(AdministrativePrescription), "OperationSet_AdministrativePrescription" },
                { typeof(AdministrativeViolation), "OperationSet_AdministrativeViolation" },
                { typeof(AttractionCheckupOtherInspectorate), "OperationSet_AttractionCheckupOtherInspectorate" },
                { typeof(AttractionDeregistrationOperation), "OperationSet_AttractionDeregistrationOperation" },
                { typeof(AttractionIssueReferenceOperation), "OperationSet_AttractionIssueReferenceOperation" },
                { typeof(AttractionOperation), "OperationSet_AttractionOperation" },
                { typeof(CarDeregistrationOperation), "OperationSet_CarDeregistrationOperation" },
                { typeof(CarOperation), "OperationSet_CarOperation" },
                { typeof(CertificateIssueOperation), "OperationSet_CertificateIssueOperation" },
                { typeof(CheckupRegisteredAttractionOperation), "OperationSet_CheckupRegisteredAttractionOperation" },
                { typeof(CheckupRegisteredCarOperation), "OperationSet_CheckupRegisteredCarOperation" },
                { typeof(CheckupTempRegistrationCarOperation), "OperationSet_CheckupTempRegistrationCarOperation" },
                { typeof(CommonCertificateOperation), "OperationSet_CommonCertificateOperation" },
                { typeof(MortgageOperation), "OperationSet_MortgageOperation" },
                { typeof(Presentment), "OperationSet_Presentment" },
                { typeof(Taxi), "OperationSet_Taxi" },
                { typeof(TempCertificateIssueOperation), "OperationSet_TempCertificateIssueOperation" },
                { typeof(TempRegistrationOperation), "OperationSet_TempRegistrationOperation" },
                { typeof(TimeResolutionIssueOperation), "OperationSet_TimeResolutionIssueOperation" },
                { typeof(TradingOrganizationIssueWaybill), "OperationSet_TradingOrganizationIssueWaybill" },
                { typeof(TransitIssuance), "OperationSet_TransitIssuance" },
            };

        /// <summary>
        /// Overrides for the column a child log table uses to point at its parent, keyed by the
        /// pair of child type and parent type. It holds 54 entries: OperationSpecialDocument,
        /// PaidAction and SubmittedDocument are each paired with the same 18 parent operation
        /// types, and every entry uses Operation_Id. Without an entry the column would be the
        /// parent's name plus _Id, for example Taxi_Id. With these entries, GetCollectionById
        /// filters each of these children by Operation_Id whichever operation type is the parent.
        /// </summary>
        private static List<ParentColumnNameObject> ParentColumnCollection = new List<ParentColumnNameObject>
            {
                new ParentColumnNameObject {
                    // Read each entry as follows: log rows of Key belong to a Parent object
                    // through the column Column. Key is matched against the T of
                    // GetParentColumnName and Parent against its parentType argument, both by
                    // exact type equality, so a subclass of a listed parent does not match.
                    // AttractionCheckupOtherInspectorate, AttractionIssueReferenceOperation,
                    // CertificateIssueOperation and TempCertificateIssueOperation have table names
                    // above but no pairs here, so they fall to the convention.
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(AdministrativeAdmonishment),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(AdministrativePrescription),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(AdministrativeViolation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(AttractionOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(CarOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(CheckupRegisteredAttractionOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(CheckupRegisteredCarOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(CheckupTempRegistrationCarOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(CommonCertificateOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(MortgageOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(Presentment),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(Taxi),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(TimeResolutionIssueOperation),
                    Column = "Operation_Id"
                },
                 new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(TempRegistrationOperation),
                    Column = "Operation_Id"
                },
                 new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(TransitIssuance),
                    Column = "Operation_Id"
                },
                 new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(CarDeregistrationOperation),
                    Column = "Operation_Id"
                },
                 new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(AttractionDeregistrationOperation),
                    Column = "Operation_Id"
                },
                 new ParentColumnNameObject {
                    Key = typeof(OperationSpecialDocument),
                    Parent = typeof(TradingOrganizationIssueWaybill),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(AdministrativeAdmonishment),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(AdministrativePrescription),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(AdministrativeViolation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(AttractionOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(CarOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(CheckupRegisteredAttractionOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(CheckupRegisteredCarOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(CheckupTempRegistrationCarOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(CommonCertificateOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(MortgageOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(Presentment),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(Taxi),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(TimeResolutionIssueOperation),
                    Column = "Operation_Id"
                },
                 new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(TempRegistrationOperation),
                    Column = "Operation_Id"
                },
                 new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(TransitIssuance),
                    Column = "Operation_Id"
                },
                 new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(CarDeregistrationOperation),
                    Column = "Operation_Id"
                },
                 new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(AttractionDeregistrationOperation),
                    Column = "Operation_Id"
                },
                 new ParentColumnNameObject {
                    Key = typeof(PaidAction),
                    Parent = typeof(TradingOrganizationIssueWaybill),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(AdministrativeAdmonishment),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(AdministrativePrescription),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(AdministrativeViolation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(AttractionOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(CarOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(CheckupRegisteredAttractionOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(CheckupRegisteredCarOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(CheckupTempRegistrationCarOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(CommonCertificateOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(MortgageOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(Presentment),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(Taxi),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(TimeResolutionIssueOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(TempRegistrationOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(TransitIssuance),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(CarDeregistrationOperation),
                    Column = "Operation_Id"
                },
                 new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(AttractionDeregistrationOperation),
                    Column = "Operation_Id"
                },
                new ParentColumnNameObject {
                    Key = typeof(SubmittedDocument),
                    Parent = typeof(TradingOrganizationIssueWaybill),
                    Column = "Operation_Id"
                },
            };

        /// <summary>
        /// Returns the log table for a type. If the type is listed, the mapped base name is used;
        /// otherwise the name is the type's simple name plus Set. In both cases _Log is appended.
        /// For example, Taxi gives OperationSet_Taxi_Log, and PaidAction, which is not listed,
        /// gives PaidActionSet_Log.
        /// </summary>
        public static string GetTableName(Type type)
        {
            // FirstOrDefault compares the dictionary's keys one by one. When nothing matches, it
            // returns the default pair, whose Value is null, and that null is what triggers the
            // convention below.
            var table = TableDictionary.FirstOrDefault(x => x.Key.Equals(type));

            // type.Name carries no namespace, so the fallback depends only on the simple class
            // name. type must not be null, or reading Name throws.
            var name = table.Value ?? type.Name + "Set";

            // The suffix is added to mapped and fallback names alike, so the dictionary holds base
            // names only.
            return $"{name}_Log";
        }

        /// <summary>
        /// Returns the column in T's log table that refers to a parentType object. The pair (T,
        /// parentType) is looked up first; if there is no match, the name is parentType's simple
        /// name plus _Id. For example, T = PaidAction with parentType Taxi gives Operation_Id,
        /// while T = PaidAction with parentType CertificateIssueOperation, which has no entry,
        /// gives CertificateIssueOperation_Id.
        /// </summary>
        public static string GetParentColumnName<T>(Type parentType)
        {
            // Both conditions must hold. A listed parent with an unlisted child type, or a listed
            // child with an unlisted parent, falls to the convention.
            var parentColumn = ParentColumnCollection.FirstOrDefault(x => x.Key.Equals(typeof(T)) && x.Parent.Equals(parentType));

            // FirstOrDefault on a list of class instances returns null when no entry matched, so
            // ?. yields null and ?? picks the convention.
            return parentColumn?.Column ?? parentType.Name + "_Id";
        }

        /// <summary>
        /// Builds the field name for a navigation property by the same Name + _Id rule; a property
        /// named ModInspector, for example, gives ModInspector_Id. The property's type plays no
        /// part.
        /// </summary>
        public static string GetNavPropertyField(PropertyInfo nav)
        {
            return nav.Name + "_Id";
        }

        /// <summary>
        /// One override row for GetParentColumnName. The class is private, so rows can be added
        /// only in the ParentColumnCollection initializer.
        /// </summary>
        private class ParentColumnNameObject
        {
            /// <summary>
            /// The child type, matched against the T of GetParentColumnName, whose log table is the
            /// one queried.
            /// </summary>
            public Type Key { get; set; }

            /// <summary>
            /// The owning type, matched against the parentType argument.
            /// </summary>
            public Type Parent { get; set; }

            /// <summary>
            /// The column in the child's log table that GetCollectionById compares with the
            /// parent's id.
            /// </summary>
            public string Column { get; set; }
        }
    }
}
