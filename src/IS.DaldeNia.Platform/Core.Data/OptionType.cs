namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Тип настройки
    /// </summary>
    public class OptionType : DomainObject
    {
    }
}
