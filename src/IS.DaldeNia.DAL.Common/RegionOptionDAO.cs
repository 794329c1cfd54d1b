/*
 * Defines the default values for region options and routes the IGetOption lookups to the platform
 * region-option DAO it derives from. GetDefaultValue builds a table from option type id to default
 * text on each call. Every value is a string, even where the option reads as a flag or a number.
 * The two interface members add no logic: they forward the id to the base class, so reading an
 * option and applying these defaults both happen in the base class.
 */
namespace IS.DaldeNia.DAL.Common
{
    using System;
    using System.Collections.Generic;

    using IS.DaldeNia.Platform.DAL.Common;

    /// <summary>
    /// Combines the platform option DAO with IGetOption so that callers who only know the interface
    /// can read region options. The class keeps no state of its own. Everything beyond the default
    /// table and the two forwarding members comes from PlatformRegionOptionDAO, and the unit of
    /// work passed in is handed straight to that base.
    /// </summary>
    public class RegionOptionDAO : PlatformRegionOptionDAO, IGetOption
    {
        /// <summary>
        /// Takes the shared unit of work and passes it to the base class unchanged; nothing else is
        /// set up, so the DAO is ready as soon as the base constructor has run.
        /// </summary>
        public RegionOptionDAO(UnitOfWorkBase context) : base(context)
        {
        }

