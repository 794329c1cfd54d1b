namespace IS.DaldeNia.Platform.Core.Data.Consts
{
    /// <summary>
    /// Типы настроек платформы (идентификаторы OptionTypeSet)
    /// </summary>
    public static class PlatformOptionTypeConst
    {
        /// <summary>
        /// Сжимать изображения
        /// </summary>
        public const long CompressImage = 113;

        /// <summary>
        /// Степень сжатия изображений
        /// </summary>
        public const long CompressImageValue = 114;

        /// <summary>
        /// Контролировать размер изображений
        /// </summary>
        public const long ControlImageSize = 115;

        /// <summary>
        /// Допустимый размер изображений
        /// </summary>
        public const long ControlImageSizeValue = 116;

        /// <summary>
        /// Использовать классификатор ФИАС
        /// </summary>
        public const long IsFiasClassifier = 184;
    }
}
