namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Тип операции (значения в <see cref="Consts.PlatformOperationTypeConsts"/>)
    /// </summary>
    public class OperationType : DomainObject
    {
    }
}
