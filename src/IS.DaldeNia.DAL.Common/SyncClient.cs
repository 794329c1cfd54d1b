/*
 * Replicates data in both directions between the local SQL Server database and a remote WCF sync
 * service, and can also exchange files through IN and OUT folders. The constructor opens an admin
 * connection, fixes an upper rowversion bound and configures the service proxy. Each of the five
 * public run methods takes an ExampleCallback as its state and loops over restart attempts: it
 * pings the service, checks versions, then calls UploadTable and DownloadTable once per listed
 * table. UploadTable pages rowversion-ordered rows out of replication functions, zips them as
 * schema-bearing XML and sends them in 512 KiB packages; DownloadTable pulls packages back and
 * merges each row through a generated command. Progress, traffic counters and a stop flag live in
 * the static Current, most steps write a SynchronizationLog entry through the shared unitOfWork,
 * and the option row with OptionType_Id 44 holds "1" while a run is active and "0" after it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using IS.DaldeNia.Platform.SyncDB;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Common.Delegates;
using System.ServiceModel;
using IS.DaldeNia.DAL.Common.DaldeNiaServiceReference;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using System.Net.Security;
using System.Net;

namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// Класс синхронизации БД.
    /// </summary>
    public class SyncClient : IDisposable
    {
        #region Поля

        /// <summary>
        /// Upper size of one transfer package: 524288 bytes, which is 512 × 1024. The upload loops
        /// stop after a read shorter than this. The download loops stop after the service returns a
        /// package shorter than this. On the upload side, a payload that is an exact multiple of
        /// this size therefore ends with one extra empty read.
        /// </summary>
        private const int messageMaxSize = 524288;

        /// <summary>
        /// Admin connection opened in the constructor and kept open for the object's lifetime. The
        /// rowversion bound query, the page queries, the merge and delete commands and the
        /// fnCheckActive calls all run on it. The index, generator and document procedures open
        /// their own connections.
        /// </summary>
        private SqlConnection _connection;
        /// <summary>
        /// Service proxy. The constructor creates one, and each attempt of each run method replaces
        /// it twice: once before the ping, and again after a successful ping so the later data
        /// calls get the normal send and receive timeouts instead of the short ping ones.
        /// </summary>
        private DaldeNiaSyncServiceClient _client;
        /// <summary>
        /// Progress reporter cast from the state argument of the run methods. It receives the
        /// summary text only when an attempt ends without connection errors or is the last allowed
        /// attempt. Exceptions inside an attempt are reported by casting state directly.
        /// </summary>
        private ExampleCallback callback;

        #region Настройки клиента
        
        /// <summary>
        /// Адрес конечной точки.
        /// </summary>
        private string Endpoint;

        /// <summary>
        /// Обмен файлами.
        /// </summary>
        private bool _transferFile;
        /// <summary>
        /// Удаление файлов после передачи.
        /// </summary>
        private bool _transferFileDelete;
        /// <summary>
        /// Путь для папки обмена файлами.
        /// </summary>
        private string _pathForFiles;
        /// <summary>
        /// Оптимизация на клиенте.
        /// </summary>
        private bool _clientOptimize;
        /// <summary>
        /// Оптимизация на сервере.
        /// </summary>
        private bool _serverOptimize;
        /// <summary>
        /// Передача на сервер.
        /// </summary>
        private bool _uploadClient;
        /// <summary>
        /// Передача на клиент.
        /// </summary>
        private bool _downloadClient;
        /// <summary>
        /// Использовать view для Download.
        /// </summary>
        private bool _isOptimizeSync;
        /// <summary>
        /// Количество перезапусков.
        /// </summary>
        private int _countRestarts;
        /// <summary>
        /// Не передавать пустые таблицы.
        /// </summary>
        private bool _notTransferEmpty;

        /// <summary>
        /// Download table list: Consts.TablesToDownload when _isOptimizeSync is false,
        /// Consts.TablesToDownloadViews otherwise. Its Count is also part of every progress
        /// denominator and of the final correctness checks, so this choice changes what counts as a
        /// complete run.
        /// </summary>
        public List<string> TablesToDownload 
        { 
            get
            {
                if (_isOptimizeSync == false)
                {
                    return Consts.TablesToDownload;
                }
                else
                {
                    return Consts.TablesToDownloadViews;
                }

            } 
        }
        #endregion

        /// <summary>
        /// Highest rowversion the constructor saw as committed. UploadTable sends only rows with
        /// UpdateTimestamp at or below it, so rows changed after this object was built wait for a
        /// later SyncClient instance.
        /// </summary>
        private long maxVersion;
        /// <summary>
        /// Admin unit of work shared by WriteLog, the run-state option updates and the DAO calls
        /// inside the run methods; Dispose releases it.
        /// </summary>
        private UnitOfWork unitOfWork = UnitOfWork.AsAdmin();

        #endregion

        #region Конструкторы

        /// <summary>
        /// Создать экземпляр класса синхронизации.
        /// </summary>
        /// <param name="endPoint">Адрес конечной точки.</param>
        public SyncClient(string endPoint, bool transferFile, bool transferFileDelete, string pathForFiles, bool clientOptimize, bool serverOptimize, bool uploadClient, bool downloadClient, bool isOptimizeSync, int countRestarts, bool notTransferEmpty)
        {
            //Адрес конечной точки.
            Endpoint = endPoint;

            //Обмен файлами.
            _transferFile = transferFile;
            //Удаление файлов после передачи.
            _transferFileDelete = transferFileDelete;
            //Путь для папки обмена файлами.
            _pathForFiles = pathForFiles;
            //Оптимизация на клиенте.
            _clientOptimize = clientOptimize;
            //Оптимизация на сервере.
            _serverOptimize = serverOptimize;
            //Передача на сервер.
            _uploadClient = uploadClient;
            //Передача на клиент.
            _downloadClient = downloadClient;
            //Использовать view для Download.
            _isOptimizeSync = isOptimizeSync;
            //количества перезапусков
            _countRestarts = countRestarts;
            //Не передавать пустые таблицы
            _notTransferEmpty = notTransferEmpty;

            // The connection is opened before the try block. A failure here is not caught and
            // escapes the constructor, unlike failures in the service setup below.
            _connection = new SqlConnection(UnitOfWorkBase.BuildAdminConnectionString());
            _connection.Open();
            // MIN_ACTIVE_ROWVERSION returns the lowest rowversion still held by an open
            // transaction, or the next value to be issued when none is open. Subtracting 1 gives
            // the largest value at or below which every row is committed. For example, a result of
            // 5001 gives maxVersion 5000, and a row stamped 5001 by an unfinished transaction is
            // left for a later run.
            maxVersion = (long)new SqlCommand("SELECT CAST(MIN_ACTIVE_ROWVERSION() AS bigint)", _connection).ExecuteScalar() - 1;

            try
            {
                // Builds the proxy from the named endpoint configuration but with the address
                // passed in, so the configured binding is reused against whatever server the
                // caller names.
                _client = new DaldeNiaSyncServiceClient("WSHttpBinding_IDaldeNiaSyncService", endPoint);
                // A fresh non-admin unit of work reads option 41 for the current inspectorate.
                // When its value is "1", the HTTPS transport element of the binding switches to
                // Negotiate authentication. The casts assume the binding is a CustomBinding that
                // holds an HttpsTransportBindingElement.
                if (new OptionDAO(new UnitOfWork(false)).Get(Current.Inspectorate_Id, 41).ValueData == "1")
                {
                    ((HttpsTransportBindingElement)((CustomBinding)_client.Endpoint.Binding).Elements.Where(x => x is HttpsTransportBindingElement).FirstOrDefault()).AuthenticationScheme = System.Net.AuthenticationSchemes.Negotiate;
                }

                // ServicePointManager's callback is process-wide, so this setting applies to every
                // HTTPS connection in the process, not just this proxy. A server certificate is
                // accepted only when SslPolicyErrors reports none.
                ServicePointManager.ServerCertificateValidationCallback =
                    delegate(object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
                    {
                        return errors == SslPolicyErrors.None;
                    };
                // User name credentials come from the static Current login. With ChainTrust, the
                // service certificate must chain to a trusted root.
                _client.ClientCredentials.UserName.UserName = Current.Login;
                _client.ClientCredentials.UserName.Password = Current.Password;
                _client.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;
            }
            catch (Exception ex)
            {
                // A setup failure clears the running flag and is only logged; the object is still
                // constructed. Each run method builds its own proxy again before contacting the
                // server.
                Current.SyncronizeNow = false;
                WriteLog("Ошибка при создании связи с сервисом. " + ex.GetFullMessage(), SynchronizationLogTypeConsts.SystemMessage, Current.Inspectorate_Id);
            }

            // With file exchange on, the OUT and IN subfolders are created here. UploadFiles reads
            // from OUT and DownloadFiles writes to IN, and each of them only logs when its folder
            // is missing.
            if (_transferFile)
            {
                if (!System.IO.Directory.Exists(_pathForFiles + @"\OUT"))
                {
                    System.IO.Directory.CreateDirectory(_pathForFiles + @"\OUT");
                }
                if (!System.IO.Directory.Exists(_pathForFiles + @"\IN"))
                {
                    System.IO.Directory.CreateDirectory(_pathForFiles + @"\IN");
                }
            }

        }

        #endregion


        #region Методы

        #region Методы обмена данными
        /// <summary>
        /// Standard exchange run. It sets the run-state option, then makes up to _countRestarts
        /// attempts: connect, check versions, upload changed rows of Consts.TablesToUpload (isFull
        /// false) and download TablesToDownload incrementally. After the downloads it rebuilds
        /// indexes and fills special documents. Every exit goes through the finally block,
        /// including the early returns when Current.SyncronizeNow turns false, and that block
        /// clears the flag and the option. The outer catch here swallows errors without reporting
        /// them.
        /// </summary>
        public void StandartSyncronize(object state)
        {
            try
            {
                // Marks a run as active by setting ValueData "1" on the option with OptionType_Id
                // 44. Single throws when more than one such option exists; that exception reaches
                // the outer catch, so no attempt runs, but finally still resets the option.
                Option currentOptionForSync = new Option();
                OptionDAO optionDAO = new OptionDAO(unitOfWork);

                if (optionDAO.GetAll().Any(x => x.OptionType_Id == 44))
                {
                    optionDAO.GetAll().Where(x => x.OptionType_Id == 44).Single().ValueData = "1";
                }
                else
                {
                    // When no option exists, a new one is added with its OptionType looked up by
                    // Id 44 and no inspectorate. FirstOrDefault leaves OptionType null if that
                    // type row is missing.
                    currentOptionForSync.OptionType = unitOfWork.DbSet<OptionType>().FirstOrDefault(x => x.Id == 44);
                    currentOptionForSync.ValueData = "1";
                    currentOptionForSync.Inspectorate = null;
                    optionDAO.Add(currentOptionForSync);
                }
                // The flag is saved before any network work. The finally block later writes "0"
                // using SaveChangesWithoutCheck.
                unitOfWork.SaveChanges();

                // Counts connection-type failures in the current attempt. Its value at the end of
                // an attempt decides whether another attempt follows.
                int countConnectionErrors = 0;
                // Attempt 1 always runs. Attempts 2 to _countRestarts run only while the previous
                // attempt left connection errors. With _countRestarts = 3, a timeout on attempt 1
                // and a clean attempt 2, attempt 3 breaks out at once. A value of 0 or less runs
                // no attempt, but the option is still set and reset.
                for (int i = 1; i <= _countRestarts; i++)
                {
                    try
                    {
                        // This test reads the count left by the previous attempt; the count is
                        // reset only after the test.
                        if (i != 1 && countConnectionErrors == 0)
                        {
                            break;
                        }

                        // Each attempt builds a new proxy with the same option-41, certificate and
                        // credential setup as the constructor, so no proxy from a failed attempt
                        // is reused.
                        _client = new DaldeNiaSyncServiceClient("WSHttpBinding_IDaldeNiaSyncService", Endpoint);
                        if (new OptionDAO(new UnitOfWork(false)).Get(Current.Inspectorate_Id, 41).ValueData == "1")
                        {
                            ((HttpsTransportBindingElement)((CustomBinding)_client.Endpoint.Binding).Elements.Where(x => x is HttpsTransportBindingElement).FirstOrDefault()).AuthenticationScheme = System.Net.AuthenticationSchemes.Negotiate;
                        }
                        ServicePointManager.ServerCertificateValidationCallback =
                        delegate(object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
                        {
                            return errors == SslPolicyErrors.None;
                        };
                        _client.ClientCredentials.UserName.UserName = Current.Login;
                        _client.ClientCredentials.UserName.Password = Current.Password;
                        _client.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;

                        // Reset after the break test so that this attempt's tally starts at zero.
                        countConnectionErrors = 0;
                        // Retries wait one minute before contacting the server again. The wait
                        // blocks the calling thread; with three failing attempts out of three, the
                        // run spends two minutes waiting.
                        if (i != 1)
                        {
                            System.Threading.Thread.Sleep(TimeSpan.FromMinutes(1));
                        }

                        // Publishes a fresh attempt in the static Current: running flag on,
                        // percentage and both traffic counters (in KB) zeroed. UploadTable and
                        // DownloadTable add to the counters, and the table loops poll the flag to
                        // stop early.
                        Current.SyncronizeNow = true;
                        Current.PercentSyncronize = 0;
                        Current.TrafficDownload = 0;
                        Current.TrafficUpload = 0;

                        // state must be an ExampleCallback; the summary for this attempt is sent
                        // through it.
                        callback = (ExampleCallback)state;

                        // Reads the inspectorate id, inspector name and inspectorate code once, so
                        // every service call and log entry of this attempt uses the same values.
                        long CurrentInspectorate_Id = Current.Inspectorate_Id;
                        string CurrentInspectorateName = Current.Inspector.FullName;
                        int CurrentInspectorateCode = Current.InspectorateCode;
                        string checkVersionAnswer = "";
                        // Normal send and receive timeouts, kept aside while the binding
                        // temporarily uses the shorter ping timeouts.
                        TimeSpan tempSendTimeout = SyncClientConsts.SendTimeout;
                        TimeSpan tempReceiveTimeout = SyncClientConsts.ReceiveTimeout;

                        // Applies the configured open and close timeouts to this proxy before the
                        // ping.
                        _client.Endpoint.Binding.OpenTimeout = SyncClientConsts.OpenTimeout;
                        _client.Endpoint.Binding.CloseTimeout = SyncClientConsts.CloseTimeout;
                        try
                        {
                            // Short ping timeouts, so an unreachable server is detected quickly
                            // instead of after the long data timeouts.
                            _client.Endpoint.Binding.SendTimeout = SyncClientConsts.PingSendTimeout;
                            _client.Endpoint.Binding.ReceiveTimeout = SyncClientConsts.PingReceiveTimeout;
                            bool result = false;
                            string errorInConnect = "";
                            try
                            {
                                // Any exception from Ping, whether timeout, communication or
                                // other, counts as one connection error, and its full message is
                                // kept for the log. A Ping that returns false without throwing
                                // adds no error.
                                result = _client.Ping();
                            }
                            catch (TimeoutException ex)
                            {
                                countConnectionErrors++;
                                errorInConnect = ex.GetFullMessage();
                            }
                            catch (CommunicationException ex)
                            {
                                countConnectionErrors++;
                                errorInConnect = ex.GetFullMessage();
                            }
                            catch (Exception ex)
                            {
                                countConnectionErrors++;
                                errorInConnect = ex.GetFullMessage();
                            }
                            // After a positive ping, the proxy is rebuilt and given the normal
                            // send and receive timeouts for the long data calls that follow.
                            if (result)
                            {
                                _client = new DaldeNiaSyncServiceClient("WSHttpBinding_IDaldeNiaSyncService", Endpoint);
                                ServicePointManager.ServerCertificateValidationCallback =
                                delegate(object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
                                {
                                    return errors == SslPolicyErrors.None;
                                };
                                _client.ClientCredentials.UserName.UserName = Current.Login;
                                _client.ClientCredentials.UserName.Password = Current.Password;
                                _client.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;
                                if (new OptionDAO(new UnitOfWork(false)).Get(Current.Inspectorate_Id, 41).ValueData == "1")
                                {
                                    ((HttpsTransportBindingElement)((CustomBinding)_client.Endpoint.Binding).Elements.Where(x => x is HttpsTransportBindingElement).FirstOrDefault()).AuthenticationScheme = System.Net.AuthenticationSchemes.Negotiate;
                                }
                                _client.Endpoint.Binding.SendTimeout = tempSendTimeout;
                                _client.Endpoint.Binding.ReceiveTimeout = tempReceiveTimeout;
                            }
                            // Only an error-free ping leads to file exchange and the version
                            // checks. Otherwise the timeouts are restored, the error is logged,
                            // and checkVersionAnswer gets a text containing "Ошибка при", which
                            // later routes the failure log to the connection-error type.
                            if (countConnectionErrors == 0)
                            {
                                // Files are exchanged before the version check, so they move even
                                // when the database versions later turn out to differ. Both file
                                // methods catch and log their own errors, so they add nothing to
                                // countConnectionErrors.
                                if (_transferFile)
                                {
                                    UploadFiles(CurrentInspectorate_Id);
                                    DownloadFiles(CurrentInspectorate_Id);
                                }
                                // Reads the local version record. Its Version, RegionCode and
                                // InspectorateCode go to CheckVersion, and an empty answer is the
                                // only result that lets the data phases run.
                                DbVersion version = new DbVersionDAO(unitOfWork).Get();
                                try
                                {
                                    checkVersionAnswer = _client.CheckVersion(CurrentInspectorate_Id, CurrentInspectorateCode, CurrentInspectorateName,
                                                                              version.Version, version.RegionCode, version.InspectorateCode);
                                    WriteLog("Соединение с сервером установлено", SynchronizationLogTypeConsts.ActionUpload, CurrentInspectorate_Id);
                                }
                                catch (TimeoutException ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                catch (CommunicationException ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                catch (Exception ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                // Second compatibility check: the service version string with its
                                // dots removed must equal the local version number as text. For
                                // example, service "1.2.3" becomes "123" and passes only if
                                // version.Version is 123. A mismatch replaces any CheckVersion
                                // answer with the outdated-service text.
                                string serviceVersion = "";
                                try
                                {
                                    serviceVersion = _client.GetServiceVersion();
                                    if (serviceVersion.Replace(".", "") != version.Version.ToString())
                                    {
                                        checkVersionAnswer = "Устаревшая версия сервиса обмена. Версия программы: " + (version.Version.FormatDbVersion()) + ", версия сервиса: " + (serviceVersion.FormatDbVersionString());
                                    }
                                }
                                catch (TimeoutException ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                catch (System.ServiceModel.CommunicationException ex)
                                {
                                    // A CommunicationException from GetServiceVersion is treated
                                    // as a service too old to offer that call. It counts as a
                                    // connection error and also sets a version text naming the
                                    // required version.
                                    countConnectionErrors++;
                                    checkVersionAnswer = "Устаревшая версия сервиса обмена. Требуется версия сервиса " + (version.Version.FormatDbVersion()) + " .";
                                    errorInConnect = "Устаревшая версия сервиса обмена. Требуется версия сервиса " + (version.Version.FormatDbVersion()) + " ." + ex.GetFullMessage();
                                }
                                catch (Exception ex)
                                {
                                    // Other failures of GetServiceVersion are kept in
                                    // errorInConnect, but they add no error and set no answer, so
                                    // the data phases can still run.
                                    errorInConnect = ex.GetFullMessage();
                                }
                            }
                            else
                            {
                                // This proxy still carries the ping timeouts, so the normal values
                                // are restored before the failure is logged.
                                _client.Endpoint.Binding.SendTimeout = tempSendTimeout;
                                _client.Endpoint.Binding.ReceiveTimeout = tempReceiveTimeout;
                                WriteLog("Ошибка при соединении. " + errorInConnect, SynchronizationLogTypeConsts.ErrorConnectionUpload, CurrentInspectorate_Id);
                                checkVersionAnswer = "Ошибка при соединении. ";
                            }
                        }
                        catch (Exception ex)
                        {
                            // An unexpected failure while starting restores the timeouts, counts
                            // one connection error, clears the running flag and sets an answer
                            // containing "Ошибка при", so no data moves on this attempt. The next
                            // attempt sets the flag to true again.
                            _client.Endpoint.Binding.SendTimeout = tempSendTimeout;
                            _client.Endpoint.Binding.ReceiveTimeout = tempReceiveTimeout;
                            countConnectionErrors++;
                            WriteLog("Ошибка при начале обмена. " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorConnectionUpload, CurrentInspectorate_Id);
                            Current.SyncronizeNow = false;
                            checkVersionAnswer = "Ошибка при начале обмена. ";
                        }

                        // Data moves only when both version checks left no text and no connection
                        // error occurred.
                        if (checkVersionAnswer == "" && countConnectionErrors == 0)
                        {
                            // errorsIsExist records a connection failure during upload so that
                            // download is skipped. acceptTables counts the tables for which
                            // UploadTable returned 1.
                            bool errorsIsExist = false;
                            int acceptTables = 0;

                            #region Передача данных
                            // Uploads each table in Consts.TablesToUpload order with isFull false,
                            // so only rows above the version mark that the server reports for the
                            // table are sent.
                            if (_uploadClient)
                            {
                                WriteLog("Начало передачи данных.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                int acceptTablesInUpload = 0;
                                foreach (string tableName in Consts.TablesToUpload)
                                {
                                    // Polling the flag lets the run stop between tables whenever
                                    // Current.SyncronizeNow is cleared. The return leaves the
                                    // whole method, skipping the summary and any further attempt,
                                    // but finally still resets the option.
                                    if (!Current.SyncronizeNow)
                                    {
                                        return;
                                    }

                                    int countConnectionErrorsInTable = 0;
                                    // UploadTable returns 1 for a table it sent successfully and 0
                                    // otherwise, and reports connection failures through the out
                                    // parameter.
                                    acceptTablesInUpload = UploadTable(tableName, false, CurrentInspectorate_Id, out countConnectionErrorsInTable);
                                    countConnectionErrors += countConnectionErrorsInTable;
                                    acceptTables += acceptTablesInUpload;
                                    // Progress is completed tables over the tables of both
                                    // directions, using integer division. With 10 upload and 15
                                    // download tables, 4 uploaded tables give 4 × 100 / 25 = 16
                                    // percent.
                                    Current.PercentSyncronize = (acceptTables * 100) / (Consts.TablesToUpload.Count + TablesToDownload.Count);
                                    // A connection error in one table stops the remaining uploads
                                    // and, through errorsIsExist, the whole download phase of this
                                    // attempt.
                                    if (countConnectionErrorsInTable > 0)
                                    {
                                        errorsIsExist = true;
                                        break;
                                    }
                                }
                                // The finish is logged as correct only when every upload table
                                // returned 1. Otherwise the entry counts the failed tables, for
                                // example 10 − 7 = 3. Tables never reached because of a break also
                                // count as failed.
                                WriteLog("Передача данных на сервер завершена " + (acceptTables == Consts.TablesToUpload.Count ? "корректно." : "с ошибками в " + (Consts.TablesToUpload.Count - acceptTables).ToString() + " таблицах."), acceptTables == Consts.TablesToUpload.Count ? SynchronizationLogTypeConsts.SystemMessage : SynchronizationLogTypeConsts.ErrorActionUpload, CurrentInspectorate_Id);
                                try
                                {
                                    // Tells the service the upload phase ended and whether it was
                                    // complete. Only communication or timeout failures of this
                                    // call count as connection errors; other failures are ignored.
                                    _client.UploadFinish(CurrentInspectorate_Id, CurrentInspectorateCode, CurrentInspectorateName, (acceptTables == Consts.TablesToUpload.Count ? true : false));
                                }
                                catch (Exception ex)
                                {

                                    if (ex is System.ServiceModel.CommunicationException || ex is System.TimeoutException)
                                    {
                                        countConnectionErrors++;
                                    }
                                }
                            }
                            else
                            {
                                // With upload disabled, every upload table is treated as accepted,
                                // so the percentages and the final correctness check can still
                                // reach their totals.
                                WriteLog("Передача данных отключена.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                acceptTables = Consts.TablesToUpload.Count;
                            }
                            #endregion

                            #region Приём данных
                            // Download phase. It is skipped entirely when an upload table hit a
                            // connection error, leaving acceptTablesInDownload at 0 and making the
                            // run report errors.
                            int acceptTablesInDownload = 0;
                            if (_downloadClient)
                            {
                                if (!errorsIsExist)
                                {
                                    WriteLog("Начало приема данных.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                    int result = 0;
                                    // Each table is downloaded incrementally (isFull false,
                                    // regionOnly false), starting after the highest
                                    // ReplicateTimestamp already stored locally.
                                    foreach (string tableName in TablesToDownload)
                                    {
                                        if (!Current.SyncronizeNow)
                                        {
                                            return;
                                        }

                                        int countConnectionErrorsInTable = 0;
                                        result = DownloadTable(tableName, false, false, CurrentInspectorate_Id, CurrentInspectorateCode, out countConnectionErrorsInTable);
                                        countConnectionErrors += countConnectionErrorsInTable;
                                        acceptTablesInDownload += result;
                                        // Download progress is added to the upload count over the
                                        // same denominator. With all 10 uploads done and 5 of 15
                                        // downloads, (10 + 5) × 100 / 25 = 60 percent.
                                        Current.PercentSyncronize = ((acceptTables + acceptTablesInDownload) * 100) / (Consts.TablesToUpload.Count + TablesToDownload.Count);
                                        if (countConnectionErrorsInTable > 0)
                                        {
                                            errorsIsExist = true;
                                            break;
                                        }
                                    }
                                    // The sync date is recorded after the loop even when some
                                    // tables failed or the loop broke off.
                                    new InspectorateSyncDAO(unitOfWork).UpdateDateSync(DateTime.Now);
                                    WriteLog("Приём данных с сервера завершен " + (acceptTablesInDownload == TablesToDownload.Count ? "корректно." : "с ошибками в " + (TablesToDownload.Count - acceptTablesInDownload).ToString() + " таблицах."), acceptTablesInDownload == TablesToDownload.Count ? SynchronizationLogTypeConsts.SystemMessage : SynchronizationLogTypeConsts.ErrorActionDownload, CurrentInspectorate_Id);
                                    try
                                    {
                                        // Reports the end of the download phase and whether all
                                        // tables arrived. The last argument is an empty string in
                                        // every run method.
                                        _client.DownloadFinish(CurrentInspectorate_Id, CurrentInspectorateCode, CurrentInspectorateName, (acceptTablesInDownload == TablesToDownload.Count ? true : false), "");
                                    }
                                    catch (Exception ex)
                                    {
                                        if (ex is System.ServiceModel.CommunicationException || ex is System.TimeoutException)
                                        {
                                            countConnectionErrors++;
                                        }
                                    }

                                    // Checked again after the finish call; a stopped run skips the
                                    // index rebuild and the special-document procedure.
                                    if (!Current.SyncronizeNow)
                                    {
                                        return;
                                    }

                                    // Both procedures run on their own connections with no command
                                    // timeout, after the downloaded data has been merged.
                                    RebuildIndexes(); // Перестроить индексы
                                    FillCarSetSpecialDocuments();
                                }
                            }
                            else
                            {
                                WriteLog("Приём данных отключен.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                acceptTablesInDownload = TablesToDownload.Count;
                            }
                            #endregion

                            // Calls fnCheckActive for this inspectorate and casts the bit result
                            // to bool. A false result adds a note about operations linked to
                            // inactive operations to the summary.
                            bool isActive = ((bool)(new SqlCommand("Select [dbo].[fnCheckActive]('" + CurrentInspectorate_Id.ToString() + "') as bit", _connection)).ExecuteScalar());
                            // The summary is sent only when this attempt had no connection errors
                            // or is the last allowed one; otherwise the loop retries without
                            // telling the caller. The run counts as correct when the accepted
                            // upload and download tables add up to the sizes of both lists.
                            if (countConnectionErrors == 0 || i == _countRestarts)
                            {
                                if (isActive)
                                    callback.Invoke("Обмен данными был завершен" + ((acceptTables + acceptTablesInDownload == Consts.TablesToUpload.Count + TablesToDownload.Count) ? " корректно." : " с ошибками.") + "Передано: " + (Current.TrafficUpload.ToString()) + "Kb, Загружено: " + (Current.TrafficDownload.ToString()) + "Kb.");
                                else
                                    callback.Invoke("Обмен данными был завершен" + ((acceptTables + acceptTablesInDownload == Consts.TablesToUpload.Count + TablesToDownload.Count) ? " корректно." : " с ошибками.") + "Передано: " + (Current.TrafficUpload.ToString()) + "Kb, Загружено: " + (Current.TrafficDownload.ToString()) + "Kb. В базе появились операции, привязанные к неактивным операциям. Посмотрите реестр операций.");
                            }
                        }
                        else
                        {
                            // A failed pre-check is classified by its text. Answers without
                            // "Ошибка при" come from CheckVersion or the version comparison and
                            // are logged as incompatibility; the rest are logged as connection
                            // errors.
                            if (checkVersionAnswer.IndexOf("Ошибка при") == -1)
                            {
                                WriteLog("Передача данных невозможна. Несоответствие версий баз данных. " + checkVersionAnswer, SynchronizationLogTypeConsts.ErrorIncompatibility, CurrentInspectorate_Id);
                            }
                            else
                            {
                                WriteLog("Ошибка соединения с сервером. ", SynchronizationLogTypeConsts.ErrorConnectionUpload, CurrentInspectorate_Id);
                            }
                        }
                    }
                    catch (System.Threading.ThreadAbortException taex)
                    {

                    }
                    catch (Exception ex)
                    {
                        ((ExampleCallback)state).Invoke("Произошла ошибка при обмене данными. " + ex.Message);
                    }
                }
            }
            catch (System.Threading.ThreadAbortException taex)
            {

            }
            catch (Exception ex)
            {

            }
            finally
            {
                // Runs on every exit: clears the running flag and writes "0" to the option with
                // OptionType_Id 44, creating the option if it is missing, then saves without the
                // usual checks.
                Current.SyncronizeNow = false;

                Option currentOptionForSync = new Option();
                OptionDAO optionDAO = new OptionDAO(unitOfWork);

                if (optionDAO.GetAll().Any(x => x.OptionType_Id == 44))
                {
                    optionDAO.GetAll().Where(x => x.OptionType_Id == 44).Single().ValueData = "0";
                }
                else
                {
                    currentOptionForSync.OptionType = unitOfWork.DbSet<OptionType>().FirstOrDefault(x => x.Id == 44);
                    currentOptionForSync.ValueData = "0";
                    currentOptionForSync.Inspectorate = null;
                    optionDAO.Add(currentOptionForSync);
                }
                unitOfWork.SaveChangesWithoutCheck();
            }
        }

        /// <summary>
        /// Same attempt loop, ping, version checks and phase order as StandartSyncronize. The only
        /// data difference is that uploads use isFull true, so every row up to maxVersion is paged
        /// out again, while downloads stay incremental with regionOnly false. The summary wording
        /// uses Синхронизация instead of Обмен данными.
        /// </summary>
        public void RegionSyncronize(object state)
        {
            try
            {
                // Sets the run-state option to "1" the same way as StandartSyncronize. If this
                // fails, the outer catch swallows the error and only the finally block runs.
                Option currentOptionForSync = new Option();
                OptionDAO optionDAO = new OptionDAO(unitOfWork);

                if (optionDAO.GetAll().Any(x => x.OptionType_Id == 44))
                {
                    optionDAO.GetAll().Where(x => x.OptionType_Id == 44).Single().ValueData = "1";
                }
                else
                {
                    currentOptionForSync.OptionType = unitOfWork.DbSet<OptionType>().FirstOrDefault(x => x.Id == 44);
                    currentOptionForSync.ValueData = "1";
                    currentOptionForSync.Inspectorate = null;
                    optionDAO.Add(currentOptionForSync);
                }
                unitOfWork.SaveChanges();

                // Per-attempt connection error count. The break test at the top of each later
                // attempt reads the value left by the previous attempt.
                int countConnectionErrors = 0;
                // Attempts run from 1 to _countRestarts. After a clean attempt, the loop ends at
                // the next pass.
                for (int i = 1; i <= _countRestarts; i++)
                {
                    try
                    {
                        if (i != 1 && countConnectionErrors == 0)
                        {
                            break;
                        }

                        // New proxy for this attempt. Option 41 decides Negotiate authentication,
                        // and the certificate and credential setup matches the constructor.
                        _client = new DaldeNiaSyncServiceClient("WSHttpBinding_IDaldeNiaSyncService", Endpoint);
                        if (new OptionDAO(new UnitOfWork(false)).Get(Current.Inspectorate_Id, 41).ValueData == "1")
                        {
                            ((HttpsTransportBindingElement)((CustomBinding)_client.Endpoint.Binding).Elements.Where(x => x is HttpsTransportBindingElement).FirstOrDefault()).AuthenticationScheme = System.Net.AuthenticationSchemes.Negotiate;
                        }
                        ServicePointManager.ServerCertificateValidationCallback =
                        delegate(object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
                        {
                            return errors == SslPolicyErrors.None;
                        };
                        _client.ClientCredentials.UserName.UserName = Current.Login;
                        _client.ClientCredentials.UserName.Password = Current.Password;
                        _client.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;

                        countConnectionErrors = 0;
                        // A one-minute pause comes before every retry, never before the first
                        // attempt.
                        if (i != 1)
                        {
                            System.Threading.Thread.Sleep(TimeSpan.FromMinutes(1));
                        }

                        // Resets the shared progress state. UploadTable and DownloadTable add to
                        // the traffic counters as packages move.
                        Current.SyncronizeNow = true;
                        Current.PercentSyncronize = 0;
                        Current.TrafficDownload = 0;
                        Current.TrafficUpload = 0;

                        // Identity values are read once per attempt and reused by every call and
                        // log entry below.
                        long CurrentInspectorate_Id = Current.Inspectorate_Id;
                        string CurrentInspectorateName = Current.Inspector.FullName;
                        int CurrentInspectorateCode = Current.InspectorateCode;
                        callback = (ExampleCallback)state;
                        string checkVersionAnswer = "";
                        TimeSpan tempSendTimeout = SyncClientConsts.SendTimeout;
                        TimeSpan tempReceiveTimeout = SyncClientConsts.ReceiveTimeout;

                        _client.Endpoint.Binding.OpenTimeout = SyncClientConsts.OpenTimeout;
                        _client.Endpoint.Binding.CloseTimeout = SyncClientConsts.CloseTimeout;
                        try
                        {
                            // Short ping timeouts while probing the server.
                            _client.Endpoint.Binding.SendTimeout = SyncClientConsts.PingSendTimeout;
                            _client.Endpoint.Binding.ReceiveTimeout = SyncClientConsts.PingReceiveTimeout;
                            bool result = false;
                            string errorInConnect = "";
                            try
                            {
                                // Every exception from Ping counts as a connection error. A false
                                // result without an exception leaves the count at zero.
                                result = _client.Ping();
                            }
                            catch (TimeoutException ex)
                            {
                                countConnectionErrors++;
                                errorInConnect = ex.GetFullMessage();
                            }
                            catch (System.ServiceModel.CommunicationException ex)
                            {
                                countConnectionErrors++;
                                errorInConnect = ex.GetFullMessage();
                            }
                            catch (Exception ex)
                            {
                                countConnectionErrors++;
                                errorInConnect = ex.GetFullMessage();
                            }
                            // A successful ping replaces the proxy with one that uses the normal
                            // timeouts saved in tempSendTimeout and tempReceiveTimeout.
                            if (result)
                            {
                                _client = new DaldeNiaSyncServiceClient("WSHttpBinding_IDaldeNiaSyncService", Endpoint);
                                ServicePointManager.ServerCertificateValidationCallback =
                                delegate(object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
                                {
                                    return errors == SslPolicyErrors.None;
                                };
                                _client.ClientCredentials.UserName.UserName = Current.Login;
                                _client.ClientCredentials.UserName.Password = Current.Password;
                                _client.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;
                                if (new OptionDAO(new UnitOfWork(false)).Get(Current.Inspectorate_Id, 41).ValueData == "1")
                                {
                                    ((HttpsTransportBindingElement)((CustomBinding)_client.Endpoint.Binding).Elements.Where(x => x is HttpsTransportBindingElement).FirstOrDefault()).AuthenticationScheme = System.Net.AuthenticationSchemes.Negotiate;
                                }
                                _client.Endpoint.Binding.SendTimeout = tempSendTimeout;
                                _client.Endpoint.Binding.ReceiveTimeout = tempReceiveTimeout;
                            }
                            // Runs only after a clean ping: file exchange if enabled, then
                            // CheckVersion and the service version comparison.
                            if (countConnectionErrors == 0)
                            {
                                if (_transferFile)
                                {
                                    UploadFiles(CurrentInspectorate_Id);
                                    DownloadFiles(CurrentInspectorate_Id);
                                }
                                DbVersion version = new DbVersionDAO(unitOfWork).Get();
                                try
                                {
                                    // CheckVersion returns text. An empty string lets the data
                                    // phases run; any other text blocks them and is logged as
                                    // incompatibility.
                                    checkVersionAnswer = _client.CheckVersion(CurrentInspectorate_Id, CurrentInspectorateCode, CurrentInspectorateName,
                                                                              version.Version, version.RegionCode, version.InspectorateCode);
                                    WriteLog("Соединение с сервером установлено", SynchronizationLogTypeConsts.ActionUpload, CurrentInspectorate_Id);
                                }
                                catch (TimeoutException ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                catch (System.ServiceModel.CommunicationException ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                catch (Exception ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                string serviceVersion = "";
                                try
                                {
                                    serviceVersion = _client.GetServiceVersion();
                                    // Same comparison as in StandartSyncronize: dots are removed
                                    // from the service version, and the result must equal the
                                    // local number written as text.
                                    if (serviceVersion.Replace(".", "") != version.Version.ToString())
                                    {
                                        checkVersionAnswer = "Устаревшая версия сервиса обмена. Версия программы: " + (version.Version.FormatDbVersion()) + ", версия сервиса: " + (serviceVersion.FormatDbVersionString());
                                    }
                                }
                                catch (TimeoutException ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                catch (System.ServiceModel.CommunicationException ex)
                                {
                                    // The service cannot answer GetServiceVersion, so it is
                                    // treated as outdated; the error is counted and the version
                                    // text blocks the data phases.
                                    countConnectionErrors++;
                                    checkVersionAnswer = "Устаревшая версия сервиса обмена. Требуется версия сервиса " + (version.Version.FormatDbVersion()) + " .";
                                    errorInConnect = "Устаревшая версия сервиса обмена. Требуется версия сервиса " + (version.Version.FormatDbVersion()) + " ." + ex.GetFullMessage();
                                }
                                catch (Exception ex)
                                {
                                    errorInConnect = ex.GetFullMessage();
                                }
                            }
                            else
                            {
                                // The ping failed: the normal timeouts are restored, the collected
                                // message is logged, and the answer text marks this as a
                                // connection error.
                                _client.Endpoint.Binding.SendTimeout = tempSendTimeout;
                                _client.Endpoint.Binding.ReceiveTimeout = tempReceiveTimeout;
                                WriteLog("Ошибка при соединении. " + errorInConnect, SynchronizationLogTypeConsts.ErrorConnectionUpload, CurrentInspectorate_Id);
                                checkVersionAnswer = "Ошибка при соединении. ";
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any other failure during start-up counts as a connection error and
                            // clears the running flag until the next attempt.
                            _client.Endpoint.Binding.SendTimeout = tempSendTimeout;
                            _client.Endpoint.Binding.ReceiveTimeout = tempReceiveTimeout;
                            countConnectionErrors++;
                            WriteLog("Ошибка при начале обмена. " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorConnectionUpload, CurrentInspectorate_Id);
                            Current.SyncronizeNow = false;
                            checkVersionAnswer = "Ошибка при начале обмена. ";
                        }

                        // Continues only with an empty answer and no connection errors.
                        if (checkVersionAnswer == "" && countConnectionErrors == 0)
                        {
                            bool errorsIsExist = false;
                            int acceptTables = 0;

                            #region Передача данных
                            // Upload phase, run before download as in StandartSyncronize.
                            if (_uploadClient)
                            {
                                WriteLog("Начало передачи данных.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                int acceptTablesInUpload = 0;
                                foreach (string tableName in Consts.TablesToUpload)
                                {
                                    if (!Current.SyncronizeNow)
                                    {
                                        return;
                                    }

                                    int countConnectionErrorsInTable = 0;
                                    // isFull true makes UploadTable ignore the server's version
                                    // mark and page out every row up to maxVersion; this is the
                                    // only data difference from StandartSyncronize.
                                    acceptTablesInUpload = UploadTable(tableName, true, CurrentInspectorate_Id, out countConnectionErrorsInTable);
                                    countConnectionErrors += countConnectionErrorsInTable;
                                    acceptTables += acceptTablesInUpload;
                                    // Upload progress over both lists, as in StandartSyncronize.
                                    Current.PercentSyncronize = (acceptTables * 100) / (Consts.TablesToUpload.Count + TablesToDownload.Count);
                                    if (countConnectionErrorsInTable > 0)
                                    {
                                        errorsIsExist = true;
                                        break;
                                    }
                                }
                                // An error entry is written when fewer upload tables returned 1
                                // than the list holds.
                                WriteLog("Передача данных на сервер завершена " + (acceptTables == Consts.TablesToUpload.Count ? "корректно." : "с ошибками в " + (Consts.TablesToUpload.Count - acceptTables).ToString() + " таблицах."), acceptTables == Consts.TablesToUpload.Count ? SynchronizationLogTypeConsts.SystemMessage : SynchronizationLogTypeConsts.ErrorActionUpload, CurrentInspectorate_Id);
                                try
                                {
                                    // UploadFinish is told whether all upload tables succeeded;
                                    // only connection-type failures of this call are counted.
                                    _client.UploadFinish(CurrentInspectorate_Id, CurrentInspectorateCode, CurrentInspectorateName, (acceptTables == Consts.TablesToUpload.Count ? true : false));
                                }
                                catch (Exception ex)
                                {

                                    if (ex is System.ServiceModel.CommunicationException || ex is System.TimeoutException)
                                    {
                                        countConnectionErrors++;
                                    }
                                }
                            }
                            else
                            {
                                WriteLog("Передача данных отключена.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                acceptTables = Consts.TablesToUpload.Count;
                            }
                            #endregion

                            #region Приём данных
                            int acceptTablesInDownload = 0;
                            if (_downloadClient)
                            {
                                // Download runs only if no upload table hit a connection error.
                                if (!errorsIsExist)
                                {
                                    WriteLog("Начало приема данных.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                    int result = 0;
                                    foreach (string tableName in TablesToDownload)
                                    {
                                        if (!Current.SyncronizeNow)
                                        {
                                            return;
                                        }

                                        int countConnectionErrorsInTable = 0;
                                        // Downloads stay incremental here (isFull false,
                                        // regionOnly false) even though the upload was full.
                                        result = DownloadTable(tableName, false, false, CurrentInspectorate_Id, CurrentInspectorateCode, out countConnectionErrorsInTable);
                                        countConnectionErrors += countConnectionErrorsInTable;
                                        acceptTablesInDownload += result;
                                        Current.PercentSyncronize = ((acceptTables + acceptTablesInDownload) * 100) / (Consts.TablesToUpload.Count + TablesToDownload.Count);
                                        if (countConnectionErrorsInTable > 0)
                                        {
                                            errorsIsExist = true;
                                            break;
                                        }
                                    }
                                    // The sync date is updated after the download loop whatever
                                    // its outcome.
                                    new InspectorateSyncDAO(unitOfWork).UpdateDateSync(DateTime.Now);
                                    WriteLog("Приём данных с сервера завершен " + (acceptTablesInDownload == TablesToDownload.Count ? "корректно." : "с ошибками в " + (TablesToDownload.Count - acceptTablesInDownload).ToString() + " таблицах."), acceptTablesInDownload == TablesToDownload.Count ? SynchronizationLogTypeConsts.SystemMessage : SynchronizationLogTypeConsts.ErrorActionDownload, CurrentInspectorate_Id);
                                    try
                                    {
                                        _client.DownloadFinish(CurrentInspectorate_Id, CurrentInspectorateCode, CurrentInspectorateName, (acceptTablesInDownload == TablesToDownload.Count ? true : false), "");
                                    }
                                    catch (Exception ex)
                                    {
                                        if (ex is System.ServiceModel.CommunicationException || ex is System.TimeoutException)
                                        {
                                            countConnectionErrors++;
                                        }
                                    }

                                    // A stop requested by the time the download finish returns
                                    // skips the post-processing procedures.
                                    if (!Current.SyncronizeNow)
                                    {
                                        return;
                                    }

                                    // Post-processing on separate connections: index rebuild
                                    // first, then special-document filling.
                                    RebuildIndexes(); // Перестроить индексы
                                    FillCarSetSpecialDocuments();
                                }
                            }
                            else
                            {
                                WriteLog("Приём данных отключен.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                acceptTablesInDownload = TablesToDownload.Count;
                            }
                            #endregion

                            // Activity check that chooses between the two summary texts.
                            bool isActive = ((bool)(new SqlCommand("Select [dbo].[fnCheckActive]('" + CurrentInspectorate_Id.ToString() + "') as bit", _connection)).ExecuteScalar());
                            // The summary is sent on a clean attempt or on the last one, worded
                            // with Синхронизация.
                            if (countConnectionErrors == 0 || i == _countRestarts)
                            {
                                if (isActive)
                                    callback.Invoke("Синхронизация была завершена" + ((acceptTables + acceptTablesInDownload == Consts.TablesToUpload.Count + TablesToDownload.Count) ? " корректно." : " с ошибками.") + "Передано: " + (Current.TrafficUpload.ToString()) + "Kb, Загружено: " + (Current.TrafficDownload.ToString()) + "Kb.");
                                else
                                    callback.Invoke("Синхронизация была завершена" + ((acceptTables + acceptTablesInDownload == Consts.TablesToUpload.Count + TablesToDownload.Count) ? " корректно." : " с ошибками.") + "Передано: " + (Current.TrafficUpload.ToString()) + "Kb, Загружено: " + (Current.TrafficDownload.ToString()) + "Kb. В базе появились операции, привязанные к неактивным операциям. Посмотрите реестр операций.");
                            }
                        }
                        else
                        {
                            // Decides between an incompatibility entry and a connection-error
                            // entry by whether the answer contains "Ошибка при".
                            if (checkVersionAnswer.IndexOf("Ошибка при") == -1)
                            {
                                WriteLog("Передача данных невозможна. Несоответствие версий баз данных. " + checkVersionAnswer, SynchronizationLogTypeConsts.ErrorIncompatibility, CurrentInspectorate_Id);
                            }
                            else
                            {
                                WriteLog("Ошибка соединения с сервером. ", SynchronizationLogTypeConsts.ErrorConnectionUpload, CurrentInspectorate_Id);
                            }
                        }
                    }
                    catch (System.Threading.ThreadAbortException taex)
                    {

                    }
                    catch (Exception ex)
                    {
                        ((ExampleCallback)state).Invoke("Произошла ошибка при обмене данными. " + ex.Message);
                    }
                }
            }
            catch (System.Threading.ThreadAbortException taex)
            {

            }
            catch (Exception ex)
            {

            }
            finally
            {
                // Clears the running flag and resets the option to "0", creating it if missing,
                // however the method ends.
                Current.SyncronizeNow = false;

                Option currentOptionForSync = new Option();
                OptionDAO optionDAO = new OptionDAO(unitOfWork);

                if (optionDAO.GetAll().Any(x => x.OptionType_Id == 44))
                {
                    optionDAO.GetAll().Where(x => x.OptionType_Id == 44).Single().ValueData = "0";
                }
                else
                {
                    currentOptionForSync.OptionType = unitOfWork.DbSet<OptionType>().FirstOrDefault(x => x.Id == 44);
                    currentOptionForSync.ValueData = "0";
                    currentOptionForSync.Inspectorate = null;
                    optionDAO.Add(currentOptionForSync);
                }
                unitOfWork.SaveChangesWithoutCheck();
            }
        }

        /// <summary>
        /// Full run with the same flow as StandartSyncronize, but both directions ignore stored
        /// versions: UploadTable with isFull true re-sends every row up to maxVersion, and
        /// DownloadTable with isFull true starts from ReplicateTimestamp 0. Indexes are rebuilt and
        /// special documents filled afterwards, as in the other two-way runs.
        /// </summary>
        public void FullSyncronize(object state)
        {
            try
            {
                // Flags the run through the option with OptionType_Id 44 before any connection
                // attempt.
                Option currentOptionForSync = new Option();
                OptionDAO optionDAO = new OptionDAO(unitOfWork);

                if (optionDAO.GetAll().Any(x => x.OptionType_Id == 44))
                {
                    optionDAO.GetAll().Where(x => x.OptionType_Id == 44).Single().ValueData = "1";
                }
                else
                {
                    currentOptionForSync.OptionType = unitOfWork.DbSet<OptionType>().FirstOrDefault(x => x.Id == 44);
                    currentOptionForSync.ValueData = "1";
                    currentOptionForSync.Inspectorate = null;
                    optionDAO.Add(currentOptionForSync);
                }
                unitOfWork.SaveChanges();

                int countConnectionErrors = 0;
                // Same retry rule: up to _countRestarts attempts, continuing only after an attempt
                // that had connection errors.
                for (int i = 1; i <= _countRestarts; i++)
                {
                    try
                    {
                        if (i != 1 && countConnectionErrors == 0)
                        {
                            break;
                        }

                        // Fresh proxy per attempt, set up like the constructor's.
                        _client = new DaldeNiaSyncServiceClient("WSHttpBinding_IDaldeNiaSyncService", Endpoint);
                        if (new OptionDAO(new UnitOfWork(false)).Get(Current.Inspectorate_Id, 41).ValueData == "1")
                        {
                            ((HttpsTransportBindingElement)((CustomBinding)_client.Endpoint.Binding).Elements.Where(x => x is HttpsTransportBindingElement).FirstOrDefault()).AuthenticationScheme = System.Net.AuthenticationSchemes.Negotiate;
                        }
                        ServicePointManager.ServerCertificateValidationCallback =
                        delegate(object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
                        {
                            return errors == SslPolicyErrors.None;
                        };
                        _client.ClientCredentials.UserName.UserName = Current.Login;
                        _client.ClientCredentials.UserName.Password = Current.Password;
                        _client.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;

                        countConnectionErrors = 0;
                        if (i != 1)
                        {
                            // One-minute wait before each retry.
                            System.Threading.Thread.Sleep(TimeSpan.FromMinutes(1));
                        }

                        // Marks the run active and clears the progress and traffic counters for
                        // this attempt.
                        Current.SyncronizeNow = true;
                        Current.PercentSyncronize = 0;
                        Current.TrafficDownload = 0;
                        Current.TrafficUpload = 0;

                        callback = (ExampleCallback)state;

                        long CurrentInspectorate_Id = Current.Inspectorate_Id;
                        string CurrentInspectorateName = Current.Inspector.FullName;
                        int CurrentInspectorateCode = Current.InspectorateCode;
                        string checkVersionAnswer = "";
                        TimeSpan tempSendTimeout = SyncClientConsts.SendTimeout;
                        TimeSpan tempReceiveTimeout = SyncClientConsts.ReceiveTimeout;

                        _client.Endpoint.Binding.OpenTimeout = SyncClientConsts.OpenTimeout;
                        _client.Endpoint.Binding.CloseTimeout = SyncClientConsts.CloseTimeout;
                        try
                        {
                            _client.Endpoint.Binding.SendTimeout = SyncClientConsts.PingSendTimeout;
                            _client.Endpoint.Binding.ReceiveTimeout = SyncClientConsts.PingReceiveTimeout;
                            bool result = false;
                            string errorInConnect = "";
                            try
                            {
                                // Ping with the short timeouts; every exception counts as a
                                // connection error.
                                result = _client.Ping();
                            }
                            catch (TimeoutException ex)
                            {
                                countConnectionErrors++;
                                errorInConnect = ex.GetFullMessage();
                            }
                            catch (System.ServiceModel.CommunicationException ex)
                            {
                                countConnectionErrors++;
                                errorInConnect = ex.GetFullMessage();
                            }
                            catch (Exception ex)
                            {
                                countConnectionErrors++;
                                errorInConnect = ex.GetFullMessage();
                            }
                            // Rebuilds the proxy with the normal timeouts after a positive ping.
                            if (result)
                            {
                                _client = new DaldeNiaSyncServiceClient("WSHttpBinding_IDaldeNiaSyncService", Endpoint);
                                ServicePointManager.ServerCertificateValidationCallback =
                                delegate(object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
                                {
                                    return errors == SslPolicyErrors.None;
                                };
                                _client.ClientCredentials.UserName.UserName = Current.Login;
                                _client.ClientCredentials.UserName.Password = Current.Password;
                                _client.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;
                                if (new OptionDAO(new UnitOfWork(false)).Get(Current.Inspectorate_Id, 41).ValueData == "1")
                                {
                                    ((HttpsTransportBindingElement)((CustomBinding)_client.Endpoint.Binding).Elements.Where(x => x is HttpsTransportBindingElement).FirstOrDefault()).AuthenticationScheme = System.Net.AuthenticationSchemes.Negotiate;
                                }
                                _client.Endpoint.Binding.SendTimeout = tempSendTimeout;
                                _client.Endpoint.Binding.ReceiveTimeout = tempReceiveTimeout;
                            }
                            if (countConnectionErrors == 0)
                            {
                                // Files are exchanged before the version check, as in the other
                                // runs.
                                if (_transferFile)
                                {
                                    UploadFiles(CurrentInspectorate_Id);
                                    DownloadFiles(CurrentInspectorate_Id);
                                }
                                DbVersion version = new DbVersionDAO(unitOfWork).Get();
                                try
                                {
                                    // An empty answer from CheckVersion is required for the data
                                    // phases.
                                    checkVersionAnswer = _client.CheckVersion(CurrentInspectorate_Id, CurrentInspectorateCode, CurrentInspectorateName,
                                                                              version.Version, version.RegionCode, version.InspectorateCode);
                                    WriteLog("Соединение с сервером установлено", SynchronizationLogTypeConsts.ActionUpload, CurrentInspectorate_Id);
                                }
                                catch (TimeoutException ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                catch (System.ServiceModel.CommunicationException ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                catch (Exception ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                string serviceVersion = "";
                                try
                                {
                                    serviceVersion = _client.GetServiceVersion();
                                    // Version comparison; for example, service "2.0.5" matches
                                    // only a local version of 205.
                                    if (serviceVersion.Replace(".", "") != version.Version.ToString())
                                    {
                                        checkVersionAnswer = "Устаревшая версия сервиса обмена. Версия программы: " + (version.Version.FormatDbVersion()) + ", версия сервиса: " + (serviceVersion.FormatDbVersionString());
                                    }
                                }
                                catch (TimeoutException ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                catch (System.ServiceModel.CommunicationException ex)
                                {
                                    // A communication failure of GetServiceVersion is taken as an
                                    // outdated service and blocks the exchange.
                                    countConnectionErrors++;
                                    checkVersionAnswer = "Устаревшая версия сервиса обмена. Требуется версия сервиса " + (version.Version.FormatDbVersion()) + " .";
                                    errorInConnect = "Устаревшая версия сервиса обмена. Требуется версия сервиса " + (version.Version.FormatDbVersion()) + " ." + ex.GetFullMessage();
                                }
                                catch (Exception ex)
                                {
                                    errorInConnect = ex.GetFullMessage();
                                }
                            }
                            else
                            {
                                _client.Endpoint.Binding.SendTimeout = tempSendTimeout;
                                _client.Endpoint.Binding.ReceiveTimeout = tempReceiveTimeout;
                                WriteLog("Ошибка при соединении. " + errorInConnect, SynchronizationLogTypeConsts.ErrorConnectionUpload, CurrentInspectorate_Id);
                                checkVersionAnswer = "Ошибка при соединении. ";
                            }
                        }
                        catch (Exception ex)
                        {
                            // Start-up failure: timeouts restored, error counted and logged,
                            // running flag cleared.
                            _client.Endpoint.Binding.SendTimeout = tempSendTimeout;
                            _client.Endpoint.Binding.ReceiveTimeout = tempReceiveTimeout;
                            countConnectionErrors++;
                            WriteLog("Ошибка при начале обмена. " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorConnectionUpload, CurrentInspectorate_Id);
                            Current.SyncronizeNow = false;
                            checkVersionAnswer = "Ошибка при начале обмена. ";
                        }

                        if (checkVersionAnswer == "" && countConnectionErrors == 0)
                        {
                            bool errorsIsExist = false;
                            int acceptTables = 0;

                            #region Передача данных
                            if (_uploadClient)
                            {
                                WriteLog("Начало передачи данных.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                int acceptTablesInUpload = 0;
                                foreach (string tableName in Consts.TablesToUpload)
                                {
                                    if (!Current.SyncronizeNow)
                                    {
                                        return;
                                    }

                                    int countConnectionErrorsInTable = 0;
                                    // Full upload: isFull true ignores the server's version mark,
                                    // so only maxVersion and the paging cursor limit the rows.
                                    acceptTablesInUpload = UploadTable(tableName, true, CurrentInspectorate_Id, out countConnectionErrorsInTable);
                                    countConnectionErrors += countConnectionErrorsInTable;
                                    acceptTables += acceptTablesInUpload;
                                    // Integer percentage. With 8 upload and 12 download tables, 3
                                    // finished uploads give 3 × 100 / 20 = 15.
                                    Current.PercentSyncronize = (acceptTables * 100) / (Consts.TablesToUpload.Count + TablesToDownload.Count);
                                    if (countConnectionErrorsInTable > 0)
                                    {
                                        errorsIsExist = true;
                                        break;
                                    }
                                }
                                WriteLog("Передача данных на сервер завершена " + (acceptTables == Consts.TablesToUpload.Count ? "корректно." : "с ошибками в " + (Consts.TablesToUpload.Count - acceptTables).ToString() + " таблицах."), acceptTables == Consts.TablesToUpload.Count ? SynchronizationLogTypeConsts.SystemMessage : SynchronizationLogTypeConsts.ErrorActionUpload, CurrentInspectorate_Id);
                                try
                                {
                                    // Reports completion of the upload phase to the service.
                                    _client.UploadFinish(CurrentInspectorate_Id, CurrentInspectorateCode, CurrentInspectorateName, (acceptTables == Consts.TablesToUpload.Count ? true : false));
                                }
                                catch (Exception ex)
                                {

                                    if (ex is System.ServiceModel.CommunicationException || ex is System.TimeoutException)
                                    {
                                        countConnectionErrors++;
                                    }
                                }
                            }
                            else
                            {
                                WriteLog("Передача данных отключена.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                acceptTables = Consts.TablesToUpload.Count;
                            }
                            #endregion

                            #region Приём данных
                            int acceptTablesInDownload = 0;
                            if (_downloadClient)
                            {
                                if (!errorsIsExist)
                                {
                                    WriteLog("Начало приема данных.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                    int result = 0;
                                    foreach (string tableName in TablesToDownload)
                                    {
                                        if (!Current.SyncronizeNow)
                                        {
                                            return;
                                        }

                                        int countConnectionErrorsInTable = 0;
                                        // Full download: isFull true sets the starting
                                        // ReplicateTimestamp to 0, so the server is asked for
                                        // everything from the beginning, page by page.
                                        result = DownloadTable(tableName, true, false, CurrentInspectorate_Id, CurrentInspectorateCode, out countConnectionErrorsInTable);
                                        countConnectionErrors += countConnectionErrorsInTable;
                                        acceptTablesInDownload += result;
                                        // Combined progress. With all 8 uploads and 6 of 12
                                        // downloads done, (8 + 6) × 100 / 20 = 70.
                                        Current.PercentSyncronize = ((acceptTables + acceptTablesInDownload) * 100) / (Consts.TablesToUpload.Count + TablesToDownload.Count);
                                        if (countConnectionErrorsInTable > 0)
                                        {
                                            errorsIsExist = true;
                                            break;
                                        }
                                    }
                                    // Records the sync date after the download loop.
                                    new InspectorateSyncDAO(unitOfWork).UpdateDateSync(DateTime.Now);
                                    WriteLog("Приём данных с сервера завершен " + (acceptTablesInDownload == TablesToDownload.Count ? "корректно." : "с ошибками в " + (TablesToDownload.Count - acceptTablesInDownload).ToString() + " таблицах."), acceptTablesInDownload == TablesToDownload.Count ? SynchronizationLogTypeConsts.SystemMessage : SynchronizationLogTypeConsts.ErrorActionDownload, CurrentInspectorate_Id);
                                    try
                                    {
                                        // Reports completion of the download phase to the service.
                                        _client.DownloadFinish(CurrentInspectorate_Id, CurrentInspectorateCode, CurrentInspectorateName, (acceptTablesInDownload == TablesToDownload.Count ? true : false), "");
                                    }
                                    catch (Exception ex)
                                    {
                                        if (ex is System.ServiceModel.CommunicationException || ex is System.TimeoutException)
                                        {
                                            countConnectionErrors++;
                                        }
                                    }

                                    if (!Current.SyncronizeNow)
                                    {
                                        return;
                                    }

                                    // Index rebuild and special-document filling after the full
                                    // download.
                                    RebuildIndexes(); // Перестроить индексы
                                    FillCarSetSpecialDocuments();
                                }
                            }
                            else
                            {
                                WriteLog("Приём данных отключен.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                acceptTablesInDownload = TablesToDownload.Count;
                            }
                            #endregion

                            // Activity check for the summary wording.
                            bool isActive = ((bool)(new SqlCommand("Select [dbo].[fnCheckActive]('" + CurrentInspectorate_Id.ToString() + "') as bit", _connection)).ExecuteScalar());
                            // The summary is sent only on a clean attempt or the final one.
                            if (countConnectionErrors == 0 || i == _countRestarts)
                            {
                                if (isActive)
                                    callback.Invoke("Синхронизация была завершена" + ((acceptTables + acceptTablesInDownload == Consts.TablesToUpload.Count + TablesToDownload.Count) ? " корректно." : " с ошибками.") + "Передано: " + (Current.TrafficUpload.ToString()) + "Kb, Загружено: " + (Current.TrafficDownload.ToString()) + "Kb.");
                                else
                                    callback.Invoke("Синхронизация была завершена" + ((acceptTables + acceptTablesInDownload == Consts.TablesToUpload.Count + TablesToDownload.Count) ? " корректно." : " с ошибками.") + "Передано: " + (Current.TrafficUpload.ToString()) + "Kb, Загружено: " + (Current.TrafficDownload.ToString()) + "Kb. В базе появились операции, привязанные к неактивным операциям. Посмотрите реестр операций.");
                            }
                        }
                        else
                        {
                            // The log type is chosen by the answer's text, as in the other runs.
                            if (checkVersionAnswer.IndexOf("Ошибка при") == -1)
                            {
                                WriteLog("Передача данных невозможна. Несоответствие версий баз данных. " + checkVersionAnswer, SynchronizationLogTypeConsts.ErrorIncompatibility, CurrentInspectorate_Id);
                            }
                            else
                            {
                                WriteLog("Ошибка соединения с сервером. ", SynchronizationLogTypeConsts.ErrorConnectionUpload, CurrentInspectorate_Id);
                            }
                        }
                    }
                    catch (System.Threading.ThreadAbortException taex)
                    {

                    }
                    catch (Exception ex)
                    {
                        ((ExampleCallback)state).Invoke("Произошла ошибка при обмене данными. " + ex.Message);
                    }
                }
            }
            catch (System.Threading.ThreadAbortException taex)
            {

            }
            catch (Exception ex)
            {

            }
            finally
            {
                // Final reset of the running flag and the option.
                Current.SyncronizeNow = false;

                Option currentOptionForSync = new Option();
                OptionDAO optionDAO = new OptionDAO(unitOfWork);

                if (optionDAO.GetAll().Any(x => x.OptionType_Id == 44))
                {
                    optionDAO.GetAll().Where(x => x.OptionType_Id == 44).Single().ValueData = "0";
                }
                else
                {
                    currentOptionForSync.OptionType = unitOfWork.DbSet<OptionType>().FirstOrDefault(x => x.Id == 44);
                    currentOptionForSync.ValueData = "0";
                    currentOptionForSync.Inspectorate = null;
                    optionDAO.Add(currentOptionForSync);
                }
                unitOfWork.SaveChangesWithoutCheck();
            }
        }

        /// <summary>
        /// Recovery run: download comes first and upload second. Before downloading, it appends
        /// every Consts.TablesToUpload name missing from the list returned by TablesToDownload,
        /// then downloads all of them in full and uploads all upload tables in full. After the
        /// upload it rebuilds indexes, recalculates generators and fills special documents. Unlike
        /// the first three runs, its outer catch reports errors through the callback, and
        /// connection failures are logged with the download error types.
        /// </summary>
        public void RecoverySyncronize(object state)
        {
            try
            {
                // Same run-state flag handling as the other runs.
                Option currentOptionForSync = new Option();
                OptionDAO optionDAO = new OptionDAO(unitOfWork);

                if (optionDAO.GetAll().Any(x => x.OptionType_Id == 44))
                {
                    optionDAO.GetAll().Where(x => x.OptionType_Id == 44).Single().ValueData = "1";
                }
                else
                {
                    currentOptionForSync.OptionType = unitOfWork.DbSet<OptionType>().FirstOrDefault(x => x.Id == 44);
                    currentOptionForSync.ValueData = "1";
                    currentOptionForSync.Inspectorate = null;
                    optionDAO.Add(currentOptionForSync);
                }
                unitOfWork.SaveChanges();

                int countConnectionErrors = 0;
                // Retry loop with the same rules as in StandartSyncronize.
                for (int i = 1; i <= _countRestarts; i++)
                {
                    try
                    {
                        if (i != 1 && countConnectionErrors == 0)
                        {
                            break;
                        }
                        // New proxy for this attempt.
                        _client = new DaldeNiaSyncServiceClient("WSHttpBinding_IDaldeNiaSyncService", Endpoint);
                        if (new OptionDAO(new UnitOfWork(false)).Get(Current.Inspectorate_Id, 41).ValueData == "1")
                        {
                            ((HttpsTransportBindingElement)((CustomBinding)_client.Endpoint.Binding).Elements.Where(x => x is HttpsTransportBindingElement).FirstOrDefault()).AuthenticationScheme = System.Net.AuthenticationSchemes.Negotiate;
                        }
                        ServicePointManager.ServerCertificateValidationCallback =
                        delegate(object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
                        {
                            return errors == SslPolicyErrors.None;
                        };
                        _client.ClientCredentials.UserName.UserName = Current.Login;
                        _client.ClientCredentials.UserName.Password = Current.Password;
                        _client.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;

                        countConnectionErrors = 0;
                        if (i != 1)
                        {
                            // One-minute delay before each retry.
                            System.Threading.Thread.Sleep(TimeSpan.FromMinutes(1));
                        }

                        // Marks the run active and zeroes progress and traffic for this attempt.
                        Current.SyncronizeNow = true;
                        Current.PercentSyncronize = 0;
                        Current.TrafficDownload = 0;
                        Current.TrafficUpload = 0;

                        callback = (ExampleCallback)state;

                        long CurrentInspectorate_Id = Current.Inspectorate_Id;
                        string CurrentInspectorateName = Current.Inspector.FullName;
                        int CurrentInspectorateCode = Current.InspectorateCode;
                        string checkVersionAnswer = "";
                        TimeSpan tempSendTimeout = SyncClientConsts.SendTimeout;
                        TimeSpan tempReceiveTimeout = SyncClientConsts.ReceiveTimeout;

                        _client.Endpoint.Binding.OpenTimeout = SyncClientConsts.OpenTimeout;
                        _client.Endpoint.Binding.CloseTimeout = SyncClientConsts.CloseTimeout;
                        try
                        {
                            _client.Endpoint.Binding.SendTimeout = SyncClientConsts.PingSendTimeout;
                            _client.Endpoint.Binding.ReceiveTimeout = SyncClientConsts.PingReceiveTimeout;
                            bool result = false;
                            string errorInConnect = "";
                            try
                            {
                                // Ping with the short timeouts; any exception counts as a
                                // connection error.
                                result = _client.Ping();
                            }
                            catch (TimeoutException ex)
                            {
                                countConnectionErrors++;
                                errorInConnect = ex.GetFullMessage();
                            }
                            catch (System.ServiceModel.CommunicationException ex)
                            {
                                countConnectionErrors++;
                                errorInConnect = ex.GetFullMessage();
                            }
                            catch (Exception ex)
                            {
                                countConnectionErrors++;
                                errorInConnect = ex.GetFullMessage();
                            }
                            // After a positive ping, a new proxy with the normal timeouts replaces
                            // the ping proxy.
                            if (result)
                            {
                                _client = new DaldeNiaSyncServiceClient("WSHttpBinding_IDaldeNiaSyncService", Endpoint);
                                ServicePointManager.ServerCertificateValidationCallback =
                                delegate(object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
                                {
                                    return errors == SslPolicyErrors.None;
                                };
                                _client.ClientCredentials.UserName.UserName = Current.Login;
                                _client.ClientCredentials.UserName.Password = Current.Password;
                                _client.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;
                                if (new OptionDAO(new UnitOfWork(false)).Get(Current.Inspectorate_Id, 41).ValueData == "1")
                                {
                                    ((HttpsTransportBindingElement)((CustomBinding)_client.Endpoint.Binding).Elements.Where(x => x is HttpsTransportBindingElement).FirstOrDefault()).AuthenticationScheme = System.Net.AuthenticationSchemes.Negotiate;
                                }
                                _client.Endpoint.Binding.SendTimeout = tempSendTimeout;
                                _client.Endpoint.Binding.ReceiveTimeout = tempReceiveTimeout;
                            }
                            // Runs only after a clean ping; file exchange comes first.
                            if (countConnectionErrors == 0)
                            {
                                if (_transferFile)
                                {
                                    UploadFiles(CurrentInspectorate_Id);
                                    DownloadFiles(CurrentInspectorate_Id);
                                }
                                DbVersion version = new DbVersionDAO(unitOfWork).Get();
                                try
                                {
                                    checkVersionAnswer = _client.CheckVersion(CurrentInspectorate_Id, CurrentInspectorateCode, CurrentInspectorateName,
                                                                              version.Version, version.RegionCode, version.InspectorateCode);
                                    // The connection entry is logged with the download action type
                                    // in the recovery runs.
                                    WriteLog("Соединение с сервером установлено", SynchronizationLogTypeConsts.ActionDownload, CurrentInspectorate_Id);
                                }
                                catch (TimeoutException ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                catch (System.ServiceModel.CommunicationException ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                catch (Exception ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                string serviceVersion = "";
                                try
                                {
                                    serviceVersion = _client.GetServiceVersion();
                                    // Same dot-stripping version comparison as in
                                    // StandartSyncronize.
                                    if (serviceVersion.Replace(".", "") != version.Version.ToString())
                                    {
                                        checkVersionAnswer = "Устаревшая версия сервиса обмена. Версия программы: " + (version.Version.FormatDbVersion()) + ", версия сервиса: " + (serviceVersion.FormatDbVersionString());
                                    }
                                }
                                catch (TimeoutException ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                catch (System.ServiceModel.CommunicationException ex)
                                {
                                    countConnectionErrors++;
                                    checkVersionAnswer = "Устаревшая версия сервиса обмена. Требуется версия сервиса " + (version.Version.FormatDbVersion()) + " .";
                                    errorInConnect = "Устаревшая версия сервиса обмена. Требуется версия сервиса " + (version.Version.FormatDbVersion()) + " ." + ex.GetFullMessage();
                                }
                                catch (Exception ex)
                                {
                                    errorInConnect = ex.GetFullMessage();
                                }
                            }
                            else
                            {
                                _client.Endpoint.Binding.SendTimeout = tempSendTimeout;
                                _client.Endpoint.Binding.ReceiveTimeout = tempReceiveTimeout;
                                // A ping failure is logged with the download connection-error
                                // type.
                                WriteLog("Ошибка при соединении. " + errorInConnect, SynchronizationLogTypeConsts.ErrorConnectionDownload, CurrentInspectorate_Id);
                                checkVersionAnswer = "Ошибка при соединении. ";
                            }
                        }
                        catch (Exception ex)
                        {
                            // A start-up failure clears the running flag and counts one connection
                            // error.
                            _client.Endpoint.Binding.SendTimeout = tempSendTimeout;
                            _client.Endpoint.Binding.ReceiveTimeout = tempReceiveTimeout;
                            countConnectionErrors++;
                            WriteLog("Ошибка при начале обмена. " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorConnectionDownload, CurrentInspectorate_Id);
                            Current.SyncronizeNow = false;
                            checkVersionAnswer = "Ошибка при начале обмена. ";
                        }

                        // Data moves only with an empty answer and no connection errors.
                        if (checkVersionAnswer == "" && countConnectionErrors == 0)
                        {
                            // Here errorsIsExist stops the upload phase after a download
                            // connection error, the reverse of the other runs.
                            bool errorsIsExist = false;

                            #region Приём данных
                            int acceptTablesInDownload = 0;
                            // Download phase, run first in recovery.
                            if (_downloadClient)
                            {
                                int result = 0;
                                WriteLog("Начало приема данных.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                // Appends each upload table name missing from the list returned by
                                // TablesToDownload, so tables the client normally only sends are
                                // also pulled back from the server.
                                foreach (string tableName in Consts.TablesToUpload)
                                {
                                    if (!TablesToDownload.Contains(tableName))
                                    {
                                        TablesToDownload.Add(tableName);
                                    }
                                }
                                // Every listed table is downloaded in full (isFull true,
                                // regionOnly false).
                                foreach (string tableName in TablesToDownload)
                                {
                                    if (!Current.SyncronizeNow)
                                    {
                                        return;
                                    }

                                    int countConnectionErrorsInTable = 0;
                                    result = DownloadTable(tableName, true, false, CurrentInspectorate_Id, CurrentInspectorateCode, out countConnectionErrorsInTable);
                                    countConnectionErrors += countConnectionErrorsInTable;
                                    acceptTablesInDownload += result;
                                    // At this stage progress counts downloads alone. With 20
                                    // listed download tables and 10 upload tables, 5 downloads
                                    // give 5 × 100 / 30 = 16.
                                    Current.PercentSyncronize = (acceptTablesInDownload * 100) / (TablesToDownload.Count + Consts.TablesToUpload.Count);
                                    if (countConnectionErrorsInTable > 0)
                                    {
                                        errorsIsExist = true;
                                        break;
                                    }
                                }
                                // Records the sync date after the download loop.
                                new InspectorateSyncDAO(unitOfWork).UpdateDateSync(DateTime.Now);
                                WriteLog("Приём данных с сервера завершен " + (acceptTablesInDownload == TablesToDownload.Count ? "корректно." : "с ошибками в " + (TablesToDownload.Count - acceptTablesInDownload).ToString() + " таблицах."), acceptTablesInDownload == TablesToDownload.Count ? SynchronizationLogTypeConsts.SystemMessage : SynchronizationLogTypeConsts.ErrorActionDownload, CurrentInspectorate_Id);
                                try
                                {
                                    // Reports the end of the download phase and whether every
                                    // listed table arrived.
                                    _client.DownloadFinish(CurrentInspectorate_Id, CurrentInspectorateCode, CurrentInspectorateName, (acceptTablesInDownload == TablesToDownload.Count ? true : false), "");
                                }
                                catch (Exception ex)
                                {
                                    if (ex is System.ServiceModel.CommunicationException || ex is System.TimeoutException)
                                    {
                                        countConnectionErrors++;
                                    }
                                }
                            }
                            else
                            {
                                // With download disabled, the whole list counts as accepted.
                                WriteLog("Приём данных отключен.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                acceptTablesInDownload = TablesToDownload.Count;
                            }
                            #endregion

                            #region Передача данных
                            int acceptTablesInUpload = 0;
                            if (_uploadClient)
                            {
                                // Upload runs only when no download table hit a connection error.
                                if (!errorsIsExist)
                                {
                                    WriteLog("Начало передачи данных.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                    int result = 0;
                                    foreach (string tableName in Consts.TablesToUpload)
                                    {
                                        if (!Current.SyncronizeNow)
                                        {
                                            return;
                                        }

                                        int countConnectionErrorsInTable = 0;
                                        // Full upload of every upload table after the local data
                                        // has been restored.
                                        result = UploadTable(tableName, true, CurrentInspectorate_Id, out countConnectionErrorsInTable);
                                        countConnectionErrors += countConnectionErrorsInTable;
                                        acceptTablesInUpload += result;
                                        // Adds the uploads to the downloads for progress.
                                        Current.PercentSyncronize = ((acceptTablesInUpload + acceptTablesInDownload) * 100) / (Consts.TablesToUpload.Count + TablesToDownload.Count);
                                        if (countConnectionErrorsInTable > 0)
                                        {
                                            errorsIsExist = true;
                                            break;
                                        }
                                    }
                                    // Upload summary entry, an error entry when any upload table
                                    // returned 0.
                                    WriteLog("Передача данных на сервер завершена " + (acceptTablesInUpload == Consts.TablesToUpload.Count ? "корректно." : "с ошибками в " + (Consts.TablesToUpload.Count - acceptTablesInUpload).ToString() + " таблицах."), acceptTablesInUpload == Consts.TablesToUpload.Count ? SynchronizationLogTypeConsts.SystemMessage : SynchronizationLogTypeConsts.ErrorActionUpload, CurrentInspectorate_Id);
                                    try
                                    {
                                        // Tells the service whether all upload tables succeeded.
                                        _client.UploadFinish(CurrentInspectorate_Id, CurrentInspectorateCode, CurrentInspectorateName, (acceptTablesInUpload == Consts.TablesToUpload.Count ? true : false));
                                    }
                                    catch (Exception ex)
                                    {
                                        if (ex is System.ServiceModel.CommunicationException || ex is System.TimeoutException)
                                        {
                                            countConnectionErrors++;
                                        }
                                    }

                                    // A stop requested during upload skips the post-processing
                                    // below.
                                    if (!Current.SyncronizeNow)
                                    {
                                        return;
                                    }

                                    // Post-processing runs only here, inside the upload phase.
                                    // With upload disabled or after a download connection error,
                                    // indexes, generators and special documents are left as they
                                    // are.
                                    RebuildIndexes(); // Перестроить индексы
                                    // Generators are recalculated only in the recovery runs, after
                                    // the restored data is in place.
                                    RecalcGenerators(); // Пересчитать генераторы
                                    FillCarSetSpecialDocuments();
                                }
                            }
                            else
                            {
                                WriteLog("Передача данных отключена.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                acceptTablesInUpload = Consts.TablesToUpload.Count;
                            }
                            #endregion

                            // Activity check for the summary wording.
                            bool isActive = ((bool)(new SqlCommand("Select [dbo].[fnCheckActive]('" + CurrentInspectorate_Id.ToString() + "') as bit", _connection)).ExecuteScalar());
                            // The summary, worded with Восстановление, is sent on a clean attempt
                            // or the final one.
                            if (countConnectionErrors == 0 || i == _countRestarts)
                            {
                                if (isActive)
                                    callback.Invoke("Восстановление было завершено" + ((acceptTablesInUpload + acceptTablesInDownload == Consts.TablesToUpload.Count + TablesToDownload.Count) ? " корректно." : " с ошибками.") + "Передано: " + (Current.TrafficUpload.ToString()) + "Kb, Загружено: " + (Current.TrafficDownload.ToString()) + "Kb.");
                                else
                                    callback.Invoke("Восстановление было завершено" + ((acceptTablesInUpload + acceptTablesInDownload == Consts.TablesToUpload.Count + TablesToDownload.Count) ? " корректно." : " с ошибками.") + "Передано: " + (Current.TrafficUpload.ToString()) + "Kb, Загружено: " + (Current.TrafficDownload.ToString()) + "Kb. В базе появились операции, привязанные к неактивным операциям. Посмотрите реестр операций.");
                            }
                        }
                        else
                        {
                            // Incompatibility or connection error, chosen by whether the answer
                            // contains "Ошибка при".
                            if (checkVersionAnswer.IndexOf("Ошибка при") == -1)
                            {
                                WriteLog("Передача данных невозможна. Несоответствие версий баз данных. " + checkVersionAnswer, SynchronizationLogTypeConsts.ErrorIncompatibility, CurrentInspectorate_Id);
                            }
                            else
                            {
                                WriteLog("Ошибка соединения с сервером. ", SynchronizationLogTypeConsts.ErrorConnectionDownload, CurrentInspectorate_Id);
                            }
                        }
                    }
                    catch (System.Threading.ThreadAbortException taex)
                    {

                    }
                    catch (Exception ex)
                    {
                        ((ExampleCallback)state).Invoke("Произошла ошибка при обмене данными. " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                ((ExampleCallback)state).Invoke("Произошла ошибка при обмене данными. " + ex.Message);
            }
            finally
            {
                // Clears the running flag and resets the option to "0", creating it if it is
                // missing.
                Current.SyncronizeNow = false;

                Option currentOptionForSync = new Option();
                OptionDAO optionDAO = new OptionDAO(unitOfWork);

                if (optionDAO.GetAll().Any(x => x.OptionType_Id == 44))
                {
                    optionDAO.GetAll().Where(x => x.OptionType_Id == 44).Single().ValueData = "0";
                }
                else
                {
                    currentOptionForSync.OptionType = unitOfWork.DbSet<OptionType>().FirstOrDefault(x => x.Id == 44);
                    currentOptionForSync.ValueData = "0";
                    currentOptionForSync.Inspectorate = null;
                    optionDAO.Add(currentOptionForSync);
                }
                unitOfWork.SaveChangesWithoutCheck();
            }
        }

        /// <summary>
        /// Same as RecoverySyncronize except that DownloadTable is called with regionOnly true,
        /// which is passed on to the service's PrepareDownloadTable.
        /// </summary>
        public void RecoveryRegionSyncronize(object state)
        {
            try
            {
                // Sets the run-state option to "1" before the attempts.
                Option currentOptionForSync = new Option();
                OptionDAO optionDAO = new OptionDAO(unitOfWork);

                if (optionDAO.GetAll().Any(x => x.OptionType_Id == 44))
                {
                    optionDAO.GetAll().Where(x => x.OptionType_Id == 44).Single().ValueData = "1";
                }
                else
                {
                    currentOptionForSync.OptionType = unitOfWork.DbSet<OptionType>().FirstOrDefault(x => x.Id == 44);
                    currentOptionForSync.ValueData = "1";
                    currentOptionForSync.Inspectorate = null;
                    optionDAO.Add(currentOptionForSync);
                }
                unitOfWork.SaveChanges();

                int countConnectionErrors = 0;
                // Up to _countRestarts attempts, continuing only after an attempt that had
                // connection errors.
                for (int i = 1; i <= _countRestarts; i++)
                {
                    try
                    {
                        if (i != 1 && countConnectionErrors == 0)
                        {
                            break;
                        }
                        // New proxy for this attempt.
                        _client = new DaldeNiaSyncServiceClient("WSHttpBinding_IDaldeNiaSyncService", Endpoint);
                        if (new OptionDAO(new UnitOfWork(false)).Get(Current.Inspectorate_Id, 41).ValueData == "1")
                        {
                            ((HttpsTransportBindingElement)((CustomBinding)_client.Endpoint.Binding).Elements.Where(x => x is HttpsTransportBindingElement).FirstOrDefault()).AuthenticationScheme = System.Net.AuthenticationSchemes.Negotiate;
                        }
                        ServicePointManager.ServerCertificateValidationCallback =
                        delegate(object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
                        {
                            return errors == SslPolicyErrors.None;
                        };
                        _client.ClientCredentials.UserName.UserName = Current.Login;
                        _client.ClientCredentials.UserName.Password = Current.Password;
                        _client.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;

                        countConnectionErrors = 0;
                        if (i != 1)
                        {
                            // One-minute delay before each retry.
                            System.Threading.Thread.Sleep(TimeSpan.FromMinutes(1));
                        }

                        // Marks the run active and zeroes progress and traffic.
                        Current.SyncronizeNow = true;
                        Current.PercentSyncronize = 0;
                        Current.TrafficDownload = 0;
                        Current.TrafficUpload = 0;

                        callback = (ExampleCallback)state;

                        long CurrentInspectorate_Id = Current.Inspectorate_Id;
                        string CurrentInspectorateName = Current.Inspector.FullName;
                        int CurrentInspectorateCode = Current.InspectorateCode;
                        string checkVersionAnswer = "";
                        TimeSpan tempSendTimeout = SyncClientConsts.SendTimeout;
                        TimeSpan tempReceiveTimeout = SyncClientConsts.ReceiveTimeout;

                        _client.Endpoint.Binding.OpenTimeout = SyncClientConsts.OpenTimeout;
                        _client.Endpoint.Binding.CloseTimeout = SyncClientConsts.CloseTimeout;
                        try
                        {
                            _client.Endpoint.Binding.SendTimeout = SyncClientConsts.PingSendTimeout;
                            _client.Endpoint.Binding.ReceiveTimeout = SyncClientConsts.PingReceiveTimeout;
                            bool result = false;
                            string errorInConnect = "";
                            try
                            {
                                // Ping with the short timeouts; any exception counts as a
                                // connection error.
                                result = _client.Ping();
                            }
                            catch (TimeoutException ex)
                            {
                                countConnectionErrors++;
                                errorInConnect = ex.GetFullMessage();
                            }
                            catch (System.ServiceModel.CommunicationException ex)
                            {
                                countConnectionErrors++;
                                errorInConnect = ex.GetFullMessage();
                            }
                            catch (Exception ex)
                            {
                                countConnectionErrors++;
                                errorInConnect = ex.GetFullMessage();
                            }
                            // After a positive ping, the proxy is rebuilt with the normal
                            // timeouts.
                            if (result)
                            {
                                _client = new DaldeNiaSyncServiceClient("WSHttpBinding_IDaldeNiaSyncService", Endpoint);
                                ServicePointManager.ServerCertificateValidationCallback =
                                delegate(object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
                                {
                                    return errors == SslPolicyErrors.None;
                                };
                                _client.ClientCredentials.UserName.UserName = Current.Login;
                                _client.ClientCredentials.UserName.Password = Current.Password;
                                _client.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;
                                if (new OptionDAO(new UnitOfWork(false)).Get(Current.Inspectorate_Id, 41).ValueData == "1")
                                {
                                    ((HttpsTransportBindingElement)((CustomBinding)_client.Endpoint.Binding).Elements.Where(x => x is HttpsTransportBindingElement).FirstOrDefault()).AuthenticationScheme = System.Net.AuthenticationSchemes.Negotiate;
                                }
                                _client.Endpoint.Binding.SendTimeout = tempSendTimeout;
                                _client.Endpoint.Binding.ReceiveTimeout = tempReceiveTimeout;
                            }
                            // Runs only after a clean ping: file exchange, then the version
                            // checks.
                            if (countConnectionErrors == 0)
                            {
                                if (_transferFile)
                                {
                                    UploadFiles(CurrentInspectorate_Id);
                                    DownloadFiles(CurrentInspectorate_Id);
                                }
                                DbVersion version = new DbVersionDAO(unitOfWork).Get();
                                try
                                {
                                    checkVersionAnswer = _client.CheckVersion(CurrentInspectorate_Id, CurrentInspectorateCode, CurrentInspectorateName,
                                                                              version.Version, version.RegionCode, version.InspectorateCode);
                                    // The connection entry uses the download action type, as in
                                    // RecoverySyncronize.
                                    WriteLog("Соединение с сервером установлено", SynchronizationLogTypeConsts.ActionDownload, CurrentInspectorate_Id);
                                }
                                catch (TimeoutException ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                catch (System.ServiceModel.CommunicationException ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                catch (Exception ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                string serviceVersion = "";
                                try
                                {
                                    serviceVersion = _client.GetServiceVersion();
                                    // Dot-stripping version comparison; a mismatch blocks the data
                                    // phases.
                                    if (serviceVersion.Replace(".", "") != version.Version.ToString())
                                    {
                                        checkVersionAnswer = "Устаревшая версия сервиса обмена. Версия программы: " + (version.Version.FormatDbVersion()) + ", версия сервиса: " + (serviceVersion.FormatDbVersionString());
                                    }
                                }
                                catch (TimeoutException ex)
                                {
                                    countConnectionErrors++;
                                    errorInConnect = ex.GetFullMessage();
                                }
                                catch (System.ServiceModel.CommunicationException ex)
                                {
                                    countConnectionErrors++;
                                    checkVersionAnswer = "Устаревшая версия сервиса обмена. Требуется версия сервиса " + (version.Version.FormatDbVersion()) + " .";
                                    errorInConnect = "Устаревшая версия сервиса обмена. Требуется версия сервиса " + (version.Version.FormatDbVersion()) + " ." + ex.GetFullMessage();
                                }
                                catch (Exception ex)
                                {
                                    errorInConnect = ex.GetFullMessage();
                                }
                            }
                            else
                            {
                                _client.Endpoint.Binding.SendTimeout = tempSendTimeout;
                                _client.Endpoint.Binding.ReceiveTimeout = tempReceiveTimeout;
                                // A ping failure is logged with the download connection-error
                                // type.
                                WriteLog("Ошибка при соединении. " + errorInConnect, SynchronizationLogTypeConsts.ErrorConnectionDownload, CurrentInspectorate_Id);
                                checkVersionAnswer = "Ошибка при соединении. ";
                            }
                        }
                        catch (Exception ex)
                        {
                            // A start-up failure is counted, logged and clears the running flag.
                            _client.Endpoint.Binding.SendTimeout = tempSendTimeout;
                            _client.Endpoint.Binding.ReceiveTimeout = tempReceiveTimeout;
                            countConnectionErrors++;
                            WriteLog("Ошибка при начале обмена. " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorConnectionDownload, CurrentInspectorate_Id);
                            Current.SyncronizeNow = false;
                            checkVersionAnswer = "Ошибка при начале обмена. ";
                        }

                        // Data moves only with an empty answer and no connection errors.
                        if (checkVersionAnswer == "" && countConnectionErrors == 0)
                        {
                            bool errorsIsExist = false;

                            #region Приём данных
                            int acceptTablesInDownload = 0;
                            if (_downloadClient)
                            {
                                int result = 0;
                                WriteLog("Начало приема данных.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                // Adds the upload tables missing from the list returned by
                                // TablesToDownload, as in RecoverySyncronize.
                                foreach (string tableName in Consts.TablesToUpload)
                                {
                                    if (!TablesToDownload.Contains(tableName))
                                    {
                                        TablesToDownload.Add(tableName);
                                    }
                                }
                                foreach (string tableName in TablesToDownload)
                                {
                                    if (!Current.SyncronizeNow)
                                    {
                                        return;
                                    }

                                    int countConnectionErrorsInTable = 0;
                                    // Full download with regionOnly true, the single difference
                                    // from RecoverySyncronize.
                                    result = DownloadTable(tableName, true, true, CurrentInspectorate_Id, CurrentInspectorateCode, out countConnectionErrorsInTable);
                                    countConnectionErrors += countConnectionErrorsInTable;
                                    acceptTablesInDownload += result;
                                    // Download-only progress over both list sizes.
                                    Current.PercentSyncronize = (acceptTablesInDownload * 100) / (TablesToDownload.Count + Consts.TablesToUpload.Count);
                                    if (countConnectionErrorsInTable > 0)
                                    {
                                        errorsIsExist = true;
                                        break;
                                    }
                                }
                                // Records the sync date after the download loop.
                                new InspectorateSyncDAO(unitOfWork).UpdateDateSync(DateTime.Now);
                                WriteLog("Приём данных с сервера завершен " + (acceptTablesInDownload == TablesToDownload.Count ? "корректно." : "с ошибками в " + (TablesToDownload.Count - acceptTablesInDownload).ToString() + " таблицах."), acceptTablesInDownload == TablesToDownload.Count ? SynchronizationLogTypeConsts.SystemMessage : SynchronizationLogTypeConsts.ErrorActionDownload, CurrentInspectorate_Id);
                                try
                                {
                                    // Reports the end of the download phase to the service.
                                    _client.DownloadFinish(CurrentInspectorate_Id, CurrentInspectorateCode, CurrentInspectorateName, (acceptTablesInDownload == TablesToDownload.Count ? true : false), "");
                                }
                                catch (Exception ex)
                                {
                                    if (ex is System.ServiceModel.CommunicationException || ex is System.TimeoutException)
                                    {
                                        countConnectionErrors++;
                                    }
                                }
                            }
                            else
                            {
                                WriteLog("Приём данных отключен.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                acceptTablesInDownload = TablesToDownload.Count;
                            }
                            #endregion

                            #region Передача данных
                            int acceptTablesInUpload = 0;
                            if (_uploadClient)
                            {
                                // Upload runs only when no download table hit a connection error.
                                if (!errorsIsExist)
                                {
                                    WriteLog("Начало передачи данных.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                    int result = 0;
                                    foreach (string tableName in Consts.TablesToUpload)
                                    {
                                        if (!Current.SyncronizeNow)
                                        {
                                            return;
                                        }

                                        int countConnectionErrorsInTable = 0;
                                        // Full upload of every upload table.
                                        result = UploadTable(tableName, true, CurrentInspectorate_Id, out countConnectionErrorsInTable);
                                        countConnectionErrors += countConnectionErrorsInTable;
                                        acceptTablesInUpload += result;
                                        // Progress over both phases.
                                        Current.PercentSyncronize = ((acceptTablesInUpload + acceptTablesInDownload) * 100) / (Consts.TablesToUpload.Count + TablesToDownload.Count);
                                        if (countConnectionErrorsInTable > 0)
                                        {
                                            errorsIsExist = true;
                                            break;
                                        }
                                    }
                                    // Upload summary entry.
                                    WriteLog("Передача данных на сервер завершена " + (acceptTablesInUpload == Consts.TablesToUpload.Count ? "корректно." : "с ошибками в " + (Consts.TablesToUpload.Count - acceptTablesInUpload).ToString() + " таблицах."), acceptTablesInUpload == Consts.TablesToUpload.Count ? SynchronizationLogTypeConsts.SystemMessage : SynchronizationLogTypeConsts.ErrorActionUpload, CurrentInspectorate_Id);
                                    try
                                    {
                                        _client.UploadFinish(CurrentInspectorate_Id, CurrentInspectorateCode, CurrentInspectorateName, (acceptTablesInUpload == Consts.TablesToUpload.Count ? true : false));
                                    }
                                    catch (Exception ex)
                                    {
                                        if (ex is System.ServiceModel.CommunicationException || ex is System.TimeoutException)
                                        {
                                            countConnectionErrors++;
                                        }
                                    }

                                    // A stop requested during upload skips the post-processing
                                    // below.
                                    if (!Current.SyncronizeNow)
                                    {
                                        return;
                                    }

                                    // Index rebuild, generator recalculation and special-document
                                    // filling, only inside the upload phase.
                                    RebuildIndexes(); // Перестроить индексы
                                    RecalcGenerators(); // Пересчитать генераторы
                                    FillCarSetSpecialDocuments();
                                }
                            }
                            else
                            {
                                WriteLog("Передача данных отключена.", SynchronizationLogTypeConsts.SystemMessage, CurrentInspectorate_Id);
                                acceptTablesInUpload = Consts.TablesToUpload.Count;
                            }
                            #endregion

                            // Activity check for the summary wording.
                            bool isActive = ((bool)(new SqlCommand("Select [dbo].[fnCheckActive]('" + CurrentInspectorate_Id.ToString() + "') as bit", _connection)).ExecuteScalar());
                            // The summary is sent on a clean attempt or the final one.
                            if (countConnectionErrors == 0 || i == _countRestarts)
                            {
                                if (isActive)
                                    callback.Invoke("Восстановление было завершено" + ((acceptTablesInUpload + acceptTablesInDownload == Consts.TablesToUpload.Count + TablesToDownload.Count) ? " корректно." : " с ошибками.") + "Передано: " + (Current.TrafficUpload.ToString()) + "Kb, Загружено: " + (Current.TrafficDownload.ToString()) + "Kb.");
                                else
                                    callback.Invoke("Восстановление было завершено" + ((acceptTablesInUpload + acceptTablesInDownload == Consts.TablesToUpload.Count + TablesToDownload.Count) ? " корректно." : " с ошибками.") + "Передано: " + (Current.TrafficUpload.ToString()) + "Kb, Загружено: " + (Current.TrafficDownload.ToString()) + "Kb. В базе появились операции, привязанные к неактивным операциям. Посмотрите реестр операций.");
                            }
                        }
                        else
                        {
                            // The answer's text decides between an incompatibility entry and a
                            // connection-error entry.
                            if (checkVersionAnswer.IndexOf("Ошибка при") == -1)
                            {
                                WriteLog("Передача данных невозможна. Несоответствие версий баз данных. " + checkVersionAnswer, SynchronizationLogTypeConsts.ErrorIncompatibility, CurrentInspectorate_Id);
                            }
                            else
                            {
                                WriteLog("Ошибка соединения с сервером. ", SynchronizationLogTypeConsts.ErrorConnectionDownload, CurrentInspectorate_Id);
                            }
                        }
                    }
                    catch (System.Threading.ThreadAbortException taex)
                    {

                    }
                    catch (Exception ex)
                    {
                        ((ExampleCallback)state).Invoke("Произошла ошибка при обмене данными. " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                ((ExampleCallback)state).Invoke("Произошла ошибка при обмене данными. " + ex.Message);
            }
            finally
            {
                // Clears the running flag and resets the option, however the method ends.
                Current.SyncronizeNow = false;

                Option currentOptionForSync = new Option();
                OptionDAO optionDAO = new OptionDAO(unitOfWork);

                if (optionDAO.GetAll().Any(x => x.OptionType_Id == 44))
                {
                    optionDAO.GetAll().Where(x => x.OptionType_Id == 44).Single().ValueData = "0";
                }
                else
                {
                    currentOptionForSync.OptionType = unitOfWork.DbSet<OptionType>().FirstOrDefault(x => x.Id == 44);
                    currentOptionForSync.ValueData = "0";
                    currentOptionForSync.Inspectorate = null;
                    optionDAO.Add(currentOptionForSync);
                }
                unitOfWork.SaveChangesWithoutCheck();
            }
        }

        /// <summary>
        /// Adds one SynchronizationLog row with the current local time and the given text. The log
        /// type and the inspectorate are looked up by id, and FirstOrDefault leaves either
        /// reference null when the id is unknown. The row is saved at once through the shared
        /// unitOfWork with SaveChangesWithoutCheck, so each entry costs two lookups and a save.
        /// </summary>
        public void WriteLog(string recordText, long synchronizationLogTypeId, long inspectorate_Id)
        {
            SynchronizationLog record = new SynchronizationLog();

            record.RecordDate = DateTime.Now;
            record.RecordText = recordText;
            record.SynchronizationLogType = unitOfWork.DbSet<SynchronizationLogType>().FirstOrDefault(x => x.Id == synchronizationLogTypeId);
            record.Inspectorate = unitOfWork.DbSet<Inspectorate>().FirstOrDefault(x => x.Id == inspectorate_Id);

            new SynchronizationLogDAO(unitOfWork).Add(record);
            unitOfWork.SaveChangesWithoutCheck();
        }

        /// <summary>
        /// передача данных таблицы на сервер
        /// </summary>
        /// <param name="tableName">имя таблицы с которой идет обмен</param>
        /// <param name="isFull">полная передача, если истина</param>
        public int UploadTable(string tableName, bool isFull, long currentInspectorate_Id, out int countConnectionErrors)
        {
            // Sends one table's changed rows to the service. It returns 1 when the page loop ends
            // with a page confirmed by the server or an empty page skipped, and 0 otherwise;
            // connection-type failures are reported through countConnectionErrors so the caller
            // can stop and retry. Rows go in pages of Consts.TableCountRecords[tableName]. Each
            // page is serialized, zipped, sent in packages and committed with UploadPackage, whose
            // reply supplies the cursor for the next page.
            bool uploaded = false;
            long inspectorate_Id = currentInspectorate_Id;
            countConnectionErrors = 0;
            try
            {
                long lastVersion = 0;
                try
                {
                    // The value returned by GetMinVersion for this table and inspectorate becomes
                    // the lower bound of the incremental query, unless isFull is set.
                    lastVersion = _client.GetMinVersion(tableName, inspectorate_Id);
                }
                catch (TimeoutException ex)
                {
                    // Timeouts and communication failures count as connection errors, so the
                    // caller breaks out of its table loop and the attempt can be retried.
                    countConnectionErrors++;
                    WriteLog("Ошибка при чтении максимальной версии записи из базы сервера из таблицы " + Consts.TableNames[tableName] + "(" + tableName + ") " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorActionUpload, inspectorate_Id);
                    return 0;
                }
                catch (System.ServiceModel.CommunicationException ex)
                {
                    countConnectionErrors++;
                    WriteLog("Ошибка при чтении максимальной версии записи из базы сервера из таблицы " + Consts.TableNames[tableName] + "(" + tableName + ") " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorActionUpload, inspectorate_Id);
                    return 0;
                }
                catch (System.Threading.ThreadAbortException taex)
                {
                    // A thread abort or an InvalidOperationException ends the table with 0 and no
                    // log entry. Other exceptions are logged but not counted as connection errors.
                    return 0;
                }
                catch (InvalidOperationException ex)
                {
                    return 0;
                }
                catch (Exception ex)
                {
                    WriteLog("Ошибка при чтении максимальной версии записи из базы сервера из таблицы " + Consts.TableNames[tableName] + "(" + tableName + ") " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorActionUpload, inspectorate_Id);
                    return 0;
                }
                // countRecords starts at the page size so the loop runs at least once. After each
                // UploadPackage it holds the server's NumberRecords, and the loop continues only
                // while that equals the page size and no connection error occurred. With a page
                // size of 1000, a reply of 1000 asks for another page and a reply of 437 ends the
                // table.
                int countRecords = Consts.TableCountRecords[tableName];
                // Paging cursor: null on the first page, then the LastTimestamp the server
                // returned for the previous page.
                byte[] replicateStampParam = null;
                while (countRecords == Consts.TableCountRecords[tableName] && countConnectionErrors == 0)
                {
                    DataTable dataTable = new DataTable();
                    try
                    {
                        // The function name is cut from a "[dbo].[Name]" table name by skipping
                        // the seven-character "[dbo].[" prefix and the closing bracket. For
                        // example, "[dbo].[CarSet]" (14 characters) gives Substring(7, 6) =
                        // "CarSet" and fnReplicationCarSetData(1, @p1). The first argument is 1
                        // here and 0 in DownloadTable.
                        string baseViewName = $@"SELECT * FROM [dbo].fnReplication{tableName.Substring(7, tableName.Length - 8)}Data(1,@p1)";
                        // Selects at most one page of rows, ordered by UpdateTimestamp, above the
                        // lower bound @p2 and the cursor @p4 and at or below maxVersion. The page
                        // size is formatted into the SQL text; the other values are parameters.
                        SqlCommand command = new SqlCommand(string.Format("SELECT TOP {1} * FROM ({0}) t WHERE UpdateTimestamp > @p2 AND UpdateTimestamp <= @p3 AND UpdateTimestamp > @p4 ORDER BY UpdateTimestamp", baseViewName, Consts.TableCountRecords[tableName]), _connection);
                        command.Parameters.AddWithValue("p1", inspectorate_Id);
                        // isFull sets the version bound to 0, so every row up to maxVersion is
                        // sent again and only the cursor @p4 narrows the range.
                        command.Parameters.AddWithValue("p2", isFull ? 0 : lastVersion);
                        command.Parameters.AddWithValue("p3", maxVersion);
                        // On the first page @p4 is 0, so the cursor does not restrict it.
                        if (replicateStampParam != null)
                        {
                            command.Parameters.AddWithValue("p4", replicateStampParam);
                        }
                        else
                        {
                            command.Parameters.AddWithValue("p4", 0);
                        }
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            dataTable.Load(reader);
                        }
                        // DateTime columns are switched to Unspecified so that WriteXml writes
                        // them without a local time-zone offset.
                        foreach (DataColumn col in dataTable.Columns)
                        {
                            if (col.DataType == typeof(System.DateTime))
                                col.DateTimeMode = DataSetDateTime.Unspecified;
                        }
                        // With _notTransferEmpty, an empty page is logged as having no data.
                        // Otherwise the row count, possibly zero, is logged and the page is sent
                        // anyway.
                        if (_notTransferEmpty)
                        {
                            if (dataTable.Rows.Count == 0)
                            {
                                WriteLog("Данные для передачи из таблицы " + Consts.TableNames[tableName] + " отсутствуют.", SynchronizationLogTypeConsts.ActionUpload, inspectorate_Id);
                            }
                            else
                            {
                                WriteLog("Данные для передачи из таблицы " + Consts.TableNames[tableName] + " успешно сформированы. Количество строк для передачи: " + dataTable.Rows.Count, SynchronizationLogTypeConsts.ActionUpload, inspectorate_Id);
                            }
                        }
                        else
                        {
                            WriteLog("Данные для передачи из таблицы " + Consts.TableNames[tableName] + " успешно сформированы. Количество строк для передачи: " + dataTable.Rows.Count, SynchronizationLogTypeConsts.ActionUpload, inspectorate_Id);
                        }
                        
                    }
                    catch (System.Threading.ThreadAbortException taex)
                    {
                        return 0;
                    }
                    catch (InvalidOperationException ex)
                    {
                        return 0;
                    }
                    catch (FaultException<WCFSQLException> ex)
                    {
                        // A WCF SQL fault is logged with its WCFSQLError detail. Like the other
                        // failures while building the page, it ends the table with 0 and counts no
                        // connection error.
                        WriteLog("Ошибка при чтении максимальной версии записи из базы сервера из таблицы " + Consts.TableNames[tableName] + "(" + tableName + ") " + ex.Detail.WCFSQLError, SynchronizationLogTypeConsts.ErrorActionUpload, inspectorate_Id);
                        return 0;
                    }
                    catch (Exception ex)
                    {
                        WriteLog("Ошибка при формировании данных для передачи из таблицы " + Consts.TableNames[tableName] + "(" + tableName + ") " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorActionUpload, inspectorate_Id);
                        return 0;
                    }
                    // Skipping an empty page counts as success and ends the loop by zeroing
                    // countRecords. Without _notTransferEmpty, an empty page still goes through
                    // serialization and UploadPackage.
                    if (dataTable.Rows.Count == 0 && _notTransferEmpty)
                    {
                        uploaded = true;
                        countRecords = 0;
                    }
                    else
                    {
                        // Serializes the page as a DataSet together with its schema, so column
                        // types travel with the data, and compresses the XML with
                        // ZipMethods.Archive before it is split into packages.
                        DataSet dataSet = new DataSet();
                        dataSet.Tables.Add(dataTable);
                        StringBuilder xmlSB = new StringBuilder();
                        dataSet.WriteXml(new XmlTextWriter(new StringWriter(xmlSB)), XmlWriteMode.WriteSchema);
                        MemoryStream message = new MemoryStream(ZipMethods.Archive(xmlSB).ToArray());
                        if (message != null)
                        {
                            // Sends the compressed bytes in messageMaxSize packages through
                            // GetPackage until a read returns fewer bytes. A 1,200,000-byte
                            // archive goes out as reads of 524288, 524288 and 151424 bytes; one of
                            // exactly 1,048,576 bytes ends with a third read of 0 bytes.
                            int bytesCount = 0;
                            do
                            {
                                try
                                {
                                    byte[] Buffer = new byte[messageMaxSize];
                                    // Once a short read shows the stream is exhausted, it is
                                    // disposed and set to null; the loop condition then ends the
                                    // loop before the stream is read again.
                                    bytesCount = message.Read(Buffer, 0, Buffer.Length);
                                    if (bytesCount != messageMaxSize)
                                    {
                                        if (message != null)
                                        {
                                            message.Dispose();
                                        }
                                        message = null;
                                    }
                                    _client.GetPackage(tableName, inspectorate_Id, Buffer);
                                    // Upload traffic is counted in whole kilobytes with integer
                                    // division, and a package under 1024 bytes still counts as 1
                                    // KB. For example, 151424 bytes add 147 and 500 bytes add 1.
                                    Current.TrafficUpload += bytesCount / 1024;
                                    if (bytesCount / 1024 == 0)
                                    {
                                        Current.TrafficUpload++;
                                    }
                                    WriteLog("Пакет с данными из таблицы " + Consts.TableNames[tableName] + " успешно передан. Объем " + (bytesCount / 1024 == 0 ? 1 : bytesCount / 1024) + "Кb", SynchronizationLogTypeConsts.PackageUpload, inspectorate_Id);
                                }
                                catch (TimeoutException ex)
                                {
                                    // A connection failure while sending a package counts an error
                                    // and abandons the table before UploadPackage is called.
                                    countConnectionErrors++;
                                    WriteLog("Ошибка при формировании и передаче пакета c данными из таблицы . " + Consts.TableNames[tableName] + "(" + tableName + "). " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorPackageUpload, inspectorate_Id);
                                    return 0;
                                }
                                catch (System.ServiceModel.CommunicationException ex)
                                {
                                    countConnectionErrors++;
                                    WriteLog("Ошибка при формировании и передаче пакета c данными из таблицы . " + Consts.TableNames[tableName] + "(" + tableName + "). " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorPackageUpload, inspectorate_Id);
                                    return 0;
                                }
                                catch (System.Threading.ThreadAbortException taex)
                                {
                                    return 0;
                                }
                                catch (InvalidOperationException ex)
                                {
                                    return 0;
                                }
                                catch (Exception ex)
                                {
                                    WriteLog("Ошибка при формировании и передаче пакета c данными из таблицы . " + Consts.TableNames[tableName] + "(" + tableName + "). " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorPackageUpload, inspectorate_Id);
                                    return 0;
                                }
                            } while (bytesCount == messageMaxSize);
                            try
                            {
                                // UploadPackage commits the sent packages on the server, with
                                // _serverOptimize passed through, and returns a list of results.
                                // Each result overwrites countRecords and the cursor, so the last
                                // one drives the next page. Success marks the table uploaded;
                                // Error, ServiceError and IDConflict are only logged.
                                foreach (ServerResult result in _client.UploadPackage(tableName, inspectorate_Id, _serverOptimize))
                                {
                                    countRecords = result.NumberRecords;
                                    replicateStampParam = result.LastTimestamp;
                                    if (result.Result == ServerResultConsts.Success)
                                    {
                                        WriteLog("Данные на сервере успешно добавлены. Количество записей:" + dataTable.Rows.Count, SynchronizationLogTypeConsts.ActionUpload, inspectorate_Id);
                                        uploaded = true;
                                    }
                                    if (result.Result == ServerResultConsts.Error)
                                    {
                                        WriteLog("Ошибка при записи данных в базу сервера из таблицы " + Consts.TableNames[tableName] + "(" + tableName + ") :" + result.Value, SynchronizationLogTypeConsts.ErrorActionUpload, inspectorate_Id);
                                    }
                                    if (result.Result == ServerResultConsts.ServiceError)
                                    {
                                        WriteLog("Ошибка сервиса при работе с таблицей " + Consts.TableNames[tableName] + "(" + tableName + ") :" + result.Value, SynchronizationLogTypeConsts.ErrorActionUpload, inspectorate_Id);
                                    }
                                    if (result.Result == ServerResultConsts.IDConflict)
                                    {
                                        WriteLog("Произошел конфликт дублирующихся ID. Запись с ID=" + result.Value.ToString() + " в таблице " + Consts.TableNames[tableName] + "(" + tableName + "). Обратитесь в службу технической поддержки.", SynchronizationLogTypeConsts.ErrorActionUpload, inspectorate_Id);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Communication or timeout failures here count as a connection
                                // error, which ends the page loop through its condition. Other
                                // failures are logged and end the table with 0.
                                if (ex is System.ServiceModel.CommunicationException || ex is System.TimeoutException)
                                {
                                    countConnectionErrors++;
                                }
                                else
                                {
                                    WriteLog("Ошибка при формировании и передаче пакета c данными из таблицы . " + Consts.TableNames[tableName] + "(" + tableName + "). " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorPackageUpload, inspectorate_Id);
                                    return 0;
                                }
                            }
                        }
                        else
                        {
                            WriteLog("В таблице " + Consts.TableNames[tableName] + " отсутствуют данные для переноса.", SynchronizationLogTypeConsts.ActionUpload, inspectorate_Id);
                            countRecords = 0;
                        }
                    }
                }

                // Reached when the page loop ends; the result depends on whether any page was
                // confirmed or skipped as empty.
                return uploaded ? 1 : 0;
            }
            catch
            {
                // Exceptions not handled above, such as from serialization or compression, end the
                // table with 0 and no entry here; the finally block still logs the outcome.
                return 0;
            }
            finally
            {
                // The outcome entry is written only while Current.SyncronizeNow is still true, so
                // nothing more is logged for the table after a stop.
                if (Current.SyncronizeNow)
                {
                    if (uploaded)
                    {
                        WriteLog("Передача данных из таблицы " + Consts.TableNames[tableName] + " прошла корректно.", SynchronizationLogTypeConsts.ActionUpload, inspectorate_Id);
                    }
                    else
                    {
                        WriteLog("Передача данных из таблицы " + Consts.TableNames[tableName] + " прошла некорректно.", SynchronizationLogTypeConsts.ErrorActionUpload, inspectorate_Id);
                    }
                }
            }
        }

        /// <summary>
        /// Pulls one table's rows from the service and merges them into the local table. It returns
        /// 1 when the row error counter ends at zero and 0 otherwise. The starting point is the
        /// highest ReplicateTimestamp stored locally (0 when isFull), and paging continues while
        /// PrepareDownloadTable reports a full page, with the UpdateTimestamp of the last processed
        /// row as cursor. Each page arrives as zipped schema XML in packages, and its rows are
        /// applied in UpdateTimestamp order through a merge command built from the column list.
        /// </summary>
        public int DownloadTable(string tableName, bool isFull, bool regionOnly, long currentInspectorate_Id, int currentInspectorateCode, out int countConnectionErrors)
        {
            bool downloaded = false;

            long inspectorate_Id = currentInspectorate_Id;

            // Проверяем существует ли таблица на сервере
            SqlCommand tableExistsCommand = new SqlCommand("SELECT ISNULL(COUNT(*), 0) FROM vwIdentityTable WHERE name = @name", _connection);
            tableExistsCommand.Parameters.AddWithValue("name", tableName);
            bool tableExists = (int)tableExistsCommand.ExecuteScalar() == 0 ? false : true;

            // Counts the rows of the current page that failed to merge; the return value depends
            // on it.
            int rowErrors = 0;
            countConnectionErrors = 0;
            // Id of the row most recently prepared for the merge, named in the duplicate-key log
            // entry.
            long curId = 0;
            try
            {
                // Starting ReplicateTimestamp for the server request: the local maximum, or 0 for
                // a full download.
                long replicateStamp = 0;
                int countRecords = Consts.TableCountRecords[tableName];
                byte[] updateStamp;
                try
                {
                    string baseViewName = "";
                    // Five view-backed tables are read directly. Every other table goes through
                    // its replication function with mode 0, its name cut from the table name as in
                    // UploadTable.
                    if(tableName != "[dbo].[vwLogDeleteSet]" &&
                        tableName != "[dbo].[vwCarSet]" &&
                        tableName != "[dbo].[vwCertificateSet]" && 
                        tableName != "[dbo].[vwAdministrativeViolationSet]" && 
                        tableName != "[dbo].[vwCheckupTempRegistrationSet]")
                    {
                        baseViewName = $@"SELECT * FROM [dbo].fnReplication{tableName.Substring(7, tableName.Length - 8)}Data(0,@p1)";
                    }
                    else
                    {
                        baseViewName = $@"SELECT * FROM {tableName}";
                    }
                    // Takes MAX of ReplicateTimestamp cast to bigint. On an empty result SQL
                    // returns NULL, which arrives as DBNull and is mapped to 0. When isFull is
                    // true the conditional skips the query; otherwise it runs twice, once for the
                    // DBNull test and once for the value.
                    SqlCommand command = new SqlCommand(string.Format("SELECT CAST(MAX(ReplicateTimestamp) AS bigint) FROM (SELECT * FROM ({0}) t) tt", baseViewName), _connection);
                    command.Parameters.AddWithValue("p1", inspectorate_Id);
                    replicateStamp = isFull ? 0 : command.ExecuteScalar() == DBNull.Value ? 0 : (long)command.ExecuteScalar();

                }
                catch (System.Threading.ThreadAbortException taex)
                {
                    return 0;
                }
                catch (FaultException<WCFSQLException> ex)
                {
                    WriteLog("Ошибка при чтении максимальной версии записи из базы сервера из таблицы " + Consts.TableNames[tableName] + "(" + tableName + ") " + ex.Detail.WCFSQLError, SynchronizationLogTypeConsts.ErrorActionDownload, inspectorate_Id);
                    return 0;
                }
                catch (Exception ex)
                {
                    WriteLog("Ошибка при чтении максимальной версии записи из базы данных из таблицы " + Consts.TableNames[tableName] + "(" + tableName + ") " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorActionDownload, inspectorate_Id);
                    return 0;
                }
                // Cursor for PrepareDownloadTable: null for the first page, then the
                // UpdateTimestamp of the last row processed, whether merged or skipped as already
                // present.
                updateStamp = null;
                // countRecords begins at the page size, so the service is asked at least once. A
                // page reported smaller than the page size, including 0, is the last one.
                while (countRecords == Consts.TableCountRecords[tableName])
                {
                    try
                    {
                        // Passes the starting stamp, the cursor, the inspectorate code and
                        // regionOnly to the service, which returns the number of records prepared
                        // for this page; the rows themselves come through DownloadPackage.
                        countRecords = _client.PrepareDownloadTable(tableName, inspectorate_Id, replicateStamp, currentInspectorateCode, false, regionOnly, updateStamp);
                        WriteLog("Данные для передачи на сервере для таблицы " + Consts.TableNames[tableName] + " успешно сформированы.", SynchronizationLogTypeConsts.ActionDownload, inspectorate_Id);
                    }
                    catch (TimeoutException ex)
                    {
                        // Connection-type failures count an error and abandon the table. Other
                        // failures are logged and return 0 without counting.
                        countConnectionErrors++;
                        WriteLog("Ошибка при формировании данных для передачи на сервере для таблицы " + Consts.TableNames[tableName] + "(" + tableName + ") " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorActionDownload, inspectorate_Id);
                        return 0;
                    }
                    catch (System.ServiceModel.CommunicationException ex)
                    {
                        countConnectionErrors++;
                        WriteLog("Ошибка при формировании данных для передачи на сервере для таблицы " + Consts.TableNames[tableName] + "(" + tableName + ") " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorActionDownload, inspectorate_Id);
                        return 0;
                    }
                    catch (System.Threading.ThreadAbortException taex)
                    {
                        return 0;
                    }
                    catch (Exception ex)
                    {
                        WriteLog("Ошибка при формировании данных для передачи на сервере для таблицы " + Consts.TableNames[tableName] + "(" + tableName + ") " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorActionDownload, inspectorate_Id);
                        return 0;
                    }
                    // A count of 0 skips the fetch, and the loop then ends because 0 differs from
                    // the page size.
                    if (countRecords > 0)
                    {
                        // Packages are appended to one stream until the service returns one
                        // shorter than messageMaxSize.
                        MemoryStream message = new MemoryStream();
                        byte[] Buffer;
                        do
                        {
                            try
                            {
                                Buffer = _client.DownloadPackage(tableName, inspectorate_Id);
                                message.Write(Buffer, 0, Buffer.Length);
                                // Download traffic uses the same whole-kilobyte rule as upload:
                                // 524288 bytes add 512, and anything under 1024 bytes adds 1.
                                Current.TrafficDownload += Buffer.Length / 1024;
                                if (Buffer.Length / 1024 == 0)
                                {
                                    Current.TrafficDownload++;
                                }
                                WriteLog("Пакет с данными для таблицы " + Consts.TableNames[tableName] + " успешно загружен. Объем " + (Buffer.Length / 1024 == 0 ? 1 : Buffer.Length / 1024) + "Кb", SynchronizationLogTypeConsts.PackageDownload, inspectorate_Id);
                            }
                            catch (TimeoutException ex)
                            {
                                countConnectionErrors++;
                                WriteLog("Ошибка при загрузке пакета для таблицы  " + Consts.TableNames[tableName] + "(" + tableName + "). " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorPackageDownload, inspectorate_Id);
                                return 0;
                            }
                            catch (System.ServiceModel.CommunicationException ex)
                            {
                                countConnectionErrors++;
                                WriteLog("Ошибка при загрузке пакета для таблицы  " + Consts.TableNames[tableName] + "(" + tableName + "). " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorPackageDownload, inspectorate_Id);
                                return 0;
                            }
                            catch (System.Threading.ThreadAbortException taex)
                            {
                                return 0;
                            }
                            catch (Exception ex)
                            {
                                WriteLog("Ошибка при загрузке пакета для таблицы  " + Consts.TableNames[tableName] + "(" + tableName + "). " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorPackageDownload, inspectorate_Id);
                                return 0;
                            }
                        }
                        while (Buffer.Length == messageMaxSize);
                        DataTable dataTable = new DataTable();
                        // RegionOptionSet is replaced rather than merged. Before each page is
                        // applied, its local rows are deleted in one transaction while a row is
                        // present in DisableTriggersSet, and that row is removed before the
                        // commit.
                        if (tableName == @"[dbo].[RegionOptionSet]")
                        {
                            new SqlCommand(@"begin transaction; insert into DisableTriggersSet (disable) Values (1); Delete from dbo.RegionOptionSet; delete from DisableTriggersSet; commit;", _connection).ExecuteNonQuery();
                        }
                        // An empty stream, meaning the service returned no bytes, is logged as
                        // zero loaded records for this page.
                        if (message.Length > 0)
                        {
                            message.Position = 0;
                            // Unzips with ZipMethods.Extract, decodes the bytes as UTF-8 and reads
                            // the DataSet with its embedded schema so the column types match the
                            // sender's. Only the first table is used.
                            MemoryStream zipMessage = ZipMethods.Extract(message);
                            string xmlData = Encoding.UTF8.GetString(zipMessage.ToArray());
                            DataSet dataSet = new DataSet();
                            dataSet.ReadXml(new XmlTextReader(new StringReader(xmlData)), XmlReadMode.ReadSchema);

                            dataTable = dataSet.Tables[0];
                            rowErrors = 0;
                            try
                            {
                                // Builds four SQL fragments from the received columns.
                                // UpdateTimestamp never appears by name; it is bound as
                                // @UpdateTimestamp and stored as the local ReplicateTimestamp.
                                // ReplicateTimestamp is left out of the select list,
                                // InspectorateId and Id stay out of the update list, and
                                // InspectorateId stays out of the value lists.
                                StringBuilder updateString = new StringBuilder();
                                StringBuilder declareString = new StringBuilder();
                                StringBuilder columnsString = new StringBuilder();
                                StringBuilder valuesString = new StringBuilder();
                                // For columns Id, Name, InspectorateId and UpdateTimestamp the
                                // results are: select list "@Id AS Id,@Name AS
                                // Name,@InspectorateId AS InspectorateId,@UpdateTimestamp AS
                                // ReplicateTimestamp", update list "o.Name = n.Name", value list
                                // "Id,Name" and source list "n.Id,n.Name".
                                foreach (DataColumn col in dataTable.Columns)
                                {
                                    if (col.ColumnName != "UpdateTimestamp")
                                    {
                                        if (col.ColumnName != "ReplicateTimestamp")
                                        {
                                            columnsString.Append(string.Format("@{0} AS {0},", col.ColumnName));
                                        }
                                        if (col.ColumnName != "InspectorateId")
                                        {
                                            if(col.ColumnName != "Id")
                                            {
                                                updateString.Append(string.Format("o.{0} = n.{0},", col.ColumnName));
                                            }
                                            valuesString.Append(string.Format("{0},", col.ColumnName));
                                            declareString.Append(string.Format("n.{0},", col.ColumnName));
                                        }
                                        
                                    }
                                }
                                columnsString.Append("@UpdateTimestamp AS ReplicateTimestamp");
                                // Strips the trailing comma from each list. If the only columns
                                // are Id, InspectorateId and UpdateTimestamp, the update list is
                                // empty, Remove throws, and the catch below returns 0 for the
                                // table.
                                updateString.Remove(updateString.Length - 1, 1);
                                valuesString.Remove(valuesString.Length - 1, 1);
                                declareString.Remove(declareString.Length - 1, 1);

                                // Looks for a local row with this Id whose ReplicateTimestamp
                                // equals the incoming UpdateTimestamp, which means this server
                                // version was already applied.
                                SqlCommand cmdExists = new SqlCommand(string.Format("SELECT TOP(1) Id FROM {0} WHERE Id = @Id AND ReplicateTimestamp = @UpdateTimestamp", tableName), _connection);

                                // Fills the template from Consts.GetMergeInsertCommand: {0} table,
                                // {1} select list, {2} update list, {3} value list, {4} source
                                // list, {5} bare name, {6} the constant 1. The command is built
                                // once per page, and its parameters are refilled for each row.
                                SqlCommand cmdNew = new SqlCommand(string.Format(Consts.GetMergeInsertCommand(_connection, tableName),
                                    tableName,
                                    columnsString.ToString(),
                                    updateString.ToString(),
                                    valuesString.ToString(),
                                    declareString.ToString(),
                                    tableName.Substring(7, tableName.Length - 8),
                                    1
                                ), _connection);


                                // Rows are applied in ascending UpdateTimestamp order, so
                                // updateStamp ends at the page's highest stamp, which becomes the
                                // cursor for the next PrepareDownloadTable call.
                                foreach (DataRow row in dataTable.Select(string.Empty, "UpdateTimestamp"))
                                {
                                    long rowId = -1;
                                    try
                                    {
                                        long? existsRecordId;
                                        // With _clientOptimize, rows whose exact version is
                                        // already stored are skipped; without it, every row goes
                                        // through the merge.
                                        if (_clientOptimize)
                                        {
                                            cmdExists.Parameters.Clear();
                                            cmdExists.Parameters.AddWithValue("Id", row["Id"]);
                                            cmdExists.Parameters.AddWithValue("UpdateTimestamp", row["UpdateTimestamp"]);
                                            existsRecordId = (long?)cmdExists.ExecuteScalar();
                                        }
                                        else
                                        {
                                            existsRecordId = null;
                                        }
                                        if (existsRecordId == null)
                                        {
                                            // Parameters are rebuilt for each row. Every column
                                            // except ReplicateTimestamp becomes a parameter named
                                            // after the column, and rowId, curId and updateStamp
                                            // are picked up from the row along the way.
                                            cmdNew.Parameters.Clear();
                                            foreach (DataColumn col in dataTable.Columns)
                                            {
                                                if (col.ColumnName == "Id")
                                                {
                                                    rowId = Convert.ToInt64(row[col]);
                                                }

                                                if (col.ColumnName != "ReplicateTimestamp")
                                                {
                                                    // DateTime values are bound explicitly as DateTime2,
                                                    // because AddWithValue would infer the older
                                                    // DateTime type with its smaller range and
                                                    // precision. All other values keep AddWithValue's
                                                    // inference.
                                                    if (!(row[col] is DateTime dateValue))
                                                    {
                                                        cmdNew.Parameters.AddWithValue(col.ColumnName, row[col]);
                                                    }
                                                    else
                                                    {
                                                        SqlParameter dateSqlParameter = new SqlParameter(col.ColumnName, SqlDbType.DateTime2);
                                                        dateSqlParameter.Value = dateValue;
                                                        cmdNew.Parameters.Add(dateSqlParameter);
                                                    }
                                                }
                                                if (col.ColumnName == "UpdateTimestamp")
                                                    updateStamp = (byte[])row[col];
                                                if (col.ColumnName == "Id")
                                                    curId = (long)row[col];
                                            }
                                            // A delete-log row also removes the record it names.
                                            // TableName and RecordDeletedId are read from the row,
                                            // the name is checked, and the record is deleted by Id
                                            // inside a transaction that holds a row in
                                            // DisableTriggersSet. The log row itself is then
                                            // merged like any other.
                                            if (tableName == @"[dbo].[LogDeleteSet]" || tableName == @"[dbo].[vwLogDeleteSet]")
                                            {
                                                string deletedTableName = @"";
                                                long id = 0;
                                                foreach (DataColumn col in dataTable.Columns)
                                                {
                                                    if (col.ColumnName == "Id")
                                                    {
                                                        rowId = Convert.ToInt64(row[col]);
                                                    }
                                                    if (col.ColumnName == "TableName")
                                                        deletedTableName = (string)row[col];
                                                    if (col.ColumnName == "RecordDeletedId")
                                                        id = (long)row[col];
                                                }
                                                // Only word characters, dots and square brackets
                                                // pass the check. "[dbo].[CarSet]" is accepted,
                                                // while a name with a space or a semicolon throws
                                                // and is counted as a row error. The name is placed
                                                // into the SQL text; only the Id is a parameter.
                                                if (!System.Text.RegularExpressions.Regex.IsMatch(deletedTableName, @"^[\w\.\[\]]+$"))
                                                {
                                                    throw new ArgumentException("Недопустимое имя таблицы: " + deletedTableName);
                                                }
                                                SqlCommand deleteCommand = new SqlCommand(string.Format(@"begin transaction;insert into DisableTriggersSet (disable) Values (1); if exists(select * from {0} where Id=@RecordDeletedId) Delete from {0} where Id=@RecordDeletedId; delete from DisableTriggersSet; commit;", deletedTableName), _connection);
                                                deleteCommand.Parameters.AddWithValue("RecordDeletedId", id);
                                                deleteCommand.ExecuteNonQuery();
                                                cmdNew.ExecuteNonQuery();
                                            }
                                            else
                                            {
                                                cmdNew.ExecuteNonQuery();
                                            }
                                        }
                                        else
                                        {
                                            // A skipped row still advances the cursor, so the next
                                            // page starts after it.
                                            foreach (DataColumn col in dataTable.Columns)
                                            {
                                                if (col.ColumnName == "UpdateTimestamp")
                                                    updateStamp = (byte[])row[col];
                                            }
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed row is counted and logged with its Id when
                                        // known, and the loop moves on to the next row. A thread
                                        // abort ends the table with 0.
                                        rowErrors++;
                                        if (ex is System.Threading.ThreadAbortException)
                                        {
                                            return 0;
                                        }
                                        else if (ex is FaultException<WCFSQLException>)
                                        {
                                            WriteLog("Ошибка при приеме данных в таблицу " + Consts.TableNames[tableName] + "(" + tableName + ") " + ((FaultException<WCFSQLException>)ex).Detail.WCFSQLError + (rowId != -1 ? " Id=" + rowId.ToString() : ""), SynchronizationLogTypeConsts.ErrorActionDownload, inspectorate_Id);
                                        }
                                        else
                                        {
                                            WriteLog("Ошибка при приеме данных в таблицу  " + Consts.TableNames[tableName] + "(" + tableName + "). " + ex.GetFullMessage() + (rowId != -1 ? " Id=" + rowId.ToString() : ""), SynchronizationLogTypeConsts.ErrorActionDownload, inspectorate_Id);
                                        }
                                        // SQL Server error 2627 is a primary or unique key
                                        // violation; it gets an extra entry naming curId as a
                                        // duplicate ID.
                                        if (ex is SqlException)
                                        {
                                            if (((SqlException)ex).Number == 2627)
                                            {
                                                WriteLog("Ошибка дублирования ID при записи. ID=" + curId.ToString() + "Таблица: " + Consts.TableNames[tableName] + "(" + tableName + "). " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorActionDownload, inspectorate_Id);
                                            }
                                        }
                                    }
                                }
                                message.Dispose();
                                message = null;
                                // Page summary: a success entry when no row failed, otherwise an
                                // error entry with loaded = rows − errors, for example 1000 − 3 =
                                // 997 with 3 errors.
                                if (rowErrors == 0)
                                {
                                    WriteLog("Данные для таблицы " + Consts.TableNames[tableName] + " успешно загружены. Количество загруженных записей: " + dataTable.Rows.Count, SynchronizationLogTypeConsts.ActionDownload, inspectorate_Id);
                                }
                                else
                                {
                                    WriteLog("Данные для таблицы " + Consts.TableNames[tableName] + " загружены c ошибками. Количество загруженных записей: " + (dataTable.Rows.Count - rowErrors).ToString() + " Ошибок: " + rowErrors.ToString(), SynchronizationLogTypeConsts.ErrorActionDownload, inspectorate_Id);
                                }
                            }
                            catch
                            {
                                // Failures outside single rows, such as building the fragments or
                                // the merge command, end the table with 0 and no entry here.
                                return 0;
                            }
                        }
                        else
                        {
                            WriteLog("Данные для таблицы " + Consts.TableNames[tableName] + " успешно загружены. Количество загруженных записей: 0", SynchronizationLogTypeConsts.ActionDownload, inspectorate_Id);
                        }
                    }
                }
                // Reached after the last page. The method returns 1 only when rowErrors is 0, and
                // downloaded is set just before, so finally logs the right outcome.
                if (rowErrors == 0)
                {
                    downloaded = true;
                    return 1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                // A SQL fault from the service is logged with its detail, a thread abort is not
                // logged, and anything else is logged as a write failure. All of them return 0.
                if (ex is FaultException<WCFSQLException>)
                {
                    WriteLog("Ошибка при чтении максимальной версии записи из базы сервера из таблицы " + Consts.TableNames[tableName] + "(" + tableName + ") " + ((FaultException<WCFSQLException>)ex).Detail.WCFSQLError, SynchronizationLogTypeConsts.ErrorActionDownload, inspectorate_Id);
                }
                else if (!(ex is System.Threading.ThreadAbortException))
                {
                    WriteLog("Ошибка при записи данных из таблицы " + Consts.TableNames[tableName] + "(" + tableName + ") в базу данных. " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorActionDownload, inspectorate_Id);
                }
                return 0;
            }
            finally 
            {
                // As in UploadTable, the outcome entry is written only while the run is still
                // active.
                if (Current.SyncronizeNow)
                {
                    if (downloaded)
                    {
                        WriteLog("Загрузка данных из таблицы " + Consts.TableNames[tableName] + " прошла корректно.", SynchronizationLogTypeConsts.ActionDownload, inspectorate_Id);
                    }
                    else
                    {
                        WriteLog("Загрузка данных из таблицы " + Consts.TableNames[tableName] + "(" + tableName + ") прошла некорректно.", SynchronizationLogTypeConsts.ErrorActionDownload, inspectorate_Id);
                    }
                }
            }
        }

        /// <summary>
        /// Передать файлы на сервер
        /// </summary>
        public void UploadFiles(long CurrentInspectorate_Id)
        {

            // Sends the files the server asks for from the OUT folder. It lists the local names
            // and lets CheckFiles choose, then streams each chosen file in messageMaxSize packages
            // through GetPackageOfFile and finishes it with SaveFile. Depending on
            // _transferFileDelete it deletes the local copy, and it records a TransferedFile row.
            // A missing OUT folder is only logged.
            if (System.IO.Directory.Exists(_pathForFiles + @"\OUT"))
            {
                try
                {
                    List<string> fileLocalNames = new List<string>();

                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(_pathForFiles + @"\OUT");
                    foreach (System.IO.FileInfo fi in di.GetFiles())
                    {
                        fileLocalNames.Add(fi.Name);
                    }
                    // CheckFiles returns the names to send, or a single marker entry. An entry
                    // containing "#Ошибка#" carries an error text from its tenth character on. An
                    // entry containing "###" names a server folder that was just created, and in
                    // that case every local file is sent.
                    List<string> fileNames = _client.CheckFiles(fileLocalNames, Current.InspectorateCode.ToString(), CurrentInspectorate_Id);
                    if (fileNames.Count == 1 && fileNames.First().Contains("#Ошибка#"))
                    {
                        WriteLog("Ошибка при передаче файлов на сервер. " + fileNames.First().Substring(9), SynchronizationLogTypeConsts.ErrorFileTransfer, CurrentInspectorate_Id);
                    }
                    else
                    {
                        if (fileNames.Count == 1 && fileNames.First().Contains("###"))
                        {
                            WriteLog("На сервере папка " + fileNames.First().Substring(3, fileNames.First().Length - 3) + " не существовала и была создана.", SynchronizationLogTypeConsts.FileTransfer, CurrentInspectorate_Id);
                            fileNames = new List<string>();
                            foreach (System.IO.FileInfo fi in di.GetFiles())
                            {
                                fileNames.Add(fi.Name);
                            }
                        }
                        foreach (string curFileName in fileNames)
                        {
                            byte[] buffer;
                            // Reads the whole file into memory before splitting it into packages.
                            using (System.IO.FileStream fStream = new System.IO.FileStream(_pathForFiles + @"\OUT\" + curFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                            {
                                buffer = new byte[fStream.Length];
                                fStream.Read(buffer, 0, buffer.Length);
                            }
                            MemoryStream message = new MemoryStream(buffer);

                            int bytesCount = 0;

                            // Unlike the table upload, each package holds exactly the bytes read.
                            // A file of exactly 1,048,576 bytes is sent as 524288, 524288 and a
                            // final empty package, and an empty file as one empty package.
                            do
                            {
                                try
                                {
                                    byte[] Buffer = new byte[messageMaxSize];
                                    bytesCount = message.Read(Buffer, 0, Buffer.Length);
                                    if (bytesCount != messageMaxSize)
                                    {
                                        if (message != null)
                                        {
                                            message.Dispose();
                                        }
                                        message = null;
                                    }
                                    MemoryStream tempMessage = new MemoryStream(Buffer, 0, bytesCount);
                                    _client.GetPackageOfFile(tempMessage.ToArray(), CurrentInspectorate_Id);


                                }
                                catch (Exception ex)
                                {
                                    // A failed package is logged and does not stop the loop for
                                    // this file.
                                    WriteLog("Ошибка при передаче файла " + curFileName + " на сервер. " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorFileTransfer, CurrentInspectorate_Id);
                                }
                            } while (bytesCount == messageMaxSize);

                            // SaveFile completes the transfer on the server. The local file is
                            // deleted only when SaveFile returns true and _transferFileDelete is
                            // set.
                            bool uploaded = _client.SaveFile(curFileName, Current.InspectorateCode.ToString(), CurrentInspectorate_Id);
                            if (_transferFileDelete && uploaded == true)
                            {
                                System.IO.File.Delete(_pathForFiles + @"\OUT\" + curFileName);
                            }
                            // The transfer is recorded through a separate non-admin unit of work
                            // that is disposed right after saving. The record is marked new and
                            // uploaded whatever SaveFile returned.
                            using (UnitOfWork logUnitOfWork = new UnitOfWork(false))
                            {
                                TransferedFileDAO logDAO = new TransferedFileDAO(logUnitOfWork);
                                InspectorateDAO inspDAO = new InspectorateDAO(logUnitOfWork);
                                TransferedFile record = logDAO.Create();
                                record.Inspectorate = inspDAO.GetById(Current.Inspectorate_Id);
                                record.IsNew = true;
                                record.IsUploaded = true;
                                record.Name = curFileName;
                                record.TransferDate = DateTime.Now;
                                logUnitOfWork.SaveChangesWithoutCheck();
                            }
                            WriteLog("Файл " + curFileName + " успешно передан на сервер.", SynchronizationLogTypeConsts.FileTransfer, CurrentInspectorate_Id);
                        }
                        // Summary entry with the number of names processed, or a no-files entry
                        // when the list was empty.
                        if (fileNames.Count > 0)
                            WriteLog("Файлы в количестве " + fileNames.Count + " успешно переданы на сервер.", SynchronizationLogTypeConsts.FileTransfer, CurrentInspectorate_Id);
                        else
                        {
                            WriteLog("Отсутствуют файлы для передачи на сервер.", SynchronizationLogTypeConsts.FileTransfer, CurrentInspectorate_Id);
                        }
                    }
                }
                catch (Exception ex)
                {
                    WriteLog("Ошибка при передаче файлов на сервер. " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorFileTransfer, CurrentInspectorate_Id);
                }
            }
            else
            {
                WriteLog("Папка " + _pathForFiles + @"\OUT не существует", SynchronizationLogTypeConsts.FileTransfer, CurrentInspectorate_Id);
            }
        }

        /// <summary>
        /// Загрузить файлы с сервера
        /// </summary>
        public void DownloadFiles(long CurrentInspectorate_Id)
        {

            // Fetches into the IN folder every listed file that is not already there. PrepareFile
            // readies each one, and DownloadPackageOfFile returns packages until one is shorter
            // than messageMaxSize. The file is then written, deleted on the server if
            // _transferFileDelete is set, and recorded as a TransferedFile. A "###" marker means
            // the server folder was just created, so there is nothing to fetch.
            if (System.IO.Directory.Exists(_pathForFiles + @"\IN"))
            {
                try
                {
                    List<string> fileNames = _client.GetFileNames(Current.InspectorateCode.ToString(), CurrentInspectorate_Id);
                    if (fileNames.Count == 1 && fileNames.First().Contains("###"))
                    {
                        WriteLog("На сервере папка " + fileNames.First().Substring(3, fileNames.First().Length - 3) + " не существовала и была создана.", SynchronizationLogTypeConsts.FileTransfer, Current.Inspectorate_Id);

                        return;
                    }
                    int filesDownloaded = 0;
                    foreach (string curFileName in fileNames)
                    {
                        // Local files are matched by name, so a file already in IN is neither
                        // fetched again nor deleted on the server.
                        if (!System.IO.File.Exists(_pathForFiles + @"\IN\" + curFileName))
                        {
                            _client.PrepareFile(curFileName, Current.InspectorateCode.ToString(), CurrentInspectorate_Id);
                            MemoryStream message = new MemoryStream();
                            byte[] Buffer;
                            // A failed package sets an empty buffer to end the loop and marks the
                            // file as failed; the file is then skipped and not written.
                            bool failed = false;
                            do
                            {
                                try
                                {
                                    Buffer = _client.DownloadPackageOfFile(CurrentInspectorate_Id);
                                    message.Write(Buffer, 0, Buffer.Length);
                                }
                                catch (Exception ex)
                                {
                                    WriteLog("Ошибка при загрузке файлов с сервера " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorFileTransfer, Current.Inspectorate_Id);

                                    Buffer = new byte[0];
                                    failed = true;

                                }
                            }
                            while (Buffer.Length == messageMaxSize);
                            if (failed)
                            {
                                continue;
                            }
                            // Copies the collected stream into one array and writes it with
                            // FileMode.Create, which replaces any file of that name.
                            byte[] data = new byte[message.Length];
                            message.Position = 0;
                            message.Read(data, 0, data.Length);

                            System.IO.FileStream fStream = new System.IO.FileStream(_pathForFiles + @"\IN\" + curFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                            fStream.Write(data, 0, data.Length);
                            fStream.Close();
                            if (_transferFileDelete)
                            {
                                _client.DeleteDownloadedFile(curFileName, Current.InspectorateCode.ToString(), CurrentInspectorate_Id);
                            }
                            using (UnitOfWork logUnitOfWork = new UnitOfWork(false))
                            {
                                TransferedFileDAO logDAO = new TransferedFileDAO(logUnitOfWork);
                                InspectorateDAO inspDAO = new InspectorateDAO(logUnitOfWork);
                                TransferedFile record = logDAO.Create();
                                // The received file is attributed to the inspectorate whose Code
                                // is 0. First throws when none exists, and the outer catch then
                                // logs the error and stops the remaining files.
                                record.Inspectorate = inspDAO.GetAll().First(x => x.Code == 0);
                                record.IsNew = true;
                                record.IsUploaded = false;
                                record.Name = curFileName;
                                record.TransferDate = DateTime.Now;
                                logUnitOfWork.SaveChangesWithoutCheck();
                            }
                            WriteLog("Файл " + curFileName + " успешно загружен с сервера.", SynchronizationLogTypeConsts.FileTransfer, CurrentInspectorate_Id);
                            filesDownloaded++;
                        }
                    }
                    // Summary entry with the number of files written, or a no-files entry when
                    // none were new.
                    if (filesDownloaded > 0)
                    {
                        WriteLog("Файлы в количестве " + filesDownloaded + " успешно загружены с сервера.", SynchronizationLogTypeConsts.FileTransfer, CurrentInspectorate_Id);
                    }
                    else
                    {
                        WriteLog("Отсутствуют файлы для загрузки с сервера.", SynchronizationLogTypeConsts.FileTransfer, CurrentInspectorate_Id);
                    }
                }
                catch (Exception ex)
                {
                    WriteLog("Ошибка при загрузке файлов с сервера. " + ex.GetFullMessage(), SynchronizationLogTypeConsts.ErrorFileTransfer, Current.Inspectorate_Id);
                }
            }
            else
            {
                WriteLog("Папка " + _pathForFiles + @"\IN не существует", SynchronizationLogTypeConsts.FileTransfer, Current.Inspectorate_Id);
            }
        }

        /// <summary>
        /// Runs dbo.spRebuildIndexes on a new admin connection with CommandTimeout 0, which in
        /// ADO.NET means no time limit; the scalar result is ignored. The two-way runs call it
        /// after their download phase, and the recovery runs after their upload phase.
        /// </summary>
        public void RebuildIndexes()
        {
            using (SqlConnection connection = new SqlConnection(UnitOfWorkBase.BuildAdminConnectionString()))
            {
                connection.Open();
                new SqlCommand("exec dbo.spRebuildIndexes", connection) { CommandTimeout = 0 }.ExecuteScalar();
                connection.Close();
            }
        }

        /// <summary>
        /// Runs dbo.spRecalcGenerators the same way; only the recovery runs call it, after their
        /// upload phase.
        /// </summary>
        public void RecalcGenerators()
        {
            using (SqlConnection connection = new SqlConnection(UnitOfWorkBase.BuildAdminConnectionString()))
            {
                connection.Open();
                new SqlCommand("exec dbo.spRecalcGenerators", connection) { CommandTimeout = 0 }.ExecuteScalar();
                connection.Close();
            }
        }

        /// <summary>
        /// Runs dbo.spFillCarSetSpecialDocuments the same way, as the last step of a finished data
        /// phase.
        /// </summary>
        public void FillCarSetSpecialDocuments()
        {
            using (SqlConnection connection = new SqlConnection(UnitOfWorkBase.BuildAdminConnectionString()))
            {
                connection.Open();
                new SqlCommand("exec dbo.spFillCarSetSpecialDocuments", connection) { CommandTimeout = 0 }.ExecuteScalar();
                connection.Close();
            }
        }

        #endregion 
        
        /// <summary>
        /// Освободить ресурсы.
        /// </summary>
        public void Dispose()
        {
            // Closes and disposes the shared connection, disposes the admin unit of work, and
            // drops the proxy reference without closing the proxy.
            if (_connection != null)
            {
                _connection.Close();
            }
            _connection.Dispose();
            if (unitOfWork != null)
            {
                unitOfWork.Dispose();
            }
            _client = null;
        }

        #endregion
    }
}