        /// <summary>
        /// Override hook of the base class that returns a brand-new dictionary on every call, so a
        /// caller that edits the result changes nothing for the next call. Keys are option type ids
        /// written as long literals, and the trailing comments beside many entries give the option
        /// name for that key. Values come in several shapes: "0" or "1" for flag-style options,
        /// digit strings such as "24" or "300", plain text, and empty or null where no default text
        /// is given.
        /// </summary>
        protected override Dictionary<long, string> GetDefaultValue()
        {
            // Built with a collection initializer, which calls Add for each pair. Reusing a key
            // already listed makes every call throw ArgumentException, so a new option needs an id
            // not yet present, and entries can sit in any order. Two entries take
            // DateTime.Today.ToString(), evaluated when the dictionary is built: those defaults
            // are today's date at midnight, formatted with the thread's current culture, and they
            // change from day to day. Null, string.Empty and "" are kept as written; the last two
            // are the same value, while null is a different one.
            return new Dictionary<long, string>
                {
                    {27L, "0"}, //ShowOptionsOnRightMenu
                    {17L, "0"}, //IsUseBindingToSysClaim
                    {23L, "0"}, //IsWorkWithSchDossier
                    {11L, "0"}, //IsUseUppForUsers
                    {28L, "0"}, //UseMyRoadByDefault
                    {12L, "0"}, //IsUseOIV
                    {15L, "0"}, //NoInspectorsJustAuditors
                    {33L, "0"}, //IsOSAGOCanRegisterReExamination
                    {71L, "0"}, //IsUsingSevAzConfiguration
                    {47L, "0"}, //IsControlSummCountCarPassage
                    {49L, "0"}, //IsControlled
                    {212L, "0"}, //IsOperationMultiModal
                    {61L, string.Empty},
                    {66L, string.Empty},
                    {65L, string.Empty},
                    {64L, "RKZN35001"}, //AccountPayment_Border_KPP
                    {63L, "Казначейство России"}, //AccountPayment_Border_Payee
                    {62L, string.Empty}, //AccountPayment_Border_Inn
                    {67L, "1"}, //Is2DecimalPlacesFormat
                    {69L, "1"}, //IsSumRoundsMatters
                    {70L, "0"}, //NumberMaterialsPRS
                    {76L, string.Empty},
                    {68L, string.Empty},
                    {78L, "0"}, //IsShowMailingListInRUO
                    {79L, ""}, //OverLimPermTimeFrom
                    {80L, ""}, //OverLimPermTimeTo
                    {90L, "24"}, //MaxTGPassageDurationHours
                    {91L, "1"}, //ConfInstEPiqrCloseDate
                    {92L, "0"}, //CheckPermissionSingleDays
                    {93L, "0"}, //CheckPermissionDuration
                    {94L, "1"}, //OverLim2
                    {258L, "0"}, //UseOverLimNew
                    {95L, "0"}, //UseOverLimNewWithGKO
                    {191L, "0"}, //UseOverLimForFGU
                    {102L, DateTime.Today.ToString()},
                    {101L, "0"}, //IsSignPermissionsWithEP
                    {100L, "0"}, //IsCreateActsHandle
                    {104L, "Неизвестно"}, //UnknownGosExplainText
                    {103L, "Неизвестно"}, //UnknownIntExplainText
                    {106L, "1"},
                    {108L, "0"}, //SrokSamovolaType
                    {109L, "1"}, //AllowSealProtokolOmissions
                    {110L, "1"}, //checkPPVesSealLength
                    {111L, "1"}, //checkPPGabariteVesSealLength
                    {112L, "0"}, //IsAttachPermissionsWithEP
                    {118L, "0"},
                    {119L, "0"},
                    {120L, "0"}, //IsCheckConfirmInspectorate
                    {129L, "0"}, //UseStatusFSA2179
                    {130L, "0"},
                    {121L, "1"},
                    {122L, "1"},
                    {123L, "1"},
                    {124L, "1"},
                    {125L, "1"},
                    {126L, "1"},
                    {127L, "1"},
                    {128L, "1"},
                    {375L, "0"},
                    {132L, "0"}, //IsAddAddressPPLocality
                    {137L, "0"}, //TransferContact
                    {136L, "2"}, //TransferFileType
                    {140L, "0"}, //IsAllowKontrolnayaEqualToPlanovaya
                    {145L, "0"}, //IsShowOperationSummOnBlank
                    {146L, "0"}, //IsShowOperationSummOnBlankEng
                    {147L, "0"}, //incrementExcessWeightInsteadRound
                    {155L, "0"}, //isShowWeekend
                    {158L, "0"}, //AddPointOperationAtProtocol
                    {161L, "0"}, //NoSendRequest
                    {162L, "0"}, //ExpertisePutBackBlank
                    {163L, "0"}, //IsUkrBorderBevaior
                    {164L, "0"}, //PointOperationRFChange
                    {166L, "0"}, //SpecSgmOnlySnakePath
                    {167L, DateTime.Today.ToString()},
                    {165L, "0"}, //CoefBeginTypeLoadSgm
                    {168L, "0"}, //GKOExpertiseWay
                    {182L, "1"}, //Backet_ViewRegPassVehicle
                    {178L, "1"}, //Backet_CreatePermission
                    {179L, "1"}, //Backet_ChangePermission
                    {180L, "1"}, //Backet_CancelPermisson
                    {181L, "1"}, //Backet_CreatePermissionPenalty
                    {173L, "1"}, //Backet_ApprovePermission
                    {174L, "1"}, //Backet_LimitPermission
                    {175L, "1"}, //Backet_ViewPermissionEditHistory
                    {176L, "1"}, //Backet_EditPermissionBalance
                    {177L, "1"}, //Backet_CreatePermissionOther
                    {183L, "1"}, //Backet_RegPassVehicle
                    {187L, "1"}, //Backet_CreateOGTPermission
                    {188L, "0"}, //ShowControlButtonsNoCreateSection
                    {192L, "0"}, //AllowOperationEndBeforeBegin
                    {202L, "0"}, //showCheckControlPermission
                    {203L, "0"}, //TurnValueCalcAlliances
                    {207L, "0"}, //CarrierHasAlliance
                    {204L, "300"}, //MinDistTechVehicles
                    {205L, "14"}, //ExportNSI_ExportLocalDataPeriod
                    {235L, "0"}, //CheckPermissionOperationType
                    {242L, "0"}, //AddingPFMultiModal
                    {251L, "0"}, //ShowBigExpBlankPickerInProtocolTGKGAB
                    {303L, "0"}, //IsUseFAS
                    {252L, "1"}, //UseFasDoc_FAS
                    {253L, "1"}, //UseFasDoc_CenterFAMS
                    {257L, "0"}, //PermissionGosAlliances
                    {260L, null},
                    {261L, null},
                    {262L, null},
                    {263L, "0"}, //AddingSelectPFMnogofunkOnly
                    {264L, "0"}, //AddingSelectPF
                    {265L, null},
                    {266L, "0"}, //CactusPrintEnabled
                    {267L, "0"}, //Issue41517
                    {268L, "0"}, //Issue41875
                    {236L, null},
                    {237L, null},
                    {238L, null},
                    {239L, null},
                    {240L, null},
                    {241L, null},
                    {269L, "0"}, //ExportSmevUseResolutionReport
                    {289L, "1000"}, //ServiceSolverForceCountStep
                    {290L, "10"}, //ServiceSlideshowTimeout
                    {291L, "1"}, //ServiceViaVideoCruisingTime
                    {292L, "1"}, //ServiceViaSerialCruisingTime
                    {293L, "2"}, //ServiceLineProlongendCruisingTime
                    {299L, "60"}, //ServiceCommitTimeout
                    {300L, "1"}, //ServiceSamovolSearch
                    {301L, "12"}, //ServiceDistTOTransAnswerHour
                    {302L, "1"}, //ServiceDeviationPFGab
                    {309L, "1"}, //Service_ExportPfRequestFull
                    {308L, "1"}, //Service_ExportPfRequest
                    {304L, "1"}, //Service_ExportGranTrailer
                    {305L, "1"}, //Service_ExportResAnalisysAndClaim
                    {306L, "1"}, //Service_ExportResAnalisysAndPrResol
                    {307L, "1"}, //Service_ExportType785
                    {270L, null},
                    {271L, null},
                    {272L, null},
                    {278L, "0"}, //UseRosstandartExlpanation
                    {279L, null},
                    {280L, null},
                    {281L, null},
                    {282L, "0"},
                    {283L, "0"}, //PermissionWithProtocolResolution(ByVideo)
                    {284L, "0"}, //ResolveFASDocumentWithoutMassiveMaterials
                    {285L, "0"}, //IsAccountingGKPinPRS
                    {286L, "0"}, //VesStatRequiredPravoOsmotra
                    {310L, "0"}, //IsNotUseElementsLoadingTN
                    {311L, "30"}, //Les2179DeviationDays
                    {312L, null},
                    {313L, "0"}, //RegisterOSAGO
                    {314L, "0"}, //CheckAccessToUppFilialByDepartment
                    {315L, "0"}, //RestrictAccessToDavisFilial
                    {316L, "0"}, //PermissionIsLocalForCarrier
                    {317L, "0"},
                    {318L, null}, //ReviewIgnoreSevzDataCompare
                    {319L, "0"}, //IsNotLoadArmPointData
                    {322L, "0"}, //ConnectNursToIS
                    {323L, "0"}, //ArmIsPrintNursBarcode
                    {324L, "0"}, //ArmIsPrintNursProtocol
                    {325L, "0"}, //ArmAutoConfirmNursHandle
                    {326L, "0"}, //ArmRegisterNurs
                    {328L, "0"}, //EAdministrativeCalculation
                    {329L, "0"}, //AllIzboraterOrderWithAttachment
                    {321L, "0"}, //DonotCheckTpPfEquality
                    {327L, "0"}, //IpsChangeCancelState
                    {331L, "0"}, //ArmNursCanBeCreatedEverywhere
                    {332L, "0"}, //ArmIsOnlyOneTimeNurs
                    {337L, "1"}, //UseDecisionForReviews
                    {339L, "0"}, //IsInstrumentLimitationVariability
                    {320L, "1"}, //RUO_IsRestoreRawData
                    {356L, "1"}, //SevSecondary
                    {355L, "1"}, //SaveNotPassedMeasureProtocol
                    {354L, "1"}, //SaveOperationLog
                    {392L, "1"}, //ReportFillingAutocompletion
                    {391L, "1"}, //BlankAutocompletion
                    {357L, "1"}, //Sev2ConvDepending
                    {358L, "1"}, //Sev2ConvDependentAxles
                    {365L, "1"},
                    {366L, null}, //Sev2DependentDataHandler
                    {367L, null}, //Sev2ConvGabaritComparison
                    {371L, "7"}, //DepInspectorWithoutReactionMinAndMax
                    {364L, null},
                    {372L, "0"}, //ProtObjInsuranceForFob
                    {377L, "50"}, //OverloadingExcessPercentCompare
                    {378L, "0"}, //OverloadingWizardModeCalculation
                    {393L, null},
                    {395L, "3072"}, //SizeFieldsMisuse
                    {396L, "15"}, //ExpirationPeriodSevAsu
                    {397L, "1"}, //UseDataSevAsuForCreateOperation
                };
        }

        /// <summary>
        /// Explicit interface implementation: it is reachable only through an IGetOption reference.
        /// The base. call binds to PlatformRegionOptionDAO's method directly rather than to any
        /// override further down the class chain.
        /// </summary>
        bool IGetOption.GetOptionBoolean(long optionType_Id)
        {
            // The result is whatever the base lookup gives for this id; no default or conversion
            // is added here.
            return base.GetOptionBoolean(optionType_Id);
        }

        /// <summary>
        /// String counterpart of the boolean member above, with the same explicit-implementation
        /// rules: it is visible only through IGetOption and calls the base method non-virtually.
        /// </summary>
        string IGetOption.GetOptionString(long optionType_Id)
        {
            // Returns the base result unchanged, so a null or empty value passes straight through
            // to the caller.
            return base.GetOptionString(optionType_Id);
        }
    }
}
