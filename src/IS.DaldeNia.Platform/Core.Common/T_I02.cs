using System.Xml.Serialization;

namespace IS.DaldeNia.Platform.Core.Common
{
    /// <summary>
    /// I02. Информация о необходимости снятия с учёта техники
    /// </summary>
    public class T_I02
    {
        [XmlElement("Body")]
        public T_I02Body[] Body { get; set; }
    }
}
