using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Результат технического осмотра
    /// </summary>
    public class CheckupResult : DomainObject
    {
    }
}
