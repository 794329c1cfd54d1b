namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Владелец (базовая сущность лиц, таблица PersonSet)
    /// </summary>
    public class Person : DomainObject
    {
    }
}
