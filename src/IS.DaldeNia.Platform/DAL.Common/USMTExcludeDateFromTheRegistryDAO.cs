namespace IS.DaldeNia.Platform.DAL.Common
{
    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Записи УСМТ об исключении сведений из реестров
    /// </summary>
    public class USMTExcludeDateFromTheRegistryDAO : AbstractDAO<USMTExcludeDateFromTheRegistry>
    {
        public USMTExcludeDateFromTheRegistryDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }
    }
}
