namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Сведения о сертификате подписи
    /// </summary>
    public class SignField
    {
    }
}
