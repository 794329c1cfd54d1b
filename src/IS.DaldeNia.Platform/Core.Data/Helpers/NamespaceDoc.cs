namespace IS.DaldeNia.Platform.Core.Data.Helpers
{
    /// <summary>
    /// Пространство имён вспомогательных классов данных
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
