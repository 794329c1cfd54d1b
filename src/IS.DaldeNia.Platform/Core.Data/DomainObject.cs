namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Базовый объект предметной области
    /// </summary>
    public class DomainObject
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public long Id { get; set; }
    }
}
