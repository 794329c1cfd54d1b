/*
 * Holds one integration log entry with date, log type, service type and message text.
 */
using System;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Интеграционный лог
    /// </summary>
    public class IntegrationLog : DomainObject
    {
        public DateTime LogDate { get; set; }

        public string LogType { get; set; }

        public string ServiceType { get; set; }

        public string Message { get; set; }
    }
}
