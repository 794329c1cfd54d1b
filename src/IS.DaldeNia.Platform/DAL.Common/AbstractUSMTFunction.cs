namespace IS.DaldeNia.Platform.DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;

    /// <summary>
    /// Основа работы с базой обмена ФГИС УСМТ
    /// </summary>
    public abstract class AbstractUSMTFunction
    {
        /// <summary>
        /// Имя базы данных обмена УСМТ
        /// </summary>
        protected string usmtDatabaseName
        {
            get { return Current.UsmtDatabaseName; }
        }

        /// <summary>
        /// Строка подключения администратора к базе обмена УСМТ на сервере текущей базы
        /// </summary>
        protected string GetUsmtConnectionString()
        {
            return new SqlConnectionStringBuilder(UnitOfWorkBase.BuildAdminConnectionString()) { InitialCatalog = usmtDatabaseName }.ConnectionString;
        }

        /// <summary>
        /// Получен ли уже окончательный ответ УСМТ (R..)
        /// </summary>
        protected bool AppertainResultEventTypeStringValue(string resultEventType)
        {
            return PlatformUSMTInformationMessageDAO.FinalResultEventTypes.Contains(resultEventType, StringComparer.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Подтвердить в базе обмена УСМТ прочтение сообщений (dbo.Zsp_ConfirmMessage)
        /// </summary>
        protected void ReadMessageConfirm(List<Guid> messageIds)
        {
            using (var conn = new SqlConnection(GetUsmtConnectionString()))
            {
                conn.Open();
                var cmd = new SqlCommand("dbo.Zsp_ConfirmMessage", conn) { CommandType = CommandType.StoredProcedure, CommandTimeout = 0 };
                var messageId = cmd.Parameters.Add("@MessageId", SqlDbType.UniqueIdentifier);
                foreach (var id in messageIds)
                {
                    messageId.Value = id;
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
