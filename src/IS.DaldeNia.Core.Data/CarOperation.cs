using System.Linq;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Операция регистрации техники
    /// </summary>
    public class CarOperation : Operation
    {
        /// <summary>
        /// Записи, которыми обозначают отсутствие номера (без пробелов и знаков)
        /// </summary>
        private static readonly string[] _absentNumbers = { "НЕТ", "БН", "БЕЗНОМЕРА" };

        /// <summary>
        /// Начала записей, которыми обозначают отсутствие номера (отсутствует, не установлен, не читается, ...)
        /// </summary>
        private static readonly string[] _absentNumberStarts = { "ОТСУТСТВ", "НЕУСТАНОВЛ", "НЕЧИТА", "НЕИЗВЕСТ", "НЕИМЕЕТ" };

        /// <summary>
        /// Проверяет, что значение не является номером агрегата (заводским номером, VIN):
        /// пустое, без букв и цифр ("-"), из одних нулей или запись об отсутствии номера ("б/н", "отсутствует")
        /// </summary>
        /// <param name="number">Номер</param>
        /// <returns>true, если по значению нельзя искать технику</returns>
        public static bool IsNotAggregateNumber(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                return true;
            }

            var compact = new string(number.Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
            if (compact.Length == 0 || compact.All(c => c == '0'))
            {
                return true;
            }

            return _absentNumbers.Contains(compact) || _absentNumberStarts.Any(x => compact.StartsWith(x, System.StringComparison.Ordinal));
        }
    }
}
