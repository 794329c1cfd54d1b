/*
 * Tests EPGUPhotocopyDAO, PhotocopyHelper, FileExchangeDAO and the EPGU switch against the shared
 * database and a separate service process started by SmevServiceFixture. Saved photocopy bytes
 * leave the table for a file store reached through that service, keeping a Path or a FileId. The
 * loading methods fetch the bytes back, so most tests save through the Save helper and read
 * through a fresh UnitOfWork. Unfetchable files surface as a dialog on the desktop load and as
 * exceptions on the web loads. Inspectorate and region codes in Current steer the sending paths,
 * so they are reset per test.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.ServiceModel.Configuration;
using System.Windows.Forms;
using IS.DaldeNia.Core.Common;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common.EPGU;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.DAL.Common;
using Xunit;

namespace IS.DaldeNia.DAL.Common.Tests
{
    /// <summary>
    /// The SMEV service stand-in (stubs/SmevService) run as its own process on the port of the configured
    /// SMEVServiceReference.ISMEVService endpoint (hosted in this process, Mono's ServiceHost loses the client section).
    /// </summary>
    public class SmevServiceFixture : IDisposable
    {
        private readonly Process _service;

        public SmevServiceFixture()
        {
            // The process listens on the port of the configured client endpoint for the
            // ISMEVService contract, so the code under test reaches it with no extra settings.
            var client = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            var address = client.Endpoints.Cast<ChannelEndpointElement>().Single(x => x.Contract == "SMEVServiceReference.ISMEVService").Address;
            _service = Process.Start(new ProcessStartInfo("mono", "SmevService.exe " + address.Port) { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true });
            // Reading the first output line blocks until the process prints its ready message, so
            // tests start only once it listens.
            Assert.StartsWith("SMEV service stand-in listening", _service.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            _service.Kill();
            // Waiting after Kill means the process has ended before disposal returns.
            _service.WaitForExit();
        }
    }

    [Collection("Database")]
    public class PhotocopyTests : IClassFixture<SmevServiceFixture>
    {
        private readonly DatabaseFixture _db;

        public PhotocopyTests(DatabaseFixture db)
        {
            _db = db;
            // xUnit builds a new class instance per test, so these resets run before every test
            // and undo codes that earlier tests changed.
            Current.DbInspectorateCode = 0;
            Current.RegionCode = Current.DbRegionCode = null;
        }

        /// <summary>
        /// Arbitrary content that fetched images are compared against.
        /// </summary>
        private static readonly byte[] Scan = { 1, 2, 3, 250 };

        /// <summary>Saves one photocopy of each of the given contents (null: a path the store never handed out).</summary>
        private static List<EPGUPhotocopy> Save(string objectType, long objectId, params byte[][] contents)
        {
            using (var uow = new UnitOfWork())
            {
                // Number counts from 1 in argument order and DownloadDate grows by one minute per
                // item. A null content gets a path with no file behind it, so loading that item
                // cannot fetch anything. Inspector_Id comes from the last NewInspector call.
                var images = contents.Select((x, i) => new EPGUPhotocopy { ObjectType = objectType, Object_Id = objectId, Number = i + 1, Type = "jpg", Image = x, Path = x == null ? "DefaultStorage/none/missing.jpg" : null, DownloadDate = DateTime.Now.AddMinutes(i), Inspector_Id = Current.Inspector_Id }).ToList();
                // SaveImages sends the bytes to the store and clears Image. The returned objects
                // carry the assigned ids and paths that later asserts use.
                new EPGUPhotocopyDAO(uow).SaveImages(images, objectType, objectId);
                return images;
            }
        }

        [Fact]
        public void DesktopLoadFetchesContentAndShowsTheFilesThatCannotBeFetched()
        {
            _db.NewInspector();
            Save("CarOperation", 18, Scan, null);
            // With no DISPLAY, a headless X server is started. -displayfd 1 makes it print the
            // chosen display number on stdout, which then becomes DISPLAY.
            var xvfb = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))
                ? Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp -terminate") { UseShellExecute = false, RedirectStandardOutput = true })
                : null;
            if (xvfb != null)
            {
                Environment.SetEnvironmentVariable("DISPLAY", ":" + xvfb.StandardOutput.ReadLine().Trim());
            }
            var dialogs = new List<string>();
            // Every 200 ms the timer closes any open form and records its title. This lets the
            // warning dialog for the unfetchable file end while its own message loop runs, instead
            // of blocking the test.
            using (var closer = new Timer { Interval = 200 })
            using (var uow = new UnitOfWork())
            {
                closer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        dialogs.Add(form.Text);
                        form.Close();
                    }
                };
                closer.Start();
                // as on a window's thread
                var context = System.Threading.SynchronizationContext.Current;
                System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                // The desktop load does not throw for the missing file. That row comes back with a
                // null Image and the problem is reported through a dialog.
                var list = new EPGUPhotocopyDAO(uow).GetByObjectTypeAndId("CarOperation", 18);
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
                Assert.Equal(Scan, list.Single(x => x.Number == 1).Image);
                Assert.Null(list.Single(x => x.Number == 2).Image);
            }
            // Exactly one dialog is shown for the one unfetchable file.
            Assert.Equal(new[] { "Внимание!" }, dialogs);
        }

        [Fact]
        public void WebLoadsFetchContentAndThrowWhenAFileCannotBeFetched()
        {
            _db.NewInspector();
            var saved = Save("Decision", 19, Scan, new byte[] { 9, 8 });
            using (var uow = new UnitOfWork())
            {
                var dao = new EPGUPhotocopyDAO(uow);
                // The Ched row has a FileId but no Path, so the web loads return it without
                // content rather than failing.
                uow.DbSet<EPGUPhotocopy>().Add(new EPGUPhotocopy { ObjectType = "Ched", Object_Id = 19, Number = 1, FileId = "ched-file", DownloadDate = DateTime.Now });
                uow.SaveChanges();
                Assert.Equal(new[] { Scan, new byte[] { 9, 8 } }, dao.GetByObjectTypeAndIdWeb("Decision", 19).OrderBy(x => x.Number).Select(x => x.Image));
                // The optional third argument narrows the load to one photocopy id.
                Assert.Equal(new byte[] { 9, 8 }, dao.GetByObjectTypeAndIdWeb("Decision", 19, saved[1].Id).Single().Image);
                var both = dao.GetByObjectIdAndCollectionTypeWeb(19, new[] { "Decision", "Ched" });
                Assert.Equal(3, both.Count);
                Assert.Null(both.Single(x => x.ObjectType == "Ched").Image);
                Assert.Equal(Scan, dao.GetAnswerById(saved[0].Id).Image);
                Assert.Equal(new byte[] { 9, 8 }, dao.GetFilesByObjectId(19, "Decision").Image);
                Assert.Equal(new byte[] { 9, 8 }, dao.GetFilesByObjectId(19, "Decision", true).Image);
                // With no flag or true, the bytes of number 2 come back. With false the row comes
                // back without Image.
                Assert.Null(dao.GetFilesByObjectId(19, "Decision", false).Image);
                Assert.Equal(new byte[] { 9, 8 }, dao.GetDecisionAboutSuspensionById(19, "Decision").Image);
                // Content is fetched by Path alone, so a bare object holding the saved path is
                // enough.
                Assert.Equal(Scan, dao.ReceivingProcessing(new List<EPGUPhotocopy> { new EPGUPhotocopy { Path = saved[0].Path } }).Single().Image);
            }

            // Suspension 19 has one missing file, so the web loads below throw where the desktop
            // load showed a dialog.
            var missing = Save("Suspension", 19, Scan, null);
            using (var uow = new UnitOfWork())
            {
                var dao = new EPGUPhotocopyDAO(uow);
                Assert.Contains("Не удалось загрузить файл:", Assert.Throws<Exception>(() => dao.GetByObjectTypeAndIdWeb("Suspension", 19)).Message);
                // A single missing file fails the whole list with a message naming the file.
                // GetAnswerById puts the store's not-found error in the inner exception.
                Assert.Contains("Файл не найден", Assert.Throws<Exception>(() => dao.GetAnswerById(missing[1].Id)).InnerException.Message);
                Assert.Throws<Exception>(() => dao.GetDecisionAboutSuspensionById(19, "Suspension"));
            }
        }

        [Fact]
        public void MetadataIsReadWithoutFetchingContent()
        {
            var inspector = _db.NewInspector();
            var saved = Save("EPGUCarRegistrationStatement", 20, Scan, Scan);
            Save("EPGUCarRegistrationStatementCar", 20, Scan);
            Current.RegionCode = 77;
            using (var uow = new UnitOfWork())
            {
                var dao = new EPGUPhotocopyDAO(uow);
                Assert.True(dao.HasImages(20, "EPGUCarRegistrationStatement"));
                Assert.False(dao.ExistsValue("EPGUCarRegistrationStatement", 21));
                Assert.True(dao.Exists(saved[1].Id));
                // Both id and number must match: saved[1] has number 2.
                Assert.True(dao.FullExists(saved[1].Id, 2));
                Assert.False(dao.FullExists(saved[1].Id, 1));
                Assert.Equal(2, dao.GetMaxNumber("EPGUCarRegistrationStatement", 20));
                // An object with no photocopies gives 0.
                Assert.Equal(0, dao.GetMaxNumber("EPGUCarRegistrationStatement", 21));
                Assert.Equal(2, dao.GetCountByObjectTypeAndId("EPGUCarRegistrationStatement", 20));
                Assert.Equal(inspector.FullName, dao.GetByObjectIdAndType(20, new[] { "EPGUCarRegistrationStatementCar", "Other" }).Single().Inspector.FullName);
                // For object 20 this gives the statement's two photocopies, not the car's one.
                Assert.Equal(2, dao.GetByObjectIdStatement(20, "EPGUCarRegistration").Count);
                // GetChangeAnswerById reads metadata only, so Image stays null even though the
                // file exists.
                Assert.Null(dao.GetChangeAnswerById(saved[0].Id).Image);
                // The ids come as a comma-separated string. The leading space, the non-numeric x
                // and the unknown 999 do not stop 20 from matching.
                Assert.Equal(new[] { saved[0].Path }, dao.GetEPGUPhotocopiesByIds(" 20,x,999", "EPGUCarRegistrationStatement").Where(x => x.Number == 1).Select(x => x.Path));
                Assert.False(dao.IsUseChed("ched-file"));
            }
        }

        [Fact]
        public void SavingASetMovesTheBytesToTheStore()
        {
            _db.NewInspector();
            var saved = Save("Car", 21, Scan, new byte[] { 7 });
            // The returned objects no longer hold bytes; only the store does.
            Assert.All(saved, x => Assert.Null(x.Image));
            using (var uow = new UnitOfWork())
            {
                var dao = new EPGUPhotocopyDAO(uow);
                var kept = dao.GetByObjectTypeAndIdWeb("Car", 21).Single(x => x.Number == 1);
                // Passing only the renumbered item and one new item replaces the set: number 2 is
                // dropped, leaving 3 and 4.
                kept.Number = 3;
                var added = new EPGUPhotocopy { ObjectType = "Car", Object_Id = 21, Number = 4, Type = "png", Image = new byte[] { 5, 5 } };
                dao.SaveImages(new List<EPGUPhotocopy> { kept, added }, "Car", 21);
                Assert.Equal(new[] { 3, 4 }, dao.GetByObjectTypeAndIdWeb("Car", 21).Select(x => x.Number.Value).OrderBy(x => x));
                Assert.Equal(new byte[] { 5, 5 }, dao.GetAnswerById(added.Id).Image);
                Assert.Equal(Scan, dao.GetByObjectTypeAndIdWeb("Car", 21).Single(x => x.Number == 3).Image);

                var stored = new EPGUPhotocopy { Path = "kept/path.jpg", Image = Scan };
                // When a Path is already set, the bytes are cleared and the Path kept.
                dao.tryToEraseImageBinary(stored);
                Assert.Equal("kept/path.jpg", stored.Path);
                Assert.Null(stored.Image);

                // The unsaved id -1 causes no error; only added is deleted, leaving one photocopy.
                dao.DeleteImagesToDelete(new List<EPGUPhotocopy> { added, new EPGUPhotocopy { Id = -1 } });
                Assert.Equal(1, dao.GetCountByObjectTypeAndId("Car", 21));
                dao.DeleteObjectImages("Car", 21);
                Assert.False(dao.HasImages(21, "Car"));
            }
        }

        [Fact]
        public void SendingOnePhotocopyStoresItOrThrows()
        {
            var p = new EPGUPhotocopy { ObjectType = "Car", Type = "pdf", Image = Scan };
            Assert.True(EPGUPhotocopyDAO.TryToSendImage(p, false, null));
            // The static send needs no unit of work, and the stored path starts with
            // DefaultStorage/ followed by the object type.
            Assert.StartsWith("DefaultStorage/Car/", p.Path);
            Assert.True(EPGUPhotocopyDAO.TryToSendFileChed(p, false, "pgu-1"));
            Assert.NotNull(p.FileId);
            using (var uow = new UnitOfWork())
            {
                Assert.Equal(Scan, new EPGUPhotocopyDAO(uow).ReceivingProcessing(new List<EPGUPhotocopy> { new EPGUPhotocopy { Path = p.Path } }).Single().Image);
            }

            var empty = new EPGUPhotocopy { ObjectType = "Car", Type = "pdf" };
            // With no Image and inspectorate code 0, sending throws ApplicationException. With a
            // nonzero DbInspectorateCode the same empty photocopy returns true and gets no Path,
            // and the CHED send throws a plain Exception instead.
            Assert.Contains("Нет содержимого файла", Assert.Throws<ApplicationException>(() => EPGUPhotocopyDAO.TryToSendImage(empty, false, null)).Message);
            Current.DbInspectorateCode = 5;
            Assert.True(EPGUPhotocopyDAO.TryToSendImage(empty, false, null));
            Assert.Null(empty.Path);
            Assert.Contains("не онлайн", Assert.Throws<Exception>(() => EPGUPhotocopyDAO.TryToSendFileChed(p, false, "pgu-1")).Message);
        }

        [Fact]
        public void AnswerDocumentsAreNumberedStoredAndReplaced()
        {
            var inspector = _db.NewInspector();
            Save("Answer", 22, Scan);
            using (var uow = new UnitOfWork())
            {
                var dao = new EPGUPhotocopyDAO(uow);
                // Object 22 already has number 1, so the answer gets number 2. Its type is html,
                // its name is the title plus .html, and its inspector comes from Current.
                var answer = dao.CreatePhotocopyAnswer(new byte[] { 60, 104, 62 }, 22, "Answer", null, null, "Ответ");
                Assert.Equal(new object[] { 2, "html", "Ответ.html", inspector.Id }, new object[] { answer.Number, answer.Type, answer.Name, answer.Inspector_Id });
                Assert.Null(dao.GetChangeAnswerById(answer.Id).Image);
                Assert.Equal(new byte[] { 60, 104, 62 }, dao.GetAnswerById(answer.Id).Image);

                Current.RegionCode = 77;
                // With RegionCode 77 and a pgu id, the answer goes out as a pdf with a FileId and
                // no Path, so GetAnswerById returns no bytes. It keeps number 2, which is why the
                // final query separates the rows by type.
                var ched = dao.CreatePhotocopyAnswer(Scan, 22, "Answer", answer.Id, "pgu-22");
                Assert.Equal("pdf", ched.Type);
                Assert.Null(ched.Path);
                Assert.NotNull(ched.FileId);
                Assert.Null(dao.GetAnswerById(ched.Id).Image);

                // The saved scan becomes number 3 with type pdf taken from the file name, and only
                // its metadata row lacks the bytes.
                var next = dao.SavePhotocopyOnServerAndBase(answer.Id, new byte[] { 37, 80 }, "scan.pdf");
                var nextRow = dao.GetChangeAnswerById(next);
                Assert.Equal(new object[] { 3, "pdf", null }, new object[] { nextRow.Number, nextRow.Type, nextRow.Image });
                Assert.Equal(new byte[] { 37, 80 }, dao.GetAnswerById(next).Image);

                var oldPath = nextRow.Path;
                // New bytes are stored under a new path, replacing the row's old one.
                dao.SaveChangePhotocopy(next, new byte[] { 1 });
                Assert.NotEqual(oldPath, dao.GetChangeAnswerById(next).Path);
                Assert.Equal(new byte[] { 1 }, dao.GetAnswerById(next).Image);

                // This overload replaces the answer's content and type, docx from the file name.
                // The result is read from a new unit of work below.
                dao.GetChangeAnswerById(answer.Id, new byte[] { 2 }, "answer.docx");
            }
            using (var uow = new UnitOfWork())
            {
                var row = new EPGUPhotocopyDAO(uow).GetChangeAnswerById(uow.DbSet<EPGUPhotocopy>().Where(x => x.Object_Id == 22 && x.Number == 2 && x.Type != "pdf").Select(x => x.Id).Single());
                Assert.Equal(new object[] { "docx", new byte[] { 2 } }, new object[] { row.Type, row.Image });
            }
        }

        [Fact]
        public void BitmapIsBuiltFromStoredBytesOrFromTheStore()
        {
            byte[] png;
            // A 3x2 PNG with one red pixel at (2,1) lets both sources be checked by size and by
            // that pixel.
            using (var image = new Bitmap(3, 2))
            using (var ms = new MemoryStream())
            {
                image.SetPixel(2, 1, Color.Red);
                image.Save(ms, ImageFormat.Png);
                png = ms.ToArray();
            }
            var sent = new EPGUPhotocopy { ObjectType = "Photocopy", Type = "png", Image = png };
            EPGUPhotocopyDAO.TryToSendImage(sent, false, null);

            // The first source is decoded from its bytes. The second has only the path the send
            // produced, so GetBitmap fetches the bytes from the store.
            foreach (var source in new[] { new Photocopy { Image = png }, new Photocopy { Path = sent.Path } })
            {
                using (var bitmap = PhotocopyHelper.GetBitmap(source))
                {
                    Assert.Equal(new Size(3, 2), bitmap.Size);
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(2, 1).ToArgb());
                }
            }
            // A null input gives null instead of throwing.
            Assert.Null(PhotocopyHelper.GetBitmap(null));
        }

        [Fact]
        public void FileExchangeUploadsALocalFile()
        {
            // The .txt suffix is checked below as kept in the uploaded FilePath.
            var local = Path.GetTempFileName() + ".txt";
            File.WriteAllText(local, "письмо");
            try
            {
                var file = new FileExchange { LocalFilePath = local, FileName = "письмо.txt" };
                string error;
                using (var uow = new UnitOfWork())
                {
                    Assert.True(new FileExchangeDAO(uow).SendFile(file, out error));
                }
                Assert.Null(error);
                Assert.EndsWith(".txt", file.FilePath);
                string reason = null;
                // The text is read back from the store by the returned FilePath to confirm the
                // upload's content.
                using (var reader = new StreamReader(new SMEVFileTransferHelper().GetFile(file.FilePath, EnumFileModelType.FileExchange, ref reason)))
                {
                    Assert.Equal("письмо", reader.ReadToEnd());
                }
            }
            finally
            {
                File.Delete(local);
            }
        }

        /// <summary>FileExchangeDAO.SendFile in a domain whose configuration has no SMEV service endpoint.</summary>
        public class UnconfiguredUpload : MarshalByRefObject
        {
            public string Run(string local)
            {
                string error;
                var file = new FileExchange { LocalFilePath = local };
                return new FileExchangeDAO(null).SendFile(file, out error) + " " + file.FilePath + error;
            }
        }

        [Fact]
        public void FileExchangeUploadFailsWhenTheServiceIsNotConfigured()
        {
            var config = Path.GetTempFileName();
            File.WriteAllText(config, "<configuration />");
            // The new domain's configuration file is empty, so it has no client endpoint, while
            // assemblies still load from the test folder.
            var domain = AppDomain.CreateDomain("unconfigured", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                var upload = (UnconfiguredUpload)domain.CreateInstanceAndUnwrap(typeof(UnconfiguredUpload).Assembly.FullName, typeof(UnconfiguredUpload).FullName);
                // The config file doubles as the local file to upload. The result is False, one
                // space, an empty FilePath and the error message.
                Assert.Equal("False СМЭВ сервис не настроен", upload.Run(config));
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        [Fact]
        public void EpguStaysOffWithItsRegionOptionOnBecauseNoRegionIsLicensed()
        {
            using (var uow = new UnitOfWork())
            {
                // Region option 49 is stored with value "1" and read back through the DAO.
                uow.DbSet<RegionOption>().Add(new RegionOption { RegionOptionType_Id = 49, ValueData = "1" });
                uow.SaveChanges();
                Assert.Equal("1", new RegionOptionDAO(uow).Get(49).ValueData);
            }
            Current.IsSA = false;
            Current.DbRegionCode = 77;
            // With IsSA false and region code 77, GetIsUseEPGU stays false even though option 49
            // is on.
            Assert.False(EPGUCommonHelper.GetIsUseEPGU());
        }
    }
}
