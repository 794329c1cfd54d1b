using System.Linq;
using System.Xml.Linq;

namespace IS.DaldeNia.Platform.Common
{
    /// <summary>
    /// Построение XML
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// Список значений для параметров процедур: &lt;list&gt;&lt;i&gt;1&lt;/i&gt;&lt;i&gt;2&lt;/i&gt;&lt;/list&gt;
        /// </summary>
        public static string BuildXmlString(string[] values)
        {
            return new XElement("list", values.Select(x => new XElement("i", x))).ToString(SaveOptions.DisableFormatting);
        }
    }
}
