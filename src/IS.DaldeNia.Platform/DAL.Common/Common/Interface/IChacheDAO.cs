namespace IS.DaldeNia.Platform.DAL.Common.Common.Interface
{
    /// <summary>
    /// DAO, кэширующий записи в памяти
    /// </summary>
    public interface IChacheDAO
    {
        /// <summary>
        /// Загрузить кэш
        /// </summary>
        void Load();

        /// <summary>
        /// Перезагрузить кэш
        /// </summary>
        void TryLoad();
    }
}
