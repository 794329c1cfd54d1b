using System.Xml.Serialization;

namespace IS.DaldeNia.Platform.Core.Common
{
    /// <summary>
    /// I03. Информационное сообщение о технике
    /// </summary>
    public class T_I03
    {
        [XmlElement("Body")]
        public T_I03Body[] Body { get; set; }
    }
}
