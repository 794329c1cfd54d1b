namespace IS.DaldeNia.Platform.DAL.Common
{
    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Записи УСМТ об ограничениях на регистрацию техники
    /// </summary>
    public class USMTCarRestrictionAboutRegistrationDAO : AbstractDAO<USMTCarRestrictionAboutRegistration>
    {
        public USMTCarRestrictionAboutRegistrationDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }
    }
}
