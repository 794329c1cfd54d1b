namespace IS.DaldeNia.Core.Data.Consts
{
    /// <summary>
    /// Результаты технического осмотра (идентификаторы CheckupResultSet)
    /// </summary>
    public static class CheckupResultConsts
    {
        /// <summary>
        /// Осмотр пройден
        /// </summary>
        public const long Passed = 1;

        /// <summary>
        /// Не пройден: прочие неисправности
        /// </summary>
        public const long OtherTrouble = 2;
    }
}
