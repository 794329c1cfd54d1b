/*
 * Backs up the USMT database in full to a timestamped .bak file under backupPath, using SQL Server
 * Management Objects with the admin login taken from Current.
 */
using System;
using System.IO;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common.USMT
{
    public class USMTLoader : AbstractUSMTLoader
    {
        #region BackUp Methods

        /// <summary>
        /// Архивая
        /// </summary>
        protected override void BackUp()
        {
            var usmtServer = new Server(new ServerConnection(Current.ServerName,Current.DbAdminLogin,Current.DbAdminPassword));
            // File name holds the database name and the current time as
            // day_month_year_hour_minute_second; spaces, for example from the database name, are
            // then replaced with underscores.
            var fileName = string.Format("Archive_{0}_date_{1:dd_MM_yyyy_HH_mm_ss}.bak" ,
                                         usmtDatabaseName,
                                         DateTime.Now);
            fileName = fileName.Replace(' ','_');

            var writerDestiantionFile = backupPath + @"\" + fileName;


            var backUp = new Backup()
                {
                    Action = BackupActionType.Database,
                    BackupSetDescription = "ArchiveDataBase:" + DateTime.Now.ToShortDateString(),
                    BackupSetName = "Archive",
                    Database = usmtDatabaseName
                };


            var destination = new BackupDeviceItem(writerDestiantionFile, DeviceType.File); //куда

            var db = usmtServer.Databases[usmtDatabaseName];

            // Initialize overwrites existing backup sets on the file, Checksum verifies pages,
            // Incremental false makes a full backup, and RetainDays is 1.
            backUp.Initialize = true;
            backUp.Checksum = true;
            backUp.ContinueAfterError = true;
            backUp.Devices.Add(destination);
            backUp.Incremental = false;
            backUp.RetainDays = 1;
            backUp.LogTruncation = BackupTruncateLogType.TruncateOnly;
            backUp.FormatMedia = false;
            var sqlJobServer = usmtServer.JobServer;
            // Runs the backup on the server and returns when it finishes.
            backUp.SqlBackup(usmtServer);
        }

        #endregion 
    }
}
