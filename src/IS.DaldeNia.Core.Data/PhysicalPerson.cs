using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Физическое лицо
    /// </summary>
    public class PhysicalPerson : Person
    {
    }
}
