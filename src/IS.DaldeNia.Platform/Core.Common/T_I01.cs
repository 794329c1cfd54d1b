using System.Xml.Serialization;

namespace IS.DaldeNia.Platform.Core.Common
{
    /// <summary>
    /// I01. Информация о техническом осмотре, пройденном не по месту постоянной регистрации
    /// </summary>
    public class T_I01
    {
        [XmlElement("Body")]
        public T_I01Body[] Body { get; set; }
    }
}
