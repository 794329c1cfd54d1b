using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Тип отчёта по расписанию
    /// </summary>
    public class ScheduledReportType : DomainObject
    {
    }
}
