using System.Runtime.Serialization;

namespace IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference
{
    /// <summary>
    /// Услуга из справочника СМЭВ сервиса
    /// </summary>
    [DataContract]
    public class SMEVServiceParsedService
    {
    }
}
