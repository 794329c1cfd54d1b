using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Юридическое лицо
    /// </summary>
    public class JuridicalPerson : Person
    {
    }
}
