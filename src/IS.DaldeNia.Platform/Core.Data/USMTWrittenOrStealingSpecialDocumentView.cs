namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Строка реестра УСМТ vwUSMTWrittenOrStealingSpecialDocument
    /// </summary>
    public class USMTWrittenOrStealingSpecialDocumentView
    {
    }
}
