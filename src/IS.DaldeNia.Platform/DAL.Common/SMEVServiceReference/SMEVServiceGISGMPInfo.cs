using System.Runtime.Serialization;

namespace IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference
{
    /// <summary>
    /// Сведения о настройках ГИС ГМП СМЭВ сервиса
    /// </summary>
    [DataContract]
    public class SMEVServiceGISGMPInfo
    {
    }
}
