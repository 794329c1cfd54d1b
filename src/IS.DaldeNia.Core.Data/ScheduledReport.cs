using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Отчёт по расписанию
    /// </summary>
    public class ScheduledReport : DomainObject
    {
    }
}
