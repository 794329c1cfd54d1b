namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Операция (базовая сущность операций, таблица OperationSet)
    /// </summary>
    public class Operation : DomainObject
    {
    }
}
