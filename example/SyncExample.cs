/*
 * Runs two exchanges through the sync service so that rows from one database reach a second one.
 * It starts the service on port + 1 with its own data folder, adds a person row to the current
 * database and exchanges. It then switches Current.DatabaseName to DaldeNia2, deploys Main.sql
 * there, adds an inspector with a new inspectorate, exchanges again and prints the persons
 * DaldeNia2 holds. Exchange reads the inspector from Current, so Current.Inspector must be set
 * before each call. The finally block stops the service even when a step throws.
 */
using System;
using System.IO;
using System.Linq;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Stubs.SqlServer;
using IS.DaldeNia.Stubs.SyncService;

/// <summary>
/// Example of the sync client: the inspectorate of database DaldeNia exchanges its rows with the sync service stand-in
/// (port + 1), then a second inspectorate (database DaldeNia2) receives them (a person added here).
/// </summary>
public static class SyncExample
{
    public static void Run(int port, string dataFolder)
    {
        SyncService.Start(port + 1, Path.Combine(dataFolder, "sync-service"), 2021);
        // The port here must match the port + 1 passed to SyncService.Start, or the client has no
        // listener to reach.
        var address = "net.tcp://127.0.0.1:" + (port + 1) + "/DaldeNiaSyncService";
        try
        {
            // The admin unit of work inserts the row by plain SQL, so the first exchange has a
            // person to send.
            using (var uow = UnitOfWork.AsAdmin()) uow.ExecuteCommand("INSERT INTO PersonSet (Name) VALUES (N'Петров П. П.')");
            Exchange(address, dataFolder);
            Current.DatabaseName = "DaldeNia2";
            SqlServerStandIn.Deploy(UnitOfWorkBase.BuildAdminConnectionString(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "Main.sql"));
            using (var uow = new UnitOfWork())
            {
                // Exchange reads the inspectorate id and code from Current.Inspector, so this
                // assignment is what the second exchange uses.
                Current.Inspector = uow.DbSet<Inspector>().Add(new Inspector { FullName = "Сидоров С. С.", Inspectorate = new Inspectorate { Code = 102, CodeWithName = "102 - Гостехнадзор района" } });
                uow.SaveChanges();
            }
            Exchange(address, dataFolder);
            using (var uow = new UnitOfWork())
            {
                Console.WriteLine("DaldeNia2 received persons: " + string.Join(", ", uow.ExecuteQuery<string>("SELECT Name FROM PersonSet").ToList()));
            }
        }
        finally
        {
            SyncService.Stop();
        }
    }

    static void Exchange(string address, string dataFolder)
    {
        Current.Inspectorate_Id = Current.Inspector.Inspectorate_Id;
        Current.InspectorateCode = Current.Inspector.Inspectorate.Code;
        // The data folder is built from Current.DatabaseName, so each database gets its own folder
        // under dataFolder.
        using (var client = new SyncClient(address, true, true, Path.Combine(dataFolder, Current.DatabaseName), false, true, true, true, false, 1, false))
        {
            client.StandartSyncronize(new IS.DaldeNia.Platform.Common.Delegates.ExampleCallback(m => Console.WriteLine(Current.DatabaseName + ": " + m)));
        }
        using (var uow = new UnitOfWork())
        {
            // The count is taken after the client has been disposed, so it shows the log rows
            // present once the exchange is over.
            Console.WriteLine(Current.DatabaseName + " sync log records: " + uow.DbSet<SynchronizationLog>().Count());
        }
    }
}
