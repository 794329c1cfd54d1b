using System;
using System.Text;

namespace IS.DaldeNia.Platform.Common
{
    /// <summary>
    /// Работа с исключениями
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// Текст исключения вместе с текстами всех вложенных исключений
        /// </summary>
        public static string GetFullMessage(this Exception ex)
        {
            var message = new StringBuilder();
            for (var current = ex; current != null; current = current.InnerException)
            {
                if (message.Length > 0)
                {
                    message.Append(" ");
                }
                message.Append(current.Message);
            }
            return message.ToString();
        }
    }
}
