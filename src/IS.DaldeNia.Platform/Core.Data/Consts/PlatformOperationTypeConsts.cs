namespace IS.DaldeNia.Platform.Core.Data.Consts
{
    /// <summary>
    /// Типы операций (идентификаторы OperationTypeSet)
    /// </summary>
    public static class PlatformOperationTypeConsts
    {
        /// <summary>
        /// Технический осмотр
        /// </summary>
        public const long CheckupOperation = 2;
    }
}
