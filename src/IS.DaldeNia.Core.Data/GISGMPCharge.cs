using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Начисление ГИС ГМП
    /// </summary>
    public class GISGMPCharge : DomainObject
    {
    }
}
