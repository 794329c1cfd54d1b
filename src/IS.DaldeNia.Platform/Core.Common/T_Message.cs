using System.Xml.Serialization;

namespace IS.DaldeNia.Platform.Core.Common
{
    /// <summary>
    /// Сообщение УСМТ: &lt;Message&gt; с одним из информационных сообщений I01, I02, I03
    /// </summary>
    [XmlRoot("Message")]
    public class T_Message
    {
        [XmlElement("I01", typeof(T_I01))]
        [XmlElement("I02", typeof(T_I02))]
        [XmlElement("I03", typeof(T_I03))]
        public object Item { get; set; }
    }
}
