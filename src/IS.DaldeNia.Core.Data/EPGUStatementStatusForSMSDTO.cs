namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Статус заявления ЕПГУ для СМС-уведомления
    /// </summary>
    public class EPGUStatementStatusForSMSDTO
    {
    }
}
