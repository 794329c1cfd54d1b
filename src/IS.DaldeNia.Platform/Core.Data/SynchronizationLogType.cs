namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Тип записи журнала синхронизации (значения в <see cref="SynchronizationLogTypeConsts"/>)
    /// </summary>
    public class SynchronizationLogType : DomainObject
    {
    }
}
