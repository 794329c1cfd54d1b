namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Строка реестра УСМТ vwUSMTUnavailableDocuments
    /// </summary>
    public class USMTUnavailableDocumentsView
    {
    }
}
