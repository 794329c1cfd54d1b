namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Инспектор
    /// </summary>
    public class Inspector : DomainObject
    {
        /// <summary>
        /// ФИО
        /// </summary>
        public string FullName { get; set; }

        public long Inspectorate_Id { get; set; }

        /// <summary>
        /// Инспекция
        /// </summary>
        public virtual Inspectorate Inspectorate { get; set; }
    }
}
