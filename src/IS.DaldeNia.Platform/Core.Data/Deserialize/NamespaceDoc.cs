namespace IS.DaldeNia.Platform.Core.Data.Deserialize
{
    /// <summary>
    /// Пространство имён классов десериализации
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
