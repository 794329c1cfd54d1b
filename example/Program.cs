using System;
using System.IO;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Stubs.SqlServer;

/// <summary>
/// Example: starts the SQL Server stand-in, deploys the main database, opens a unit of work and uses the settings DAOs.
/// Usage: mono Example.exe [port]
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var port = args.Length > 0 ? int.Parse(args[0]) : 14330;
        var dataFolder = Path.Combine(Path.GetTempPath(), "daldenia-example-" + Guid.NewGuid().ToString("N"));
        var server = SqlServerStandIn.Start(port, dataFolder);
        try
        {
            Current.ServerName = "127.0.0.1," + port;
            Current.DatabaseName = "DaldeNia";
            Current.DbAdminLogin = Current.Login = "sa";
            Current.DbAdminPassword = Current.Password = "example";
            SqlServerStandIn.Deploy(UnitOfWorkBase.BuildAdminConnectionString(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "Main.sql"));

            using (var uow = new UnitOfWork())
            {
                Current.Inspector = uow.DbSet<Inspector>().Add(new Inspector { FullName = "Петров П. П.", Inspectorate = new Inspectorate { Code = 101, CodeWithName = "101 - Гостехнадзор района" } });
                uow.DbSet<AutoCompleteType>().Add(new AutoCompleteType { Id = 1, Code = "Color", Title = "Цвет" });
                uow.SaveChanges();

                var userOptions = new UserOptionDAO(uow);
                userOptions.SetCurrentUserOption("PeriodSMEVGetResult", "45");
                var autoComplete = new AutoCompleteDAO(uow);
                autoComplete.Load(null);
                autoComplete.AddValue(null, "тёмно-зелёный", 1);
                new OptionDAO(uow).Add(new Option { OptionType_Id = PlatformOptionTypeConst.CompressImage, Inspectorate_Id = Current.Inspector.Inspectorate_Id, ValueData = "True" });
                uow.SaveChanges();
            }

            using (var uow = new UnitOfWork())
            {
                var web = new UserOptionWebDAO(uow);
                Console.WriteLine("User option PeriodSMEVGetResult (stored): " + web.GetInt(Current.Inspector_Id, "PeriodSMEVGetResult"));
                Console.WriteLine("User option PathToExportImns (default): " + web.GetString(Current.Inspector_Id, "PathToExportImns"));
                var autoComplete = new AutoCompleteDAO(uow);
                autoComplete.Load(null);
                Console.WriteLine("Autocomplete Color: " + string.Join(", ", autoComplete.GetValueByType("Color")));
                var options = new OptionDAO(uow);
                Console.WriteLine("Inspectorate option CompressImage (stored): " + options.Get(Current.Inspector.Inspectorate_Id, PlatformOptionTypeConst.CompressImage).ValueData);
                Console.WriteLine("Inspectorate option IsFiasClassifier (default): " + options.Get(Current.Inspector.Inspectorate_Id, PlatformOptionTypeConst.IsFiasClassifier).ValueData);
                Console.WriteLine("Region option 64 (default): " + ((IGetOption)new RegionOptionDAO(uow)).GetOptionString(64));
            }

            SyncExample.Run(port, dataFolder);
        }
        finally
        {
            server.Stop();
            Directory.Delete(dataFolder, true);
        }
    }
}
