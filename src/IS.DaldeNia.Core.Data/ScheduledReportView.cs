using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Строка представления vwScheduleReportView
    /// </summary>
    public class ScheduledReportView : DomainObject
    {
    }
}
