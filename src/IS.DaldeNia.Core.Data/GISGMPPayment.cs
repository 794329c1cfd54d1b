using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Платёж ГИС ГМП
    /// </summary>
    public class GISGMPPayment : DomainObject
    {
    }
}
