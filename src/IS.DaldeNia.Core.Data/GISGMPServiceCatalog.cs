using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Услуга каталога ГИС ГМП
    /// </summary>
    public class GISGMPServiceCatalog : DomainObject
    {
    }
}
