namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Строка реестра УСМТ vwUSMTCarRestrictionAboutRegistration
    /// </summary>
    public class USMTCarRestrictionAboutRegistrationView
    {
    }
}
