using System.Collections.Generic;
using System.Data.SqlClient;

namespace IS.DaldeNia.Platform.SyncDB
{
    /// <summary>
    /// Таблицы синхронизации и шаблон записи принятых строк
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// Таблицы, передаваемые на сервер (в порядке зависимостей)
        /// </summary>
        public static List<string> TablesToUpload = new List<string>
        {
            "[dbo].[PersonSet]",
            "[dbo].[CarSet]",
            "[dbo].[CertificateSet]",
            "[dbo].[OperationSet]",
            "[dbo].[OperationSet_CarOperation]",
            "[dbo].[OperationSet_AdministrativeViolation]",
            "[dbo].[OperationSet_CheckupTempRegistrationCarOperation]",
            "[dbo].[LogDeleteSet]"
        };

        /// <summary>
        /// Таблицы, принимаемые с сервера
        /// </summary>
        public static List<string> TablesToDownload = new List<string>
        {
            "[dbo].[RegionOptionSet]",
            "[dbo].[PersonSet]",
            "[dbo].[CarSet]",
            "[dbo].[CertificateSet]",
            "[dbo].[OperationSet]",
            "[dbo].[OperationSet_CarOperation]",
            "[dbo].[OperationSet_AdministrativeViolation]",
            "[dbo].[OperationSet_CheckupTempRegistrationCarOperation]",
            "[dbo].[LogDeleteSet]"
        };

        /// <summary>
        /// Таблицы, принимаемые с сервера при приёме через представления
        /// </summary>
        public static List<string> TablesToDownloadViews = new List<string>
        {
            "[dbo].[RegionOptionSet]",
            "[dbo].[PersonSet]",
            "[dbo].[vwCarSet]",
            "[dbo].[vwCertificateSet]",
            "[dbo].[OperationSet]",
            "[dbo].[OperationSet_CarOperation]",
            "[dbo].[vwAdministrativeViolationSet]",
            "[dbo].[vwCheckupTempRegistrationSet]",
            "[dbo].[vwLogDeleteSet]"
        };

        /// <summary>
        /// Наименования таблиц для журнала
        /// </summary>
        public static IDictionary<string, string> TableNames = new Dictionary<string, string>
        {
            { "[dbo].[RegionOptionSet]", "Настройки региона" },
            { "[dbo].[PersonSet]", "Лица" },
            { "[dbo].[CarSet]", "Техника" },
            { "[dbo].[vwCarSet]", "Техника" },
            { "[dbo].[CertificateSet]", "Удостоверения" },
            { "[dbo].[vwCertificateSet]", "Удостоверения" },
            { "[dbo].[OperationSet]", "Операции" },
            { "[dbo].[OperationSet_CarOperation]", "Операции регистрации техники" },
            { "[dbo].[OperationSet_AdministrativeViolation]", "Административные правонарушения" },
            { "[dbo].[vwAdministrativeViolationSet]", "Административные правонарушения" },
            { "[dbo].[OperationSet_CheckupTempRegistrationCarOperation]", "Осмотры временно зарегистрированной техники" },
            { "[dbo].[vwCheckupTempRegistrationSet]", "Осмотры временно зарегистрированной техники" },
            { "[dbo].[LogDeleteSet]", "Удалённые записи" },
            { "[dbo].[vwLogDeleteSet]", "Удалённые записи" }
        };

        /// <summary>
        /// Число строк в одном пакете таблицы (настройки региона удаляются перед каждым пакетом, поэтому приходят одним пакетом)
        /// </summary>
        public static IDictionary<string, int> TableCountRecords = new Dictionary<string, int>
        {
            { "[dbo].[RegionOptionSet]", 10000 },
            { "[dbo].[PersonSet]", 1000 },
            { "[dbo].[CarSet]", 1000 },
            { "[dbo].[vwCarSet]", 1000 },
            { "[dbo].[CertificateSet]", 1000 },
            { "[dbo].[vwCertificateSet]", 1000 },
            { "[dbo].[OperationSet]", 1000 },
            { "[dbo].[OperationSet_CarOperation]", 1000 },
            { "[dbo].[OperationSet_AdministrativeViolation]", 1000 },
            { "[dbo].[vwAdministrativeViolationSet]", 1000 },
            { "[dbo].[OperationSet_CheckupTempRegistrationCarOperation]", 1000 },
            { "[dbo].[vwCheckupTempRegistrationSet]", 1000 },
            { "[dbo].[LogDeleteSet]", 5000 },
            { "[dbo].[vwLogDeleteSet]", 5000 }
        };

        /// <summary>
        /// Таблица, в которую пишет представление приёма (стоящая на том же месте в TablesToDownload); для таблицы - она сама
        /// </summary>
        public static string GetTableOfView(string tableName)
        {
            var viewIndex = TablesToDownloadViews.IndexOf(tableName);
            return viewIndex >= 0 ? TablesToDownload[viewIndex] : tableName;
        }

        /// <summary>
        /// Шаблон записи принятой строки (string.Format): {0} таблица, {1} столбцы источника "@C AS C,...",
        /// {2} обновление "o.C = n.C,...", {3} столбцы вставки, {4} значения вставки "n.C,...",
        /// {5} имя таблицы без схемы, {6} признак отключения триггеров.
        /// Для таблиц из vwIdentityTable явная вставка Id разрешается через IDENTITY_INSERT
        /// (для представления приёма - его таблицы).
        /// </summary>
        public static string GetMergeInsertCommand(SqlConnection connection, string tableName)
        {
            var table = GetTableOfView(tableName);
            var identityCommand = new SqlCommand("SELECT COUNT(*) FROM vwIdentityTable WHERE name = @name", connection);
            identityCommand.Parameters.AddWithValue("name", table);
            var hasIdentity = (int)identityCommand.ExecuteScalar() > 0;

            return "begin transaction; insert into DisableTriggersSet (disable) Values ({6}); "
                   + (hasIdentity ? "SET IDENTITY_INSERT " + table + " ON; " : "")
                   + "MERGE {0} AS o USING (SELECT {1}) AS n ON o.Id = n.Id "
                   + "WHEN MATCHED THEN UPDATE SET {2} "
                   + "WHEN NOT MATCHED THEN INSERT ({3}) VALUES ({4}); "
                   + (hasIdentity ? "SET IDENTITY_INSERT " + table + " OFF; " : "")
                   + "delete from DisableTriggersSet; commit;";
        }
    }
}
