namespace IS.DaldeNia.Platform.DAL.Common.AbstractUSMTLoader
{
    /// <summary>
    /// Состояние загрузчика УСМТ, передаваемое в BackgroundWorker.ReportProgress
    /// </summary>
    public class USMTLoaderState
    {
        /// <summary>
        /// Текст для журнала
        /// </summary>
        public string log { get; set; }
    }
}
