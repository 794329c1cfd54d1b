using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Возврат ГИС ГМП
    /// </summary>
    public class GISGMPRefund : DomainObject
    {
    }
}
