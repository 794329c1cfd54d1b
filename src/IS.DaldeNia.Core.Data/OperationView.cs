using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Строка представления vwOperation
    /// </summary>
    public class OperationView : DomainObject
    {
        /// <summary>
        /// Номер владельца
        /// </summary>
        public long? PersonNumber { get; set; }
    }
}
