namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Инспекция
    /// </summary>
    public class Inspectorate : DomainObject
    {
        /// <summary>
        /// Код инспекции (0 - центральная база)
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// Код и наименование инспекции
        /// </summary>
        public string CodeWithName { get; set; }
    }
}
