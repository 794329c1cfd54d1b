/*
 * Gives data access to USMT records of unavailable documents through AbstractDAO, using the unit
 * of work passed to the constructor.
 */
namespace IS.DaldeNia.Platform.DAL.Common
{
    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Записи УСМТ о недействительных документах
    /// </summary>
    public class USMTUnavailableDocumentsDAO : AbstractDAO<USMTUnavailableDocuments>
    {
        public USMTUnavailableDocumentsDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }
    }
}
