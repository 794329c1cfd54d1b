namespace IS.DaldeNia.Core.Data.View
{
    /// <summary>
    /// Строка реестра удостоверений
    /// </summary>
    public class RegisterCertificateView
    {
    }
}
