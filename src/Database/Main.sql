-- Схема основной базы данных ИС DaldeNia (SQL Server, схема dbo): таблицы модели MainModel и справочные строки.
-- Пакеты разделены строками GO.

CREATE TABLE [dbo].[InspectorateSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [Code] int NOT NULL,
    [CodeWithName] nvarchar(max) NULL,
    CONSTRAINT [PK_InspectorateSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[InspectorSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [FullName] nvarchar(max) NULL,
    [Inspectorate_Id] bigint NOT NULL,
    CONSTRAINT [PK_InspectorSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_InspectorSet_Inspectorate_Id] FOREIGN KEY ([Inspectorate_Id]) REFERENCES [dbo].[InspectorateSet] ([Id])
);
GO

CREATE TABLE [dbo].[OptionTypeSet] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_OptionTypeSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[OptionSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [OptionType_Id] bigint NOT NULL,
    [ValueData] nvarchar(max) NULL,
    [Inspectorate_Id] bigint NULL,
    CONSTRAINT [PK_OptionSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OptionSet_OptionType_Id] FOREIGN KEY ([OptionType_Id]) REFERENCES [dbo].[OptionTypeSet] ([Id]),
    CONSTRAINT [FK_OptionSet_Inspectorate_Id] FOREIGN KEY ([Inspectorate_Id]) REFERENCES [dbo].[InspectorateSet] ([Id])
);
GO

CREATE TABLE [dbo].[RegionOptionSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [RegionOptionType_Id] bigint NOT NULL,
    [ValueData] nvarchar(max) NULL,
    CONSTRAINT [PK_RegionOptionSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[UserOptionTypeSet] (
    [Id] bigint NOT NULL,
    [OptionTypeName] nvarchar(max) NULL,
    [DataType] nvarchar(max) NULL,
    CONSTRAINT [PK_UserOptionTypeSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[UserOptionSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [Inspector_Id] bigint NOT NULL,
    [UserOptionType_Id] bigint NOT NULL,
    [ValueData] nvarchar(max) NULL,
    CONSTRAINT [PK_UserOptionSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_UserOptionSet_UserOptionType_Id] FOREIGN KEY ([UserOptionType_Id]) REFERENCES [dbo].[UserOptionTypeSet] ([Id])
);
GO

CREATE TABLE [dbo].[AutoCompleteTypeSet] (
    [Id] bigint NOT NULL,
    [Code] nvarchar(max) NULL,
    [Title] nvarchar(max) NULL,
    CONSTRAINT [PK_AutoCompleteTypeSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[AutoCompleteSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [ValueData] nvarchar(max) NULL,
    [AutoCompleteType_Id] bigint NOT NULL,
    [Inspector_Id] bigint NULL,
    CONSTRAINT [PK_AutoCompleteSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_AutoCompleteSet_AutoCompleteType_Id] FOREIGN KEY ([AutoCompleteType_Id]) REFERENCES [dbo].[AutoCompleteTypeSet] ([Id]),
    CONSTRAINT [FK_AutoCompleteSet_Inspector_Id] FOREIGN KEY ([Inspector_Id]) REFERENCES [dbo].[InspectorSet] ([Id])
);
GO
-- Типы настроек инспекции (OptionDAO, PlatformOptionTypeConst; 41 - Negotiate на https, 44 - идёт синхронизация)
INSERT INTO [dbo].[OptionTypeSet] ([Id]) VALUES (3), (4), (5), (7), (8), (16), (21), (30), (32), (41), (44), (59), (60), (72), (113), (114), (115), (116), (117), (171), (184), (190), (218);
GO

-- Типы пользовательских настроек (имена и типы данных настроек UserOptionDAO; Imnss = 74)
INSERT INTO [dbo].[UserOptionTypeSet] ([Id], [OptionTypeName], [DataType]) VALUES
    (1, N'LastDateCheckCertDate', N'datetime'),
    (2, N'LastDateCheckNotPaidAdmViolation', N'datetime'),
    (3, N'IsNavBarExpanded', N'bool'),
    (4, N'CreateResponseFile', N'bool'),
    (5, N'ImnsFileNumber', N'int'),
    (6, N'ImnsGIBDDFileNumber', N'int'),
    (7, N'RequestedPost', N'string'),
    (8, N'RequestedName', N'string'),
    (9, N'PermittedPost', N'string'),
    (10, N'PermittedName', N'string'),
    (11, N'ReleasedPost', N'string'),
    (12, N'ReleasedName', N'string'),
    (13, N'ReceivedPost', N'string'),
    (14, N'ReceivedName', N'string'),
    (15, N'ResponsiblePerformerPost', N'string'),
    (16, N'ResponsiblePerformerName', N'string'),
    (17, N'IsShortReasonIssueInPrintSVR', N'bool'),
    (18, N'IsCopyQualificationToCertificate', N'bool'),
    (19, N'MessageOverdueTO', N'bool'),
    (20, N'HideOldActTOTemplates', N'bool'),
    (21, N'PrintQR', N'bool'),
    (22, N'PrintSmallKvit', N'bool'),
    (23, N'SendGisGmp', N'bool'),
    (24, N'NotDisableUTMByFSSP', N'bool'),
    (25, N'IsAllOperation', N'bool'),
    (26, N'EducationDocumentType', N'string'),
    (27, N'EducationDocumentQualification', N'string'),
    (28, N'EducationDocumentIssued', N'string'),
    (29, N'EducationDocumentCategories', N'string'),
    (30, N'EducationDocumentIssueDate', NULL),
    (31, N'DeleteSpaceGRZ', N'bool'),
    (32, N'WithoutCheckupColor', N'string'),
    (33, N'LeasingColor', N'string'),
    (34, N'ConstraintColor', N'string'),
    (35, N'MortgageCarColor', N'string'),
    (36, N'StealingColor', N'string'),
    (37, N'DeprivationColor', N'string'),
    (38, N'IsGetByGRZColor', N'string'),
    (39, N'SMEVQueryResult20MinutesColor', N'string'),
    (40, N'SMEVQueryResult120MinutesColor', N'string'),
    (41, N'SMEVQueryResultMore120MinutesColor', N'string'),
    (42, N'OpenRegistrationFormAfterRegistration', N'bool'),
    (43, N'OpenOperationFormAfterAddedPerson', N'bool'),
    (44, N'SpecialNotesToCategories', N'bool'),
    (45, N'FullAddressInCertificate', N'bool'),
    (46, N'RemoveCommas', N'bool'),
    (47, N'IsPrintInspectorCheckupDo', N'bool'),
    (48, N'NextCheckupNumber', N'int'),
    (49, N'IsHideTimeResolution', N'bool'),
    (50, N'RemoveEmptyPositionInQRCODEAddress', N'bool'),
    (51, N'MaxLengthPurposeQRCode', N'int'),
    (52, N'ShowPersonDataForm', N'bool'),
    (53, N'ShowPhotoInPersonDataForm', N'bool'),
    (54, N'LastGrz', N'string'),
    (55, N'LastSvr', N'string'),
    (56, N'LastPsm', N'string'),
    (57, N'LastCheckup', N'string'),
    (58, N'LastCertificate', N'string'),
    (59, N'SvrLimit', N'string'),
    (60, N'PsmLimit', N'string'),
    (61, N'GrzLimit', N'string'),
    (62, N'CheckupLimit', N'string'),
    (63, N'AggregateLimit', N'string'),
    (64, N'MortgageGroupLimit', N'string'),
    (65, N'MortgageOneCarLimit', N'string'),
    (66, N'TransitLimit', N'string'),
    (67, N'CertificateLimit', N'string'),
    (68, N'TimeResolutionLimit', N'string'),
    (69, N'TempCertificateIssueOperationLimit', N'string'),
    (70, N'ResolutionLimit', N'string'),
    (71, N'ProtocolPhysicalLimit', N'string'),
    (72, N'ProtocolJuridicalLimit', N'string'),
    (73, N'EnableSelectLogs', N'bool'),
    (75, N'AddSpecialMarkInTempRegistration', N'bool'),
    (76, N'ArchiveImns', N'bool'),
    (77, N'AddressZipCode', N'string'),
    (78, N'AddressRegion', N'string'),
    (79, N'AddressRegionDistrict', N'string'),
    (80, N'AddressCity', N'string'),
    (81, N'AddressVillage', N'string'),
    (82, N'IsQRCodeFullSum', N'bool'),
    (83, N'IsQRCodeShortAddress', N'bool'),
    (84, N'IsIssueLamBag', N'bool'),
    (85, N'UsePhotocopy', N'bool'),
    (86, N'CheckFine', N'bool'),
    (87, N'AllowOtherPersonOperation', N'bool'),
    (88, N'PersonFormInspectorate', N'int'),
    (89, N'ImnsMoverType', N'bool'),
    (90, N'ImnsFileName', N'string'),
    (91, N'ImnsFileName_2016', N'string'),
    (92, N'SvrNotes', N'string'),
    (93, N'SvrNotesLeasingGiver', N'string'),
    (94, N'FSSPFileName', N'string'),
    (95, N'EPGUMessageDateFrom', NULL),
    (96, N'ConsolidationReportKr', N'int'),
    (97, N'ConsolidationReportKload', N'int'),
    (98, N'ConsolidationReportKadmViolCountInsp', N'int'),
    (99, N'ConsolidationReportKadmViolCountMonth', N'int'),
    (100, N'ConsolidationReportKcer', N'int'),
    (101, N'NameToSpecialNotes', N'bool'),
    (102, N'LastVersionShowChanges', N'int'),
    (103, N'RegistrationDiargamm', N'bool'),
    (104, N'CheckupDiagramm', N'bool'),
    (105, N'OperationDiagramm', N'bool'),
    (106, N'MoneyDiagramm', N'bool'),
    (107, N'CheckupExecutionPlanDiagramm', N'bool'),
    (108, N'CarByGroupDiagramm', N'bool'),
    (109, N'AdministrativeViolationDiagramm', N'bool'),
    (110, N'QRCodeEncoding', N'string'),
    (111, N'PrintFIOInLastNameQRCode', N'bool'),
    (112, N'IsSelectTopInRegistrationTab', N'bool'),
    (113, N'TypePersonDataCollection', N'int'),
    (114, N'IsPrintFIODirectorInUTM', N'bool'),
    (115, N'IsPrintFIODirectorInSVR', N'bool'),
    (116, N'IsAllowPrintTD', N'bool'),
    (117, N'IsPrintChangeDateInPsm', N'bool'),
    (118, N'ShowOnlyFullMatchCarsFSSP', N'bool'),
    (119, N'UseUniqueFileNumberImns', N'bool'),
    (120, N'ClientThumbprint', N'string'),
    (121, N'LogErrorsImns', N'bool'),
    (122, N'ResolutionActivateDate', N'int'),
    (123, N'UniversalQueryFindOnlyNotArchiveCars', N'bool'),
    (124, N'UniversalQueryIsGenerateFileForAllPersons', N'bool'),
    (125, N'InformationExam', N'bool'),
    (126, N'FSSPFileNameVariant', N'string'),
    (127, N'IsSmallQRCode', N'bool'),
    (128, N'PathToExportImns', N'string'),
    (129, N'AddUtilizationTaxToSpecialMarks', N'bool'),
    (130, N'LastEPGUOverdueStatement', N'datetime'),
    (131, N'AddressGtnOrderService', N'string'),
    (132, N'IsLostUTMColor', N'string'),
    (133, N'IsStealingUTMColor', N'string'),
    (134, N'IsNotValidUTMColor', N'string'),
    (135, N'SMEVQueryResultMore20MinutesColor', N'string'),
    (136, N'JuridicalPersonIsLiquidatedColor', N'string'),
    (137, N'MandatoryFieldColor', N'string'),
    (138, N'IsShowMandatoryField', N'bool'),
    (139, N'CountRowRemoveMoving', N'int'),
    (140, N'PeriodSMEVGetResult', N'int'),
    (141, N'HoursSMEVGetResult', N'int'),
    (142, N'SMEVIsGetAdmViolation', N'bool'),
    (74, N'Imnss', N'string'),
    (143, N'InspectorateDirector', N'string'),
    (144, N'ComissionChiefPost', N'string'),
    (145, N'ComissionChiefName', N'string'),
    (146, N'ComissionFirstMemberPost', N'string'),
    (147, N'ComissionFirstMemberName', N'string'),
    (148, N'ComissionSecondMemberPost', N'string'),
    (149, N'ComissionSecondMemberName', N'string'),
    (150, N'ComissionEstablismentOrderDate', N'datetime'),
    (151, N'ComissionEstablismentOrderNumber', N'string'),
    (152, N'WriteOffResponsiblePerson', N'string'),
    (153, N'WriteOffStartDate', N'datetime'),
    (154, N'WriteOffEndDate', N'datetime'),
    (155, N'LastWorkingDay', N'datetime');
GO

-- Журнал синхронизации, переданные файлы, обмен файлами между инспекторами

CREATE TABLE [dbo].[SynchronizationLogTypeSet] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_SynchronizationLogTypeSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[SynchronizationLogSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [RecordDate] datetime NOT NULL,
    [RecordText] nvarchar(max) NULL,
    [SynchronizationLogType_Id] bigint NOT NULL,
    [Inspectorate_Id] bigint NULL,
    CONSTRAINT [PK_SynchronizationLogSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_SynchronizationLogSet_SynchronizationLogType_Id] FOREIGN KEY ([SynchronizationLogType_Id]) REFERENCES [dbo].[SynchronizationLogTypeSet] ([Id]),
    CONSTRAINT [FK_SynchronizationLogSet_Inspectorate_Id] FOREIGN KEY ([Inspectorate_Id]) REFERENCES [dbo].[InspectorateSet] ([Id])
);
GO

CREATE TABLE [dbo].[TransferedFileSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [Name] nvarchar(max) NULL,
    [TransferDate] datetime NOT NULL,
    [IsUploaded] bit NOT NULL,
    [IsNew] bit NOT NULL,
    [Inspectorate_Id] bigint NOT NULL,
    CONSTRAINT [PK_TransferedFileSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_TransferedFileSet_Inspectorate_Id] FOREIGN KEY ([Inspectorate_Id]) REFERENCES [dbo].[InspectorateSet] ([Id])
);
GO

CREATE TABLE [dbo].[FileExchangeMessageSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [Comment] nvarchar(max) NULL,
    [DateSend] datetime NOT NULL,
    [IsDeletedBySender] bit NOT NULL,
    [InspectorSender_Id] bigint NOT NULL,
    CONSTRAINT [PK_FileExchangeMessageSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_FileExchangeMessageSet_InspectorSender_Id] FOREIGN KEY ([InspectorSender_Id]) REFERENCES [dbo].[InspectorSet] ([Id])
);
GO

CREATE TABLE [dbo].[FileExchangeSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [FileExchangeMessage_Id] bigint NOT NULL,
    [FileName] nvarchar(max) NULL,
    [FilePath] nvarchar(max) NULL,
    CONSTRAINT [PK_FileExchangeSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_FileExchangeSet_FileExchangeMessage_Id] FOREIGN KEY ([FileExchangeMessage_Id]) REFERENCES [dbo].[FileExchangeMessageSet] ([Id])
);
GO

CREATE TABLE [dbo].[FileExchangeMessageInspectorRecipientSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [FileExchangeMessage_Id] bigint NOT NULL,
    [InspectorRecipient_Id] bigint NOT NULL,
    [IsDeletedByRecipient] bit NOT NULL,
    CONSTRAINT [PK_FileExchangeMessageInspectorRecipientSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_FileExchangeMessageInspectorRecipientSet_FileExchangeMessage_Id] FOREIGN KEY ([FileExchangeMessage_Id]) REFERENCES [dbo].[FileExchangeMessageSet] ([Id]),
    CONSTRAINT [FK_FileExchangeMessageInspectorRecipientSet_InspectorRecipient_Id] FOREIGN KEY ([InspectorRecipient_Id]) REFERENCES [dbo].[InspectorSet] ([Id])
);
GO

INSERT INTO [dbo].[SynchronizationLogTypeSet] ([Id]) VALUES (1), (2), (3), (4), (5), (6), (7), (8), (9), (10), (11), (12), (13), (14);
GO

-- Техника, владельцы и операции (поиск техники spSearchCar, vwCar, vwOperation; операции - таблица на тип под OperationSet)
CREATE TABLE [dbo].[MarkSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [Name] nvarchar(max) NULL,
    CONSTRAINT [PK_MarkSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[PersonSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [Number] bigint NULL,
    [Name] nvarchar(max) NULL,
    [Inn] nvarchar(12) NULL,
    [Ogrn] nvarchar(15) NULL,
    [Kpp] nvarchar(9) NULL,
    [OkatoCode] nvarchar(11) NULL,
    [District] nvarchar(max) NULL,
    [ActivityType_Id] bigint NULL,
    [PersonGroup_Id] bigint NULL,
    CONSTRAINT [PK_PersonSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[CarSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [Mark_Id] bigint NULL,
    [VIN] nvarchar(max) NULL,
    [WorkNumber] nvarchar(max) NULL,
    [EngineNumber] nvarchar(max) NULL,
    [EngineModel] nvarchar(max) NULL,
    [TransmissionNumber] nvarchar(max) NULL,
    [MainAxleNumber] nvarchar(max) NULL,
    [Color] nvarchar(max) NULL,
    [EnginePower] int NULL,
    [IssueYear] int NULL,
    CONSTRAINT [PK_CarSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_CarSet_Mark_Id] FOREIGN KEY ([Mark_Id]) REFERENCES [dbo].[MarkSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [OperationDate] datetime NULL,
    [OperationType_Id] bigint NULL,
    [Person_Id] bigint NULL,
    [Inspector_Id] bigint NULL,
    [Note] nvarchar(max) NULL,
    CONSTRAINT [PK_OperationSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_Person_Id] FOREIGN KEY ([Person_Id]) REFERENCES [dbo].[PersonSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet_CarOperation] (
    [Id] bigint NOT NULL,
    [Car_Id] bigint NOT NULL,
    [GrzSerieNumber] nvarchar(max) NULL,
    [IssuedSvr] nvarchar(max) NULL,
    [DiscardSvr] nvarchar(max) NULL,
    [SvrDate] datetime NULL,
    [Psm] nvarchar(max) NULL,
    [RegistrationDate] datetime NULL,
    [DeregistrationDate] datetime NULL,
    [IsArchive] bit NOT NULL DEFAULT 0,
    CONSTRAINT [PK_OperationSet_CarOperation] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_CarOperation_inherits_Operation] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id]),
    CONSTRAINT [FK_OperationSet_CarOperation_Car_Id] FOREIGN KEY ([Car_Id]) REFERENCES [dbo].[CarSet] ([Id])
);
GO

-- USMT: сообщения обмена, уведомления, записи УСМТ (ТО в другом регионе, снятие с учёта, удаление), операции ТО, vwCar
CREATE TABLE [dbo].[USMTInformationMessageSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [CreatedOn] datetime NOT NULL,
    [Inspectorate_Id] bigint NULL,
    [Inspector_Id] bigint NULL,
    [Content] nvarchar(max) NULL,
    [MessageId] uniqueidentifier NULL,
    [ParentId] uniqueidentifier NULL,
    [ResultEventType] nvarchar(max) NULL,
    [ResultXml] nvarchar(max) NULL,
    [ResultText] nvarchar(max) NULL,
    [ResultShortText] nvarchar(max) NULL,
    [ResultMessageType] int NULL,
    [USMTObject_Id] bigint NULL,
    [ProcessedOn] datetime NULL,
    [EventType_Id] bigint NULL,
    [IsSent] bit NOT NULL,
    [PguId] nvarchar(max) NULL,
    [USMTDeletedRecords_Id] bigint NULL,
    CONSTRAINT [PK_USMTInformationMessageSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[NotificationSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [Inspectorate_Id] bigint NOT NULL,
    [Inspector_Id] bigint NULL,
    [Text] nvarchar(max) NULL,
    [NotificationType_Id] bigint NOT NULL,
    [NotificationTypeForGrouping_Id] bigint NOT NULL,
    [Date] datetime NOT NULL,
    [IsImportant] bit NOT NULL,
    [Priority] int NOT NULL,
    [IsRead] bit NOT NULL,
    CONSTRAINT [PK_NotificationSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_NotificationSet_Inspectorate_Id] FOREIGN KEY ([Inspectorate_Id]) REFERENCES [dbo].[InspectorateSet] ([Id]),
    CONSTRAINT [FK_NotificationSet_Inspector_Id] FOREIGN KEY ([Inspector_Id]) REFERENCES [dbo].[InspectorSet] ([Id])
);
GO

CREATE TABLE [dbo].[USMTCheckupOperationCarSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [IsPassedTechnicalInspection] bit NULL,
    [InspectionDate] datetime NULL,
    [InspectionAgency] nvarchar(max) NULL,
    [InspectionRegionCode] nvarchar(max) NULL,
    [InspectionCertificateSeries] nvarchar(max) NULL,
    [InspectionCertificateNumber] nvarchar(max) NULL,
    [InspectionCertificateValidity] datetime NULL,
    [InspectionActNumber] nvarchar(max) NULL,
    [InspectionActDate] datetime NULL,
    [NumDocRegional] nvarchar(max) NULL,
    [NumDocAdditional] nvarchar(max) NULL,
    [NumDocFederal] nvarchar(max) NULL,
    [VIN] nvarchar(max) NULL,
    [EngineNumber] nvarchar(max) NULL,
    [CertificateSeries] nvarchar(max) NULL,
    [CertificateNumber] nvarchar(max) NULL,
    [CertificateDate] datetime NULL,
    [CertificateAgency] nvarchar(max) NULL,
    [Inspectorate_Id] bigint NULL,
    [HasOperation] bit NOT NULL,
    [Note] nvarchar(max) NULL,
    CONSTRAINT [PK_USMTCheckupOperationCarSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_USMTCheckupOperationCarSet_Inspectorate_Id] FOREIGN KEY ([Inspectorate_Id]) REFERENCES [dbo].[InspectorateSet] ([Id])
);
GO

CREATE TABLE [dbo].[USMTCarDeregistrationOperationSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [NumDocRegional] nvarchar(max) NULL,
    [NumDocAdditional] nvarchar(max) NULL,
    [NumDocFederal] nvarchar(max) NULL,
    [VIN] nvarchar(max) NULL,
    [EngineNumber] nvarchar(max) NULL,
    [CertificateSeries] nvarchar(max) NULL,
    [CertificateNumber] nvarchar(max) NULL,
    [CertificateDate] datetime NULL,
    [CertificateAgency] nvarchar(max) NULL,
    [RegistrationRegionCode] nvarchar(max) NULL,
    [RegistrationDate] datetime NULL,
    [RegistrationAction] nvarchar(max) NULL,
    [CertificateSeriesNew] nvarchar(max) NULL,
    [CertificateNumberNew] nvarchar(max) NULL,
    [CertificateDateNew] datetime NULL,
    [CertificateAgencyNew] nvarchar(max) NULL,
    [Car_Id] bigint NULL,
    [Note] nvarchar(max) NULL,
    CONSTRAINT [PK_USMTCarDeregistrationOperationSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[USMTDeletedRecordsSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [NumDocRegional] nvarchar(max) NULL,
    [NumDocAdditional] nvarchar(max) NULL,
    [RegionCode] int NOT NULL,
    [CreateDate] datetime NOT NULL,
    [DeletionCause] nvarchar(max) NULL,
    [TableName] nvarchar(max) NULL,
    [Status] int NOT NULL,
    CONSTRAINT [PK_USMTDeletedRecordsSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[OperationTypeSet] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_OperationTypeSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[CheckupResultSet] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_CheckupResultSet] PRIMARY KEY ([Id])
);
GO

-- Справочники операций ТО (PlatformOperationTypeConsts.CheckupOperation = 2; CheckupResultConsts: 1 - пройден, 2 - прочие неисправности)
INSERT INTO [dbo].[OperationTypeSet] ([Id]) VALUES (2);
INSERT INTO [dbo].[CheckupResultSet] ([Id]) VALUES (1), (2);
GO

-- Инспекция с кодом 0 (центральная база): получатель новых сообщений УСМТ, владелец файлов, принятых при синхронизации
IF NOT EXISTS (SELECT * FROM [dbo].[InspectorateSet] WHERE [Code] = 0)
    INSERT INTO [dbo].[InspectorateSet] ([Code], [CodeWithName]) VALUES (0, N'0 - Центральная база');
GO

CREATE TABLE [dbo].[OperationSet_CheckupRegisteredCarOperation] (
    [Id] bigint NOT NULL,
    [OperationType_Id] bigint NOT NULL,
    [OperationDate] datetime NULL,
    [Person_Id] bigint NOT NULL,
    [Inspector_Id] bigint NULL,
    [CarOperation_Id] bigint NOT NULL,
    [CheckupResult_Id] bigint NOT NULL,
    [NextCheckupDate] datetime NULL,
    [InspectionCertificateSeries] nvarchar(max) NULL,
    [InspectionCertificateNumber] nvarchar(max) NULL,
    [InspectionAgency] nvarchar(max) NULL,
    [NumberOfAct] nvarchar(max) NULL,
    [Note] nvarchar(max) NULL,
    [IsCheckupInOtherRegion] bit NOT NULL,
    [IsNotPayment] bit NOT NULL,
    [CheckupTax] bit NOT NULL,
    [IsIssueAct] bit NOT NULL,
    [IsNotGetAllTax] bit NOT NULL,
    [IsNotGetGosTax] bit NOT NULL,
    [IsNotGetGosTaxAct] bit NOT NULL,
    [IsNotGetTax] bit NOT NULL,
    [IsTaxOnCategory] bit NOT NULL,
    [USMTCheckupOperationCar_Id] bigint NULL,
    CONSTRAINT [PK_OperationSet_CheckupRegisteredCarOperation] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_CheckupRegisteredCarOperation_OperationType_Id] FOREIGN KEY ([OperationType_Id]) REFERENCES [dbo].[OperationTypeSet] ([Id]),
    CONSTRAINT [FK_OperationSet_CheckupRegisteredCarOperation_Inspector_Id] FOREIGN KEY ([Inspector_Id]) REFERENCES [dbo].[InspectorSet] ([Id]),
    CONSTRAINT [FK_OperationSet_CheckupRegisteredCarOperation_CheckupResult_Id] FOREIGN KEY ([CheckupResult_Id]) REFERENCES [dbo].[CheckupResultSet] ([Id]),
    CONSTRAINT [FK_OperationSet_CheckupRegisteredCarOperation_USMTCheckupOperationCar_Id] FOREIGN KEY ([USMTCheckupOperationCar_Id]) REFERENCES [dbo].[USMTCheckupOperationCarSet] ([Id]),
    CONSTRAINT [FK_OperationSet_CheckupRegisteredCarOperation_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id])
);
GO

-- Техника для обмена УСМТ (CarViewForUSMTDAO): операции регистрации с техникой, владельцем, инспекцией и СВР
CREATE VIEW [dbo].[vwCar] AS
SELECT co.[Id], co.[Car_Id], o.[Person_Id], i.[Code] AS [InspectorateCode], c.[VIN], c.[WorkNumber], p.[Name] AS [PersonName], co.[GrzSerieNumber],
    co.[IssuedSvr], co.[DiscardSvr], co.[IsArchive], co.[RegistrationDate], co.[DeregistrationDate]
FROM [dbo].[OperationSet_CarOperation] co
    JOIN [dbo].[OperationSet] o ON o.[Id] = co.[Id]
    JOIN [dbo].[CarSet] c ON c.[Id] = co.[Car_Id]
    JOIN [dbo].[PersonSet] p ON p.[Id] = o.[Person_Id]
    JOIN [dbo].[InspectorSet] ins ON ins.[Id] = o.[Inspector_Id]
    JOIN [dbo].[InspectorateSet] i ON i.[Id] = ins.[Inspectorate_Id];
GO

-- Фотокопии ЕПГУ (файлы объектов; содержимое хранится в файловом хранилище СМЭВ сервиса)
CREATE TABLE [dbo].[EPGUPhotocopySet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [Object_Id] bigint NOT NULL,
    [ObjectType] nvarchar(max) NULL,
    [Number] int NULL,
    [Image] varbinary(max) NULL,
    [Path] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [FileId] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [DownloadDate] datetime NULL,
    [Inspector_Id] bigint NULL,
    CONSTRAINT [PK_EPGUPhotocopySet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_EPGUPhotocopySet_Inspector_Id] FOREIGN KEY ([Inspector_Id]) REFERENCES [dbo].[InspectorSet] ([Id])
);
GO

-- Журналы API и интеграции, отчёты по расписанию, обновления, кэш реестров, файлы ИФНС

CREATE TABLE [dbo].[ApiLogSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [Login] nvarchar(max) NULL,
    [RequestDate] datetime NOT NULL,
    CONSTRAINT [PK_ApiLogSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[IntegrationLogSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [LogDate] datetime NOT NULL,
    [LogType] nvarchar(max) NULL,
    [ServiceType] nvarchar(max) NULL,
    [Message] nvarchar(max) NULL,
    CONSTRAINT [PK_IntegrationLogSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[ScheduledReportTypeSet] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_ScheduledReportTypeSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[ScheduledReportSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_ScheduledReportSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[UpdateFileSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [Version] int NULL,
    [File] varbinary(max) NULL,
    CONSTRAINT [PK_UpdateFileSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[RegisterRequestCacheSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [DateRequest] datetime NULL,
    [Number] int NOT NULL,
    [Type] nvarchar(max) NULL,
    [Data] nvarchar(max) NULL,
    [Inspector_Id] bigint NULL,
    [Filter] nvarchar(max) NULL,
    CONSTRAINT [PK_RegisterRequestCacheSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[SendFileImnsSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [FileName] nvarchar(max) NULL,
    [MessageId] nvarchar(max) NULL,
    CONSTRAINT [PK_SendFileImnsSet] PRIMARY KEY ([Id])
);
GO

CREATE VIEW [dbo].[vwSynchronizationLog] AS
SELECT Id, RecordDate, RecordText, SynchronizationLogType_Id, Inspectorate_Id FROM [dbo].[SynchronizationLogSet];
GO

CREATE PROCEDURE [dbo].[spCleanSynchronizationLogSet] @Date datetime, @InspectorateId bigint = NULL AS
DELETE FROM [dbo].[SynchronizationLogSet] WHERE RecordDate < @Date AND (@InspectorateId IS NULL OR Inspectorate_Id = @InspectorateId);
GO

CREATE VIEW [dbo].[vwScheduleReportView] AS
SELECT Id FROM [dbo].[ScheduledReportSet];
GO

CREATE VIEW [dbo].[vwInspectorActivity] AS
SELECT Inspectorate_Id FROM [dbo].[InspectorSet];
GO

CREATE TABLE [dbo].[UserOptionSet_Log] (
    [ObjectId] bigint NOT NULL,
    [ModTime] datetime NOT NULL,
    [ModInspector_Id] bigint NOT NULL,
    [Inspector_Id] bigint NOT NULL,
    [UserOptionType_Id] bigint NOT NULL,
    [ValueData] nvarchar(max) NULL
);
GO

-- Поиск техники (функция импорта spSearchCar модели MainModel, строки CarView): операции регистрации техники по условиям;
-- NULL - без условия. Списки - XML <list><i>1</i><i>2</i></list> (XmlHelper.BuildXmlString).
-- @OperationDate - операции, проведённые не позднее даты отчёта; @CheckupDate* - с ТО (OperationSet_CheckupRegisteredCarOperation) за период; @SearchOnDate - состояние на дату (зарегистрирована
-- не позднее её); @SelectType 1 - только состоящие на учёте, 2 - только снятые (архив), иначе - все; архивные записи -
-- при @LoadFullArchive = 1 или снятые с учёта после @SearchOnDate; @SelectTop - не более строк.
CREATE PROCEDURE [dbo].[spSearchCar]
    @Inspectorate_Id bigint = NULL,
    @OperationDate datetime = NULL,
    @MarkName nvarchar(max) = NULL,
    @MarkList nvarchar(max) = NULL,
    @PersonList nvarchar(max) = NULL,
    @ActivityTypeList nvarchar(max) = NULL,
    @PersonGroupList nvarchar(max) = NULL,
    @SelectType int = NULL,
    @RegistrationDateFrom datetime = NULL,
    @RegistrationDateTo datetime = NULL,
    @DeregistrationDateFrom datetime = NULL,
    @DeregistrationDateTo datetime = NULL,
    @SvrDateFrom datetime = NULL,
    @SvrDateTo datetime = NULL,
    @CheckupDateFrom datetime = NULL,
    @CheckupDateTo datetime = NULL,
    @Grz nvarchar(max) = NULL,
    @Svr nvarchar(max) = NULL,
    @Psm nvarchar(max) = NULL,
    @Color nvarchar(max) = NULL,
    @EngineModel nvarchar(max) = NULL,
    @VIN nvarchar(max) = NULL,
    @EngineNumber nvarchar(max) = NULL,
    @WorkNumber nvarchar(max) = NULL,
    @TransmissionNumber nvarchar(max) = NULL,
    @MainAxleNumber nvarchar(max) = NULL,
    @PersonName nvarchar(max) = NULL,
    @PersonNumber nvarchar(max) = NULL,
    @SelectTop int = NULL,
    @Inn nvarchar(max) = NULL,
    @Ogrn nvarchar(max) = NULL,
    @EnginePowerFrom int = NULL,
    @EnginePowerTo int = NULL,
    @IssueYearFrom int = NULL,
    @IssueYearTo int = NULL,
    @LoadFullArchive bit = NULL,
    @Kpp nvarchar(max) = NULL,
    @OkatoCode nvarchar(max) = NULL,
    @SearchOnDate datetime = NULL,
    @District nvarchar(max) = NULL
AS
SELECT TOP (ISNULL(@SelectTop, 1000000))
    co.[Id], co.[Car_Id], o.[Person_Id], i.[Code] AS [InspectorateCode], c.[VIN], c.[WorkNumber], p.[Name] AS [PersonName], co.[GrzSerieNumber]
FROM [dbo].[OperationSet_CarOperation] co
    JOIN [dbo].[OperationSet] o ON o.[Id] = co.[Id]
    JOIN [dbo].[CarSet] c ON c.[Id] = co.[Car_Id]
    JOIN [dbo].[PersonSet] p ON p.[Id] = o.[Person_Id]
    JOIN [dbo].[InspectorSet] ins ON ins.[Id] = o.[Inspector_Id]
    JOIN [dbo].[InspectorateSet] i ON i.[Id] = ins.[Inspectorate_Id]
    LEFT JOIN [dbo].[MarkSet] m ON m.[Id] = c.[Mark_Id]
WHERE (@Inspectorate_Id IS NULL OR ins.[Inspectorate_Id] = @Inspectorate_Id)
    AND (@OperationDate IS NULL OR o.[OperationDate] <= @OperationDate)
    AND (@MarkName IS NULL OR m.[Name] LIKE N'%' + @MarkName + N'%')
    AND (@MarkList IS NULL OR CHARINDEX(N'<i>' + CAST(c.[Mark_Id] AS nvarchar(20)) + N'</i>', @MarkList) > 0)
    AND (@PersonList IS NULL OR CHARINDEX(N'<i>' + CAST(o.[Person_Id] AS nvarchar(20)) + N'</i>', @PersonList) > 0)
    AND (@ActivityTypeList IS NULL OR CHARINDEX(N'<i>' + CAST(p.[ActivityType_Id] AS nvarchar(20)) + N'</i>', @ActivityTypeList) > 0)
    AND (@PersonGroupList IS NULL OR CHARINDEX(N'<i>' + CAST(p.[PersonGroup_Id] AS nvarchar(20)) + N'</i>', @PersonGroupList) > 0)
    AND (ISNULL(@SelectType, 0) NOT IN (1, 2) OR (@SelectType = 1 AND co.[IsArchive] = 0) OR (@SelectType = 2 AND co.[IsArchive] = 1))
    AND (@RegistrationDateFrom IS NULL OR co.[RegistrationDate] >= @RegistrationDateFrom)
    AND (@RegistrationDateTo IS NULL OR co.[RegistrationDate] <= @RegistrationDateTo)
    AND (@DeregistrationDateFrom IS NULL OR co.[DeregistrationDate] >= @DeregistrationDateFrom)
    AND (@DeregistrationDateTo IS NULL OR co.[DeregistrationDate] <= @DeregistrationDateTo)
    AND (@SvrDateFrom IS NULL OR co.[SvrDate] >= @SvrDateFrom)
    AND (@SvrDateTo IS NULL OR co.[SvrDate] <= @SvrDateTo)
    AND ((@CheckupDateFrom IS NULL AND @CheckupDateTo IS NULL) OR EXISTS (SELECT 1 FROM [dbo].[OperationSet_CheckupRegisteredCarOperation] ch
        WHERE ch.[CarOperation_Id] = co.[Id] AND (@CheckupDateFrom IS NULL OR ch.[OperationDate] >= @CheckupDateFrom) AND (@CheckupDateTo IS NULL OR ch.[OperationDate] <= @CheckupDateTo)))
    AND (@Grz IS NULL OR co.[GrzSerieNumber] LIKE N'%' + @Grz + N'%')
    AND (@Svr IS NULL OR co.[IssuedSvr] LIKE N'%' + @Svr + N'%')
    AND (@Psm IS NULL OR co.[Psm] LIKE N'%' + @Psm + N'%')
    AND (@Color IS NULL OR c.[Color] LIKE N'%' + @Color + N'%')
    AND (@EngineModel IS NULL OR c.[EngineModel] LIKE N'%' + @EngineModel + N'%')
    AND (@VIN IS NULL OR c.[VIN] LIKE N'%' + @VIN + N'%')
    AND (@EngineNumber IS NULL OR c.[EngineNumber] LIKE N'%' + @EngineNumber + N'%')
    AND (@WorkNumber IS NULL OR c.[WorkNumber] LIKE N'%' + @WorkNumber + N'%')
    AND (@TransmissionNumber IS NULL OR c.[TransmissionNumber] LIKE N'%' + @TransmissionNumber + N'%')
    AND (@MainAxleNumber IS NULL OR c.[MainAxleNumber] LIKE N'%' + @MainAxleNumber + N'%')
    AND (@PersonName IS NULL OR p.[Name] LIKE N'%' + @PersonName + N'%')
    AND (@PersonNumber IS NULL OR CAST(p.[Number] AS nvarchar(20)) = @PersonNumber)
    AND (@Inn IS NULL OR p.[Inn] = @Inn)
    AND (@Ogrn IS NULL OR p.[Ogrn] = @Ogrn)
    AND (@EnginePowerFrom IS NULL OR c.[EnginePower] >= @EnginePowerFrom)
    AND (@EnginePowerTo IS NULL OR c.[EnginePower] <= @EnginePowerTo)
    AND (@IssueYearFrom IS NULL OR c.[IssueYear] >= @IssueYearFrom)
    AND (@IssueYearTo IS NULL OR c.[IssueYear] <= @IssueYearTo)
    AND (@LoadFullArchive = 1 OR co.[IsArchive] = 0 OR co.[DeregistrationDate] > @SearchOnDate)
    AND (@Kpp IS NULL OR p.[Kpp] = @Kpp)
    AND (@OkatoCode IS NULL OR p.[OkatoCode] LIKE @OkatoCode + N'%')
    AND (@SearchOnDate IS NULL OR co.[RegistrationDate] <= @SearchOnDate)
    AND (@District IS NULL OR p.[District] LIKE N'%' + @District + N'%')
ORDER BY co.[Id];
GO

-- Реестры УСМТ (включения и исключения web-реестров; состояние отправки: 0 - в очереди, 2 - обработано, 3 - ошибка)
CREATE TABLE [dbo].[USMTCarRestrictionAboutRegistrationSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [CreateDate] datetime NOT NULL,
    [Inspectorate_Id] bigint NULL,
    [Car_Id] bigint NULL,
    [VIN] nvarchar(max) NULL,
    [WorkNumber] nvarchar(max) NULL,
    [RestrictionReason] nvarchar(max) NULL,
    [Status] int NOT NULL DEFAULT 0,
    [ResultText] nvarchar(max) NULL,
    CONSTRAINT [PK_USMTCarRestrictionAboutRegistrationSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_USMTCarRestrictionAboutRegistrationSet_Inspectorate_Id] FOREIGN KEY ([Inspectorate_Id]) REFERENCES [dbo].[InspectorateSet] ([Id]),
    CONSTRAINT [FK_USMTCarRestrictionAboutRegistrationSet_Car_Id] FOREIGN KEY ([Car_Id]) REFERENCES [dbo].[CarSet] ([Id])
);
GO

CREATE TABLE [dbo].[USMTWrittenOrStealingSpecialDocumentSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [CreateDate] datetime NOT NULL,
    [Inspectorate_Id] bigint NULL,
    [DocumentSeries] nvarchar(max) NULL,
    [DocumentNumber] nvarchar(max) NULL,
    [IsStealing] bit NOT NULL DEFAULT 0,
    [Status] int NOT NULL DEFAULT 0,
    [ResultText] nvarchar(max) NULL,
    CONSTRAINT [PK_USMTWrittenOrStealingSpecialDocumentSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_USMTWrittenOrStealingSpecialDocumentSet_Inspectorate_Id] FOREIGN KEY ([Inspectorate_Id]) REFERENCES [dbo].[InspectorateSet] ([Id])
);
GO

CREATE TABLE [dbo].[USMTUnavailableDocumentsSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [CreateDate] datetime NOT NULL,
    [Inspectorate_Id] bigint NULL,
    [DocumentSeries] nvarchar(max) NULL,
    [DocumentNumber] nvarchar(max) NULL,
    [Reason] nvarchar(max) NULL,
    [Status] int NOT NULL DEFAULT 0,
    [ResultText] nvarchar(max) NULL,
    CONSTRAINT [PK_USMTUnavailableDocumentsSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_USMTUnavailableDocumentsSet_Inspectorate_Id] FOREIGN KEY ([Inspectorate_Id]) REFERENCES [dbo].[InspectorateSet] ([Id])
);
GO

-- Исключение записи реестра: Type 1 - ограничения регистрации, 2 - списанные или похищенные бланки, 3 - недействительные документы
CREATE TABLE [dbo].[USMTExcludeDateFromTheRegistrySet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [CreateDate] datetime NOT NULL,
    [Inspectorate_Id] bigint NULL,
    [Type] int NOT NULL,
    [RegistryRecord_Id] bigint NOT NULL,
    [ExcludeDate] datetime NULL,
    [Status] int NOT NULL DEFAULT 0,
    [ResultText] nvarchar(max) NULL,
    CONSTRAINT [PK_USMTExcludeDateFromTheRegistrySet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_USMTExcludeDateFromTheRegistrySet_Inspectorate_Id] FOREIGN KEY ([Inspectorate_Id]) REFERENCES [dbo].[InspectorateSet] ([Id])
);
GO

CREATE VIEW [dbo].[vwUSMTCarRestrictionAboutRegistration] AS
SELECT r.[Id], r.[CreateDate], r.[Inspectorate_Id], i.[CodeWithName] AS [InspectorateName], r.[Car_Id], r.[VIN], r.[WorkNumber], r.[RestrictionReason], r.[Status], r.[ResultText]
FROM [dbo].[USMTCarRestrictionAboutRegistrationSet] r
    LEFT JOIN [dbo].[InspectorateSet] i ON i.[Id] = r.[Inspectorate_Id];
GO

CREATE VIEW [dbo].[vwUSMTWrittenOrStealingSpecialDocument] AS
SELECT r.[Id], r.[CreateDate], r.[Inspectorate_Id], i.[CodeWithName] AS [InspectorateName], r.[DocumentSeries], r.[DocumentNumber], r.[IsStealing], r.[Status], r.[ResultText]
FROM [dbo].[USMTWrittenOrStealingSpecialDocumentSet] r
    LEFT JOIN [dbo].[InspectorateSet] i ON i.[Id] = r.[Inspectorate_Id];
GO

CREATE VIEW [dbo].[vwUSMTUnavailableDocuments] AS
SELECT r.[Id], r.[CreateDate], r.[Inspectorate_Id], i.[CodeWithName] AS [InspectorateName], r.[DocumentSeries], r.[DocumentNumber], r.[Reason], r.[Status], r.[ResultText]
FROM [dbo].[USMTUnavailableDocumentsSet] r
    LEFT JOIN [dbo].[InspectorateSet] i ON i.[Id] = r.[Inspectorate_Id];
GO

CREATE VIEW [dbo].[vwUSMTExcludeDateFromTheRegistry] AS
SELECT e.[Id], e.[CreateDate], e.[Inspectorate_Id], i.[CodeWithName] AS [InspectorateName], e.[Type], e.[RegistryRecord_Id], e.[ExcludeDate], e.[Status], e.[ResultText]
FROM [dbo].[USMTExcludeDateFromTheRegistrySet] e
    LEFT JOIN [dbo].[InspectorateSet] i ON i.[Id] = e.[Inspectorate_Id];
GO

-- Операции владельца (USMTErrorViewWebDAO); ТО зарегистрированной техники хранит общие поля операции в своей таблице
CREATE VIEW [dbo].[vwOperation] AS
SELECT o.[Id], COALESCE(o.[OperationDate], ch.[OperationDate]) AS [OperationDate], COALESCE(o.[OperationType_Id], ch.[OperationType_Id]) AS [OperationType_Id],
    p.[Id] AS [Person_Id], p.[Number] AS [PersonNumber], p.[Name] AS [PersonName], COALESCE(o.[Inspector_Id], ch.[Inspector_Id]) AS [Inspector_Id], COALESCE(o.[Note], ch.[Note]) AS [Note]
FROM [dbo].[OperationSet] o
    LEFT JOIN [dbo].[OperationSet_CheckupRegisteredCarOperation] ch ON ch.[Id] = o.[Id]
    JOIN [dbo].[PersonSet] p ON p.[Id] = COALESCE(o.[Person_Id], ch.[Person_Id]);
GO

-- Синхронизация (SyncClient): версии строк синхронизируемых таблиц, журнал удалений, функции выборки, процедуры после приёма
ALTER TABLE [dbo].[RegionOptionSet] ADD [ReplicateTimestamp] binary(8) NULL;
GO

CREATE TABLE [dbo].[LogDeleteSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [TableName] nvarchar(256) NOT NULL,
    [RecordDeletedId] bigint NOT NULL,
    [UpdateTimestamp] rowversion NOT NULL,
    [ReplicateTimestamp] binary(8) NULL,
    [LocalTimestamp] binary(8) NULL,
    CONSTRAINT [PK_LogDeleteSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[DisableTriggersSet] (
    [disable] bit NOT NULL
);
GO

CREATE TABLE [dbo].[DbVersionSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [Version] int NULL,
    [RegionCode] int NULL,
    [InspectorateCode] int NULL,
    CONSTRAINT [PK_DbVersionSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[InspectorateSyncSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [Inspectorate_Id] bigint NOT NULL,
    [DateSync] datetime NULL,
    CONSTRAINT [PK_InspectorateSyncSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_InspectorateSyncSet_Inspectorate_Id] FOREIGN KEY ([Inspectorate_Id]) REFERENCES [dbo].[InspectorateSet] ([Id])
);
GO

INSERT INTO [dbo].[DbVersionSet] ([Version], [RegionCode], [InspectorateCode]) VALUES (2021, 77, 1);
GO

-- Строки таблицы для обмена: @mode 0 - приём (ReplicateTimestamp).
-- Настройки региона очищаются перед приёмом и принимаются целиком: при приёме их ReplicateTimestamp не учитывается.
CREATE FUNCTION [dbo].[fnReplicationRegionOptionSetData](@mode int, @inspectorateId bigint)
RETURNS TABLE AS RETURN (SELECT CAST(NULL AS binary(8)) AS [ReplicateTimestamp] FROM [dbo].[RegionOptionSet]);
GO

CREATE FUNCTION [dbo].[fnReplicationLogDeleteSetData](@mode int, @inspectorateId bigint)
RETURNS TABLE AS RETURN (SELECT [Id], [TableName], [RecordDeletedId], [LocalTimestamp] AS [UpdateTimestamp], [ReplicateTimestamp] FROM [dbo].[LogDeleteSet]
    WHERE @mode = 0 OR [LocalTimestamp] IS NOT NULL);
GO

-- 0 - в базе есть операции, привязанные к неактивным операциям: осмотры снятых с учёта (архивных) регистраций техники инспекции
CREATE FUNCTION [dbo].[fnCheckActive](@inspectorateId bigint)
RETURNS bit AS
BEGIN
    RETURN (SELECT CASE WHEN EXISTS (SELECT * FROM [dbo].[OperationSet_CheckupRegisteredCarOperation] ch
        JOIN [dbo].[OperationSet_CarOperation] co ON co.[Id] = ch.[CarOperation_Id] JOIN [dbo].[OperationSet] o ON o.[Id] = co.[Id]
        JOIN [dbo].[InspectorSet] ins ON ins.[Id] = o.[Inspector_Id] WHERE co.[IsArchive] = 1 AND ins.[Inspectorate_Id] = @inspectorateId) THEN 0 ELSE 1 END);
END
GO

-- Синхронизируемые таблицы со столбцом IDENTITY (явная вставка Id при приёме)
CREATE VIEW [dbo].[vwIdentityTable] AS
SELECT N'[dbo].[RegionOptionSet]' AS [name]
UNION ALL SELECT N'[dbo].[LogDeleteSet]'
UNION ALL SELECT N'[dbo].[PersonSet]' UNION ALL SELECT N'[dbo].[CarSet]' UNION ALL SELECT N'[dbo].[CertificateSet]' UNION ALL SELECT N'[dbo].[OperationSet]';
GO

CREATE PROCEDURE [dbo].[spRebuildIndexes] AS
BEGIN
    ALTER INDEX ALL ON [dbo].[RegionOptionSet] REBUILD;
    ALTER INDEX ALL ON [dbo].[PersonSet] REBUILD;
    ALTER INDEX ALL ON [dbo].[CarSet] REBUILD;
    ALTER INDEX ALL ON [dbo].[OperationSet] REBUILD;
    ALTER INDEX ALL ON [dbo].[CertificateSet] REBUILD;
    ALTER INDEX ALL ON [dbo].[OperationSet_CarOperation] REBUILD;
    ALTER INDEX ALL ON [dbo].[OperationSet_AdministrativeViolation] REBUILD;
    ALTER INDEX ALL ON [dbo].[OperationSet_CheckupTempRegistrationCarOperation] REBUILD;
    ALTER INDEX ALL ON [dbo].[LogDeleteSet] REBUILD;
END
GO

-- Генераторы Id продолжаются после наибольшего Id, в том числе принятого при синхронизации
CREATE PROCEDURE [dbo].[spRecalcGenerators] AS
BEGIN
    DBCC CHECKIDENT ('[dbo].[RegionOptionSet]', RESEED);
    DBCC CHECKIDENT ('[dbo].[LogDeleteSet]', RESEED);
    DBCC CHECKIDENT ('[dbo].[PersonSet]', RESEED);
    DBCC CHECKIDENT ('[dbo].[CarSet]', RESEED);
    DBCC CHECKIDENT ('[dbo].[CertificateSet]', RESEED);
    DBCC CHECKIDENT ('[dbo].[OperationSet]', RESEED);
END
GO

-- Спецдокументы (ПСМ и выданное СВР) действующей регистрации техники, заполняются после приёма данных
ALTER TABLE [dbo].[CarSet] ADD [SpecialDocuments] nvarchar(max) NULL;
GO

CREATE PROCEDURE [dbo].[spFillCarSetSpecialDocuments] AS
BEGIN
    -- не локальное изменение техники: не передаётся на сервер
    BEGIN TRANSACTION;
    INSERT INTO [dbo].[DisableTriggersSet] ([disable]) VALUES (1);
    UPDATE [dbo].[CarSet] SET [SpecialDocuments] = (SELECT TOP 1 ISNULL(co.[Psm], N'') + N' ' + ISNULL(co.[IssuedSvr], N'')
        FROM [dbo].[OperationSet_CarOperation] co JOIN [dbo].[OperationSet] o ON o.[Id] = co.[Id]
        WHERE co.[Car_Id] = [CarSet].[Id] AND co.[IsArchive] = 0 ORDER BY o.[OperationDate] DESC);
    DELETE FROM [dbo].[DisableTriggersSet];
    COMMIT;
END
GO

-- Журнал удалений для приёма через представления (TablesToDownloadViews)
CREATE VIEW [dbo].[vwLogDeleteSet] AS
SELECT * FROM [dbo].[LogDeleteSet];
GO

-- Сущности, названные в UnitOfWork.GetTableName, только ключ: виды операций - таблица на тип OperationSet_<Имя> под OperationSet
-- (OperationSet_CarOperation выше; OperationSet_AdministrativeViolation создаётся в блоке синхронизации), остальные - <Имя>Set
CREATE TABLE [dbo].[OperationSet_CarDeregistrationOperation] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_OperationSet_CarDeregistrationOperation] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_CarDeregistrationOperation_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet_MortgageOperation] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_OperationSet_MortgageOperation] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_MortgageOperation_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet_TransitIssuance] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_OperationSet_TransitIssuance] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_TransitIssuance_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet_AttractionOperation] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_OperationSet_AttractionOperation] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_AttractionOperation_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet_CheckupRegisteredAttractionOperation] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_OperationSet_CheckupRegisteredAttractionOperation] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_CheckupRegisteredAttractionOperation_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet_AttractionCheckupOtherInspectorate] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_OperationSet_AttractionCheckupOtherInspectorate] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_AttractionCheckupOtherInspectorate_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet_TempRegistrationOperation] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_OperationSet_TempRegistrationOperation] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_TempRegistrationOperation_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet_TimeResolutionIssueOperation] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_OperationSet_TimeResolutionIssueOperation] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_TimeResolutionIssueOperation_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet_Taxi] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_OperationSet_Taxi] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_Taxi_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet_AdministrativePrescription] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_OperationSet_AdministrativePrescription] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_AdministrativePrescription_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet_Presentment] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_OperationSet_Presentment] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_Presentment_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet_AdministrativeAdmonishment] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_OperationSet_AdministrativeAdmonishment] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_AdministrativeAdmonishment_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet_AttractionDeregistrationOperation] (
    [Id] bigint NOT NULL,
    CONSTRAINT [PK_OperationSet_AttractionDeregistrationOperation] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_AttractionDeregistrationOperation_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id])
);
GO

