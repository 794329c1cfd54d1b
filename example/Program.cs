using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel.Configuration;
using System.Text;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Stubs.SqlServer;

/// <summary>
/// Example: starts the SQL Server stand-in, deploys the main database, opens a unit of work and uses the settings DAOs;
/// then starts the SMEV service stand-in at the configured endpoint and stores and reads back a photocopy through it.
/// Usage: mono Example.exe [port]
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var port = args.Length > 0 ? int.Parse(args[0]) : 14330;
        var dataFolder = Path.Combine(Path.GetTempPath(), "daldenia-example-" + Guid.NewGuid().ToString("N"));
        var server = SqlServerStandIn.Start(port, dataFolder);
        Process smev = null;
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

            var endpoint = ((ClientSection)ConfigurationManager.GetSection("system.serviceModel/client")).Endpoints.Cast<ChannelEndpointElement>().Single(x => x.Contract == "SMEVServiceReference.ISMEVService");
            smev = Process.Start(new ProcessStartInfo("mono", "SmevService.exe " + endpoint.Address.Port) { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true });
            Console.WriteLine(smev.StandardOutput.ReadLine());
            using (var uow = new UnitOfWork())
            {
                var photocopies = new EPGUPhotocopyDAO(uow);
                var scan = new EPGUPhotocopy { ObjectType = "CarOperation", Object_Id = 1, Number = 1, Type = "txt", Image = Encoding.UTF8.GetBytes("скан ПТС") };
                photocopies.SaveImages(new List<EPGUPhotocopy> { scan }, "CarOperation", 1);
                Console.WriteLine("Photocopy stored in the SMEV file store at: " + photocopies.GetChangeAnswerById(scan.Id).Path);
                Console.WriteLine("Photocopy read back: " + Encoding.UTF8.GetString(photocopies.GetByObjectTypeAndIdWeb("CarOperation", 1).Single().Image));
            }
        }
        finally
        {
            if (smev != null)
            {
                smev.Kill();
            }
            server.Stop();
            Directory.Delete(dataFolder, true);
        }
    }
}
