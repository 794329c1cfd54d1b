using System.Drawing;

namespace IS.DaldeNia.Platform.Common
{
    /// <summary>
    /// Работа с цветами
    /// </summary>
    public static class ColorHelper
    {
        /// <summary>
        /// Цвет в виде строки "#RRGGBB"
        /// </summary>
        public static string ColorHexConverter(Color color)
        {
            return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }
    }
}
