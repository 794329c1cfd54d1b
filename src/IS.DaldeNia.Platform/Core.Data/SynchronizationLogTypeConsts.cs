namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Типы записей журнала синхронизации (идентификаторы SynchronizationLogTypeSet)
    /// </summary>
    public static class SynchronizationLogTypeConsts
    {
        public const long SystemMessage = 1;
        public const long ActionUpload = 2;
        public const long ActionDownload = 3;
        public const long ErrorConnectionUpload = 4;
        public const long ErrorConnectionDownload = 5;
        public const long ErrorActionUpload = 6;
        public const long ErrorActionDownload = 7;
        public const long ErrorIncompatibility = 8;
        public const long PackageUpload = 9;
        public const long PackageDownload = 10;
        public const long ErrorPackageUpload = 11;
        public const long ErrorPackageDownload = 12;
        public const long FileTransfer = 13;
        public const long ErrorFileTransfer = 14;
    }
}
