using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Квитанция ГИС ГМП
    /// </summary>
    public class GISGMPQuittance : DomainObject
    {
    }
}
