namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Административное правонарушение для уведомления через ГЭПС
    /// </summary>
    public class AdministrativeViolationViewForGeps
    {
    }
}