CREATE TABLE [dbo].[PaymentDocumentSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_PaymentDocumentSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[LeasingSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_LeasingSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[ExamSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_ExamSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[EPGUCarCheckupStatementSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_EPGUCarCheckupStatementSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[EPGUCarRegistrationStatementSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_EPGUCarRegistrationStatementSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[EPGUCertificateIssueStatementSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_EPGUCertificateIssueStatementSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[EPGUEducationLicenseStatementSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_EPGUEducationLicenseStatementSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[EPGUMortgageStatementSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_EPGUMortgageStatementSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[EPGUTempCertificateIssueStatementSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_EPGUTempCertificateIssueStatementSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[EPGUTimeResolutionIssueStatementSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_EPGUTimeResolutionIssueStatementSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[EPGUTechnicalEstimationSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_EPGUTechnicalEstimationSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[EPGUPretentionComissionSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_EPGUPretentionComissionSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[EPGUIssueBlankToManufacturerSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_EPGUIssueBlankToManufacturerSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[EPGUAttractionStatementSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_EPGUAttractionStatementSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[EPGUCheckupCarSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_EPGUCheckupCarSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[GISGMPChargeSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_GISGMPChargeSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[GISGMPPaymentSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_GISGMPPaymentSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[EPGUStatementStatusNoteSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_EPGUStatementStatusNoteSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[ExamineeSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_ExamineeSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[ExamineeExamSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_ExamineeExamSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[Exam_UserSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_Exam_UserSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[WorkOnLineSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_WorkOnLineSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[WorkOnLineRaidSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_WorkOnLineRaidSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[ClaimCheckSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_ClaimCheckSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[WriteOffActSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_WriteOffActSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[GISGMPServiceCatalogSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_GISGMPServiceCatalogSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[GuardControlSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_GuardControlSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[GibddDeprivationSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_GibddDeprivationSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[CertificationSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_CertificationSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[EquipmentSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_EquipmentSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[RevisionSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_RevisionSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[RevisionPlanSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_RevisionPlanSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[PrescriptionObjectViolationSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_PrescriptionObjectViolationSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[AddMarkRequestSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_AddMarkRequestSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[CarTypeSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_CarTypeSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[FSSPRequestServiceSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_FSSPRequestServiceSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[GEPSMessageSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_GEPSMessageSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[SmsMessageSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_SmsMessageSet] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[QuadcopterCarSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    CONSTRAINT [PK_QuadcopterCarSet] PRIMARY KEY ([Id])
);
GO

-- Синхронизация данных инспекций: лица, техника, удостоверения, операции (в том числе регистрации техники, административные
-- правонарушения и осмотры временно зарегистрированной техники). UpdateTimestamp - версия строки, ReplicateTimestamp -
-- версия строки на сервере (принятой), LocalTimestamp - версия последнего локального изменения (NULL у принятых строк)
CREATE TABLE [dbo].[CertificateSet] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [Person_Id] bigint NOT NULL,
    [Series] nvarchar(max) NULL,
    [Number] nvarchar(max) NULL,
    [IssueDate] datetime NULL,
    CONSTRAINT [PK_CertificateSet] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_CertificateSet_Person_Id] FOREIGN KEY ([Person_Id]) REFERENCES [dbo].[PersonSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet_AdministrativeViolation] (
    [Id] bigint NOT NULL,
    [Car_Id] bigint NULL,
    [Article] nvarchar(max) NULL,
    CONSTRAINT [PK_OperationSet_AdministrativeViolation] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_AdministrativeViolation_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id]),
    CONSTRAINT [FK_OperationSet_AdministrativeViolation_Car_Id] FOREIGN KEY ([Car_Id]) REFERENCES [dbo].[CarSet] ([Id])
);
GO

CREATE TABLE [dbo].[OperationSet_CheckupTempRegistrationCarOperation] (
    [Id] bigint NOT NULL,
    [Car_Id] bigint NOT NULL,
    [NextCheckupDate] datetime NULL,
    CONSTRAINT [PK_OperationSet_CheckupTempRegistrationCarOperation] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OperationSet_CheckupTempRegistrationCarOperation_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[OperationSet] ([Id]),
    CONSTRAINT [FK_OperationSet_CheckupTempRegistrationCarOperation_Car_Id] FOREIGN KEY ([Car_Id]) REFERENCES [dbo].[CarSet] ([Id])
);
GO

ALTER TABLE [dbo].[PersonSet] ADD [UpdateTimestamp] rowversion NOT NULL, [ReplicateTimestamp] binary(8) NULL, [LocalTimestamp] binary(8) NULL;
GO
ALTER TABLE [dbo].[CarSet] ADD [UpdateTimestamp] rowversion NOT NULL, [ReplicateTimestamp] binary(8) NULL, [LocalTimestamp] binary(8) NULL;
GO
ALTER TABLE [dbo].[CertificateSet] ADD [UpdateTimestamp] rowversion NOT NULL, [ReplicateTimestamp] binary(8) NULL, [LocalTimestamp] binary(8) NULL;
GO
ALTER TABLE [dbo].[OperationSet] ADD [UpdateTimestamp] rowversion NOT NULL, [ReplicateTimestamp] binary(8) NULL, [LocalTimestamp] binary(8) NULL;
GO
ALTER TABLE [dbo].[OperationSet_CarOperation] ADD [UpdateTimestamp] rowversion NOT NULL, [ReplicateTimestamp] binary(8) NULL, [LocalTimestamp] binary(8) NULL;
GO
ALTER TABLE [dbo].[OperationSet_AdministrativeViolation] ADD [UpdateTimestamp] rowversion NOT NULL, [ReplicateTimestamp] binary(8) NULL, [LocalTimestamp] binary(8) NULL;
GO
ALTER TABLE [dbo].[OperationSet_CheckupTempRegistrationCarOperation] ADD [UpdateTimestamp] rowversion NOT NULL, [ReplicateTimestamp] binary(8) NULL, [LocalTimestamp] binary(8) NULL;
GO

-- Строки для обмена: @mode 1 - передача, только созданные или изменённые в этой базе (версия локального изменения
-- передаётся как UpdateTimestamp), 0 - приём (ReplicateTimestamp)
CREATE FUNCTION [dbo].[fnReplicationPersonSetData](@mode int, @inspectorateId bigint)
RETURNS TABLE AS RETURN (SELECT [Id], [Number], [Name], [Inn], [Ogrn], [Kpp], [OkatoCode], [District], [ActivityType_Id], [PersonGroup_Id],
    [LocalTimestamp] AS [UpdateTimestamp], [ReplicateTimestamp] FROM [dbo].[PersonSet] WHERE @mode = 0 OR [LocalTimestamp] IS NOT NULL);
GO

CREATE FUNCTION [dbo].[fnReplicationCarSetData](@mode int, @inspectorateId bigint)
RETURNS TABLE AS RETURN (SELECT [Id], [Mark_Id], [VIN], [WorkNumber], [EngineNumber], [EngineModel], [TransmissionNumber], [MainAxleNumber], [Color],
    [EnginePower], [IssueYear], [LocalTimestamp] AS [UpdateTimestamp], [ReplicateTimestamp] FROM [dbo].[CarSet] WHERE @mode = 0 OR [LocalTimestamp] IS NOT NULL);
GO

CREATE FUNCTION [dbo].[fnReplicationCertificateSetData](@mode int, @inspectorateId bigint)
RETURNS TABLE AS RETURN (SELECT [Id], [Person_Id], [Series], [Number], [IssueDate],
    [LocalTimestamp] AS [UpdateTimestamp], [ReplicateTimestamp] FROM [dbo].[CertificateSet] WHERE @mode = 0 OR [LocalTimestamp] IS NOT NULL);
GO

CREATE FUNCTION [dbo].[fnReplicationOperationSetData](@mode int, @inspectorateId bigint)
RETURNS TABLE AS RETURN (SELECT [Id], [OperationDate], [OperationType_Id], [Person_Id], [Inspector_Id], [Note],
    [LocalTimestamp] AS [UpdateTimestamp], [ReplicateTimestamp] FROM [dbo].[OperationSet] WHERE @mode = 0 OR [LocalTimestamp] IS NOT NULL);
GO

CREATE FUNCTION [dbo].[fnReplicationOperationSet_CarOperationData](@mode int, @inspectorateId bigint)
RETURNS TABLE AS RETURN (SELECT [Id], [Car_Id], [GrzSerieNumber], [IssuedSvr], [DiscardSvr], [SvrDate], [Psm], [RegistrationDate], [DeregistrationDate], [IsArchive],
    [LocalTimestamp] AS [UpdateTimestamp], [ReplicateTimestamp] FROM [dbo].[OperationSet_CarOperation] WHERE @mode = 0 OR [LocalTimestamp] IS NOT NULL);
GO

CREATE FUNCTION [dbo].[fnReplicationOperationSet_AdministrativeViolationData](@mode int, @inspectorateId bigint)
RETURNS TABLE AS RETURN (SELECT [Id], [Car_Id], [Article], [LocalTimestamp] AS [UpdateTimestamp], [ReplicateTimestamp]
    FROM [dbo].[OperationSet_AdministrativeViolation] WHERE @mode = 0 OR [LocalTimestamp] IS NOT NULL);
GO

CREATE FUNCTION [dbo].[fnReplicationOperationSet_CheckupTempRegistrationCarOperationData](@mode int, @inspectorateId bigint)
RETURNS TABLE AS RETURN (SELECT [Id], [Car_Id], [NextCheckupDate], [LocalTimestamp] AS [UpdateTimestamp], [ReplicateTimestamp]
    FROM [dbo].[OperationSet_CheckupTempRegistrationCarOperation] WHERE @mode = 0 OR [LocalTimestamp] IS NOT NULL);
GO

-- Запись в синхронизируемую таблицу вне приёма (DisableTriggersSet пуст) отмечается версией локального изменения
CREATE TRIGGER [dbo].[trPersonSetLocal] ON [dbo].[PersonSet] AFTER INSERT, UPDATE AS
UPDATE [dbo].[PersonSet] SET [LocalTimestamp] = [UpdateTimestamp] WHERE [Id] IN (SELECT [Id] FROM inserted) AND NOT EXISTS (SELECT * FROM [dbo].[DisableTriggersSet]);
GO
CREATE TRIGGER [dbo].[trCarSetLocal] ON [dbo].[CarSet] AFTER INSERT, UPDATE AS
UPDATE [dbo].[CarSet] SET [LocalTimestamp] = [UpdateTimestamp] WHERE [Id] IN (SELECT [Id] FROM inserted) AND NOT EXISTS (SELECT * FROM [dbo].[DisableTriggersSet]);
GO
CREATE TRIGGER [dbo].[trCertificateSetLocal] ON [dbo].[CertificateSet] AFTER INSERT, UPDATE AS
UPDATE [dbo].[CertificateSet] SET [LocalTimestamp] = [UpdateTimestamp] WHERE [Id] IN (SELECT [Id] FROM inserted) AND NOT EXISTS (SELECT * FROM [dbo].[DisableTriggersSet]);
GO
CREATE TRIGGER [dbo].[trOperationSetLocal] ON [dbo].[OperationSet] AFTER INSERT, UPDATE AS
UPDATE [dbo].[OperationSet] SET [LocalTimestamp] = [UpdateTimestamp] WHERE [Id] IN (SELECT [Id] FROM inserted) AND NOT EXISTS (SELECT * FROM [dbo].[DisableTriggersSet]);
GO
CREATE TRIGGER [dbo].[trCarOperationLocal] ON [dbo].[OperationSet_CarOperation] AFTER INSERT, UPDATE AS
UPDATE [dbo].[OperationSet_CarOperation] SET [LocalTimestamp] = [UpdateTimestamp] WHERE [Id] IN (SELECT [Id] FROM inserted) AND NOT EXISTS (SELECT * FROM [dbo].[DisableTriggersSet]);
GO
CREATE TRIGGER [dbo].[trAdministrativeViolationLocal] ON [dbo].[OperationSet_AdministrativeViolation] AFTER INSERT, UPDATE AS
UPDATE [dbo].[OperationSet_AdministrativeViolation] SET [LocalTimestamp] = [UpdateTimestamp] WHERE [Id] IN (SELECT [Id] FROM inserted) AND NOT EXISTS (SELECT * FROM [dbo].[DisableTriggersSet]);
GO
CREATE TRIGGER [dbo].[trCheckupTempRegistrationLocal] ON [dbo].[OperationSet_CheckupTempRegistrationCarOperation] AFTER INSERT, UPDATE AS
UPDATE [dbo].[OperationSet_CheckupTempRegistrationCarOperation] SET [LocalTimestamp] = [UpdateTimestamp] WHERE [Id] IN (SELECT [Id] FROM inserted) AND NOT EXISTS (SELECT * FROM [dbo].[DisableTriggersSet]);
GO
CREATE TRIGGER [dbo].[trLogDeleteSetLocal] ON [dbo].[LogDeleteSet] AFTER INSERT, UPDATE AS
UPDATE [dbo].[LogDeleteSet] SET [LocalTimestamp] = [UpdateTimestamp] WHERE [Id] IN (SELECT [Id] FROM inserted) AND NOT EXISTS (SELECT * FROM [dbo].[DisableTriggersSet]);
GO

-- Удаление строки синхронизируемой таблицы записывается в журнал удалений, кроме удалений при приёме (DisableTriggersSet)
CREATE TRIGGER [dbo].[trPersonSetDelete] ON [dbo].[PersonSet] AFTER DELETE AS
INSERT INTO [dbo].[LogDeleteSet] ([TableName], [RecordDeletedId])
SELECT N'[dbo].[PersonSet]', [Id] FROM deleted WHERE NOT EXISTS (SELECT * FROM [dbo].[DisableTriggersSet]);
GO
CREATE TRIGGER [dbo].[trCarSetDelete] ON [dbo].[CarSet] AFTER DELETE AS
INSERT INTO [dbo].[LogDeleteSet] ([TableName], [RecordDeletedId])
SELECT N'[dbo].[CarSet]', [Id] FROM deleted WHERE NOT EXISTS (SELECT * FROM [dbo].[DisableTriggersSet]);
GO
CREATE TRIGGER [dbo].[trCertificateSetDelete] ON [dbo].[CertificateSet] AFTER DELETE AS
INSERT INTO [dbo].[LogDeleteSet] ([TableName], [RecordDeletedId])
SELECT N'[dbo].[CertificateSet]', [Id] FROM deleted WHERE NOT EXISTS (SELECT * FROM [dbo].[DisableTriggersSet]);
GO
CREATE TRIGGER [dbo].[trOperationSetDelete] ON [dbo].[OperationSet] AFTER DELETE AS
INSERT INTO [dbo].[LogDeleteSet] ([TableName], [RecordDeletedId])
SELECT N'[dbo].[OperationSet]', [Id] FROM deleted WHERE NOT EXISTS (SELECT * FROM [dbo].[DisableTriggersSet]);
GO
CREATE TRIGGER [dbo].[trCarOperationDelete] ON [dbo].[OperationSet_CarOperation] AFTER DELETE AS
INSERT INTO [dbo].[LogDeleteSet] ([TableName], [RecordDeletedId])
SELECT N'[dbo].[OperationSet_CarOperation]', [Id] FROM deleted WHERE NOT EXISTS (SELECT * FROM [dbo].[DisableTriggersSet]);
GO
CREATE TRIGGER [dbo].[trAdministrativeViolationDelete] ON [dbo].[OperationSet_AdministrativeViolation] AFTER DELETE AS
INSERT INTO [dbo].[LogDeleteSet] ([TableName], [RecordDeletedId])
SELECT N'[dbo].[OperationSet_AdministrativeViolation]', [Id] FROM deleted WHERE NOT EXISTS (SELECT * FROM [dbo].[DisableTriggersSet]);
GO
CREATE TRIGGER [dbo].[trCheckupTempRegistrationDelete] ON [dbo].[OperationSet_CheckupTempRegistrationCarOperation] AFTER DELETE AS
INSERT INTO [dbo].[LogDeleteSet] ([TableName], [RecordDeletedId])
SELECT N'[dbo].[OperationSet_CheckupTempRegistrationCarOperation]', [Id] FROM deleted WHERE NOT EXISTS (SELECT * FROM [dbo].[DisableTriggersSet]);
GO

-- Представления для приёма (TablesToDownloadViews): принятые строки записываются в таблицы
CREATE VIEW [dbo].[vwCarSet] AS
SELECT * FROM [dbo].[CarSet];
GO
CREATE VIEW [dbo].[vwCertificateSet] AS
SELECT * FROM [dbo].[CertificateSet];
GO
CREATE VIEW [dbo].[vwAdministrativeViolationSet] AS
SELECT * FROM [dbo].[OperationSet_AdministrativeViolation];
GO
CREATE VIEW [dbo].[vwCheckupTempRegistrationSet] AS
SELECT * FROM [dbo].[OperationSet_CheckupTempRegistrationCarOperation];
GO
