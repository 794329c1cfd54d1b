using System;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Журнал запросов к API
    /// </summary>
    public class ApiLog : DomainObject
    {
        public string Login { get; set; }

        public DateTime RequestDate { get; set; }
    }
}
