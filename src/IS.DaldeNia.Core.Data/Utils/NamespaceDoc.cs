namespace IS.DaldeNia.Core.Data.Utils
{
    /// <summary>
    /// Пространство имён вспомогательных классов данных
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
