namespace IS.DaldeNia.Platform.Common
{
    /// <summary>
    /// Варианты имени файла запроса в ФССП
    /// </summary>
    public static class FsspFileNameVariantConsts
    {
        /// <summary>
        /// Имя файла по умолчанию
        /// </summary>
        public const string Default = "Default";
    }
}
