namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Строка реестра УСМТ vwUSMTExcludeDateFromTheRegistry
    /// </summary>
    public class USMTExcludeDateFromTheRegistryView
    {
    }
}
