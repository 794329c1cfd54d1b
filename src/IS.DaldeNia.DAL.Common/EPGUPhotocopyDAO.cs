/*
 * Reads and writes EPGUPhotocopy rows, which are grouped by an ObjectType plus Object_Id pair,
 * through the inherited DbSet and _unitOfWork. Read methods copy the rows and fill any missing
 * Image bytes from SMEVFileTransferHelper, using Path for default storage or FileId for FileChed
 * storage. This fetching happens only when Current.DbInspectorateCode is 0 and the helper reports
 * that it is configured. Write methods upload the bytes with TryToSendImage or TryToSendFileChed,
 * store the returned Path or FileId, and then null Image so that the row keeps a reference instead
 * of the content. Most public methods rethrow failures as an Exception that wraps the original
 * one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using Consts = IS.DaldeNia.Platform.Core.Data.Consts;
using System.Windows.Forms;

using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using System.Data.Entity;

namespace IS.DaldeNia.DAL.Common
{
	public class EPGUPhotocopyDAO : AbstractDAO<EPGUPhotocopy>, IEPGUPhotocopyDAO
	{
		public EPGUPhotocopyDAO(UnitOfWorkBase context) : base(context) { }
		public bool HasImages(long object_Id, string objectType)
		{
			return DbSet.Where(x => x.Object_Id == object_Id && x.ObjectType == objectType).Count() > 0;
		}
		public bool Exists(long photocopyId)
		{
			return DbSet.Where(x => x.Id == photocopyId).Count() > 0;
		}
		/// <summary>
		/// True only when a single row matches both Id and Number. SaveImages relies on this to
		/// skip images whose stored row is unchanged.
		/// </summary>
		public bool FullExists(long photocopyId, int number)
		{
			return DbSet.Where(x => x.Id == photocopyId && x.Number == number).Count() > 0;
		}
		/// <summary>
		/// Uses the same filter as HasImages, with the operands in a different order.
		/// </summary>
		public bool ExistsValue(string objectType, long object_Id)
		{
			return DbSet.Where(x => x.ObjectType == objectType && x.Object_Id == object_Id).Count() > 0;
		}
		/// <summary>
		/// True only for a non-blank fileId when the region's license flag allows FileChed. A
		/// record that has only a FileId can be fetched only when this returns true.
		/// </summary>
		public bool IsUseChed(string fileId)
		{
			return !String.IsNullOrWhiteSpace(fileId) && SMEVServiceLicense.AdditionalFunctionsForRegion.GetIsUseChed(Current.RegionCode);
		}

		/// <summary>
		/// Loaded bytes are set on new EPGUPhotocopy instances, not on the objects that the query
		/// returned. Unlike ReceivingProcessing, this method does not copy Name.
		/// </summary>
		public List<EPGUPhotocopy> GetByObjectTypeAndId(string objectType, long object_Id)
		{
			List<EPGUPhotocopy> hasBytesImages = new List<EPGUPhotocopy>();
			List<EPGUPhotocopy> possibleImages = DbSet.Where(x => x.ObjectType == objectType && x.Object_Id == object_Id).ToList();
			// When the code is nonzero or the helper is not configured, the queried entities are
			// returned as they are, without any fetching.
			if (Current.DbInspectorateCode == 0)
			{
				SMEVFileTransferHelper smevHelper = new SMEVFileTransferHelper();
				if (smevHelper.IsServiceConfigurated())
				{
					List<string> notAvailableImages = new List<string>();
					string fileReason = null;
					// A single fileReason is passed by ref to every GetFile call. Each failure
					// records the value it holds right after that call.
					foreach (EPGUPhotocopy p in possibleImages)
					{
						EPGUPhotocopy newPhotocopy = new EPGUPhotocopy();
						newPhotocopy.Id = p.Id;
						newPhotocopy.Image = p.Image;
						newPhotocopy.Number = p.Number;
						newPhotocopy.Object_Id = p.Object_Id;
						newPhotocopy.ObjectType = p.ObjectType;
						newPhotocopy.Path = p.Path;
						newPhotocopy.Type = p.Type;
						newPhotocopy.FileId = p.FileId;
						hasBytesImages.Add(newPhotocopy);
					}
					foreach (EPGUPhotocopy p in hasBytesImages)
					{
						if (p.Image == null)
						{
							// Path takes precedence. FileId is used only when Path is blank and
							// IsUseChed is true. A record that has neither keeps a null Image and
							// is not reported as a failure.
							if (!String.IsNullOrWhiteSpace(p.Path) || IsUseChed(p.FileId))
							{
								using (var ms = new MemoryStream())
								{
									Stream file;
									if (!String.IsNullOrWhiteSpace(p.Path))
										file = smevHelper.GetFile(p.Path, EnumFileModelType.DefaultStorage, ref fileReason);
									else //это всегда будет файл чеда, так как если его нету а путь есть + услоие выше, то работаем в РЦхэд 
										file = smevHelper.GetFile(p.FileId, EnumFileModelType.FileChed, ref fileReason);
									if (file != null)
									{
										file.CopyTo(ms);
										p.Image = ms.ToArray();
									}
									else
									{
										p.Image = null;
										notAvailableImages.Add(fileReason);
									}
								}
							}
						}
					}
					// Failures do not stop the loop. After all records are processed, every reason
					// is joined behind a newline and shown in one warning box. For example, two
					// failures use the plural wording followed by the two reasons on separate
					// lines. The list is still returned, with null Image on the failed records.
					if (notAvailableImages.Count > 0)
					{
						string notAvailableFilePaths = "";
						foreach (string reason in notAvailableImages)
						{
							notAvailableFilePaths = notAvailableFilePaths + Environment.NewLine + reason;
						}
						notAvailableFilePaths = string.Format("Не удалось загрузить {0}:{1}",
							(notAvailableImages.Count > 1 ? "несколько файлов" : "файл"), notAvailableFilePaths);
						MessageBox.Show(notAvailableFilePaths, "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				else
					hasBytesImages = possibleImages;
			}
			else
				hasBytesImages = possibleImages;

			return hasBytesImages;
		}

		/// <summary>
		/// Does the same copy-and-fetch as GetByObjectTypeAndId but works on a caller-supplied list
		/// and also copies Name. If any file fails, it throws with the joined reasons, so the
		/// caller gets no list at all.
		/// </summary>
		public List<EPGUPhotocopy> ReceivingProcessing(List<EPGUPhotocopy> list)
		{
			var hasBytesImages = new List<EPGUPhotocopy>();

			if (Current.DbInspectorateCode == 0)
			{
				SMEVFileTransferHelper smevHelper = new SMEVFileTransferHelper();
				if (smevHelper.IsServiceConfigurated())
				{
					var notAvailableImages = new List<string>();
					string fileReason = null;
					foreach (var p in list)
					{
						var newPhotocopy = new EPGUPhotocopy();
						newPhotocopy.Id = p.Id;
						newPhotocopy.Image = p.Image;
						newPhotocopy.Number = p.Number;
						newPhotocopy.Name = p.Name;
						newPhotocopy.Object_Id = p.Object_Id;
						newPhotocopy.ObjectType = p.ObjectType;
						newPhotocopy.Path = p.Path;
						newPhotocopy.Type = p.Type;
						newPhotocopy.FileId = p.FileId;
						hasBytesImages.Add(newPhotocopy);
					}
					foreach (var p in hasBytesImages)
					{
						if (p.Image == null)
						{
							if (!String.IsNullOrWhiteSpace(p.Path) || IsUseChed(p.FileId))
							{
								using (var ms = new MemoryStream())
								{
									Stream file;
									if (!String.IsNullOrWhiteSpace(p.Path))
										file = smevHelper.GetFile(p.Path, EnumFileModelType.DefaultStorage, ref fileReason);
									else //это всегда будет файл чеда, так как если его нету а путь есть + услоие выше, то работаем в РЦхэд 
										file = smevHelper.GetFile(p.FileId, EnumFileModelType.FileChed, ref fileReason);
									if (file != null)
									{
										file.CopyTo(ms);
										p.Image = ms.ToArray();
									}
									else
									{
										p.Image = null;
										notAvailableImages.Add(fileReason);
									}
								}
							}
						}
					}
					if (notAvailableImages.Count > 0)
					{
						string notAvailableFilePaths = "";
						foreach (string reason in notAvailableImages)
						{
							notAvailableFilePaths = notAvailableFilePaths + Environment.NewLine + reason;
						}
						notAvailableFilePaths = string.Format("Не удалось загрузить {0}:{1}",
							(notAvailableImages.Count > 1 ? "несколько файлов" : "файл"), notAvailableFilePaths);
						throw new Exception(notAvailableFilePaths);
					}
				}
				else
					hasBytesImages = list;
			}
			else
				hasBytesImages = list;

			return hasBytesImages;
		}

		public List<EPGUPhotocopy> GetByObjectTypeAndIdWeb(string objectType, long object_Id, Nullable<long> photocopyId = null)
		{
			// A null photocopyId compares Id with itself, which turns that condition off.
			// Otherwise only that one Id can match.
			List<EPGUPhotocopy> answers = DbSet.Where(x => x.Id == (photocopyId == null ? x.Id : photocopyId) && x.ObjectType == objectType && x.Object_Id == object_Id).ToList();
			return ReceivingProcessing(answers);
		}
		public List<EPGUPhotocopy> GetByObjectIdAndCollectionTypeWeb(long object_Id, IEnumerable<string> collectionType)
		{
			// Keeps rows whose ObjectType is any of the collectionType values.
			List<EPGUPhotocopy> answers = DbSet.Where(x => x.Object_Id == object_Id && collectionType.Contains(x.ObjectType)).ToList();
			return ReceivingProcessing(answers);
		}

		public int GetMaxNumber(string objectType, long object_Id)
		{
			// Max over nullable ints is null when no row matches, so the method returns 0 in that
			// case. Numbers 1 and 3 give 3.
			Nullable<int> maxIndex = DbSet.Where(o => o.ObjectType == objectType && o.Object_Id == object_Id).Select(o => o.Number).Max();
			if (maxIndex.HasValue)
				return maxIndex.Value;
			return 0;
		}
		/// <summary>
		/// First removes stored rows of this object whose Id is absent from images. Then, for each
		/// image with no row matching both Id and Number, it adds the image: a new Id is added
		/// directly, while an existing Id has its old row replaced. Number must have a value or
		/// .Value throws. Everything is committed by the single SaveChanges at the end.
		/// </summary>
		public void SaveImages(List<EPGUPhotocopy> images, string objectType, long object_Id)
		{
			//удаление лишних
			foreach (EPGUPhotocopy p in DbSet.Where(x => x.ObjectType == objectType && x.Object_Id == object_Id).ToList())
			{
				if (images.FindAll(x => x.Id == p.Id).Count == 0)
				{
					DbSet.Remove(p);
				}
			}
			//добавление
			foreach (EPGUPhotocopy p in images)
			{
				if (!FullExists(p.Id, p.Number.Value))
				{
					if (!Exists(p.Id))
					{
						tryToEraseImageBinary(p);
						DbSet.Add(p);
					}
					else
					{
						// Single throws on zero or several matches. Exists has just confirmed at
						// least one.
						var existing = DbSet.Where(x => x.Id == p.Id).Single();
						DbSet.Remove(existing);
						tryToEraseImageBinary(p);
						DbSet.Add(p);
					}
				}
			}

			_unitOfWork.SaveChanges();
		}
		public void DeleteObjectImages(string objectType, long object_Id)
		{
			// Removes every row of the object, then commits them all in one call.
			foreach (EPGUPhotocopy p in DbSet.Where(x => x.ObjectType == objectType && x.Object_Id == object_Id).ToList())
			{
				DbSet.Remove(p);
			}
			_unitOfWork.SaveChanges();
		}
		public void DeleteImagesToDelete(List<EPGUPhotocopy> images)
		{//удаление лишних
			// Ids with no stored row are ignored.
			foreach (EPGUPhotocopy p in images)
			{
				if (Exists(p.Id))
				{
					DbSet.Remove(DbSet.Where(x => x.Id == p.Id).Single());
				}
			}

			_unitOfWork.SaveChanges();
		}

		/// <summary>
		/// A record without Path is uploaded first, and Image is nulled only if that upload
		/// produced a Path. When TryToSendImage skips the upload (code nonzero or helper not
		/// configured), Path stays blank and the bytes remain in the row. A record that already has
		/// a Path always loses its bytes.
		/// </summary>
		public void tryToEraseImageBinary(EPGUPhotocopy p)
		{
			if (String.IsNullOrWhiteSpace(p.Path))
			{
				TryToSendImage(p, false, null);
				if (!String.IsNullOrWhiteSpace(p.Path))
					p.Image = null;
			}
			else
				p.Image = null;
		}
		/// <summary>
		/// Returns true whenever it does not throw. It uploads when the code is 0 and the helper is
		/// configured, or whenever isFromService is true, which bypasses both checks. A blank
		/// returned path throws ApplicationException with the helper's reason. A successful upload
		/// overwrites p.Path.
		/// </summary>
		public static bool TryToSendImage(EPGUPhotocopy p, bool isFromService, UnitOfWorkBase unitOfWork)
		{
			var path = "";
			var smevHelper = new SMEVFileTransferHelper();
			if (Current.DbInspectorateCode == 0 || isFromService)
			{
				if (smevHelper.IsServiceConfigurated() || isFromService)
				{
					string reason;
					path = smevHelper.SendFile(p.Image, p.ObjectType, p.Type, unitOfWork, Consts.EnumFileModelType.DefaultStorage, out reason);
					if (string.IsNullOrWhiteSpace(path))
						throw new System.ApplicationException("Ошибка при сохранении фотокопии: " + Environment.NewLine + reason);
					p.Path = path;
					return true;
				}
				return true;
			}
			return true;
		}
		//в цхэд
		public static bool TryToSendFileChed(EPGUPhotocopy p, bool isFromService, string pguId)
		{
			string fileId = "";
			SMEVFileTransferHelper smevHelper = new SMEVFileTransferHelper();

			if (Current.DbInspectorateCode == 0 || isFromService)
			{
				if (smevHelper.IsServiceConfigurated() || isFromService)
				{
					string reason;
					fileId = smevHelper.SendFileChed(p.Image, p.ObjectType, p.Type, pguId, Consts.EnumFileModelType.FileChed, out reason);
					if (string.IsNullOrWhiteSpace(fileId))
						throw new System.ApplicationException("Ошибка при сохранении фотокопии: " + Environment.NewLine + reason);
					p.FileId = fileId;
					return true;
				}
				else throw new Exception("Ошибка при сохранении документа в ЦХЭД: Сервис СМЭВ не настроен!");
			}
			else throw new Exception("Ошибка при сохранении документа в ЦХЭД: Работаем не онлайн!");
		}

		/// <summary>
		/// Loads the row and fetches its bytes through ReceivingProcessing. The result is null when
		/// the id does not exist.
		/// </summary>
		public EPGUPhotocopy GetAnswerById(long id)
		{
			try
			{
				List<EPGUPhotocopy> answers = DbSet.Where(x => x.Id == id).ToList();
				return ReceivingProcessing(answers).FirstOrDefault();
			}
			catch (Exception ex)
			{
				throw new Exception("Ошибка при получении файла решения с сервера. GetAnswerById.", ex);
			}
		}

		/// <summary>
		/// Returns the entity without fetching any bytes, or null when the id does not exist.
		/// </summary>
		public EPGUPhotocopy GetChangeAnswerById(long id)
		{
			try
			{
				return DbSet.FirstOrDefault(x => x.Id == id);
			}
			catch (Exception ex)
			{
				throw new Exception("Ошибка при получении файла решения с сервера. GetAnswerById.", ex);
			}
		}
		public EPGUPhotocopy GetChangeAnswerById(long id, byte[] fileBytes, string fileName)
		{
			try
			{
				// A missing id gives null here, so the next line fails and the error is wrapped.
				EPGUPhotocopy photocopy = GetChangeAnswerById(id);
				photocopy.Image = fileBytes;
				if (!string.IsNullOrEmpty(fileName))
					photocopy.Type = System.IO.Path.GetExtension(fileName).Trim(new char[] { '.' });
				this._unitOfWork.SaveChangesWithoutCheck();
				return photocopy;
			}
			catch (Exception ex)
			{
				throw new Exception("Ошибка при изменении файла решения. GetChangeAnswerById.", ex);
			}
		}

		/// <summary>
		/// Creates a sibling row whose Number is the source row's Number + 1, for example 4 gives
		/// 5. The row is saved with its bytes first so that it gets an Id. It is then uploaded with
		/// isFromService true, and saved again with Image nulled. If the upload throws, the first
		/// save has already stored the row with its bytes.
		/// </summary>
		public long SavePhotocopyOnServerAndBase(long id, byte[] fileBytes, string fileName)
		{
			try
			{
				var p = GetChangeAnswerById(id);

				EPGUPhotocopy newP = new EPGUPhotocopy() { Type = p.Type, Number = p.Number + 1, ObjectType = p.ObjectType, Object_Id = p.Object_Id, 
					DownloadDate = DateTime.Now, Inspector_Id = Current.Inspector_Id, Image = fileBytes
				};
				if (!string.IsNullOrWhiteSpace(fileName))
					newP.Type = System.IO.Path.GetExtension(fileName).Trim(new char[] { '.' });
				_unitOfWork.DbSet<EPGUPhotocopy>().Add(newP);
				_unitOfWork.SaveChangesWithoutCheck();

				if (TryToSendImage(newP, true, null))
				{
					newP.Image = null;
					_unitOfWork.SaveChangesWithoutCheck();
				}
				return newP.Id;
			}
			catch (Exception ex)
			{
				throw new Exception("Ошибка при сохранении файла на сервере и в базу. SavePhotocopyOnServerAndBase.", ex);
			}
		}
		public List<EPGUPhotocopy> GetByObjectIdAndType(long object_Id, string[] objectTypes)
		{
			// Include also loads the related Inspector for each row.
			return DbSet.Where(x => x.Object_Id == object_Id && objectTypes.Any(y => y == x.ObjectType)).Include(x => x.Inspector).ToList();
		}
		public List<EPGUPhotocopy> GetByObjectIdStatement(long object_Id, string objectType)
		{
			// Matches ObjectType values that begin with the given prefix, excluding any ObjectType
			// that ends in "Car".
			return DbSet.Where(x => x.Object_Id == object_Id && x.ObjectType.StartsWith(objectType) && (
				!x.ObjectType.EndsWith("Car")
				)).Include(x => x.Inspector).ToList();
		}
		public int GetCountByObjectTypeAndId(string objectType, long object_Id)
		{
			return DbSet.Count(x => x.ObjectType == objectType && x.Object_Id == object_Id);
		}

		/// <summary>
		/// Number is count + 1, so three existing rows give 4. Type is "pdf" when photocopyId is
		/// given and "html" otherwise, and a given name gets that extension appended. With
		/// photocopyId given and RegionCode 77, the file goes to FileChed only when pguId is not
		/// blank. A blank pguId leaves the bytes in the row with nothing uploaded. In every other
		/// case the file is uploaded to default storage with this unit of work. The changes are
		/// saved once, at the end.
		/// </summary>
		public EPGUPhotocopy CreatePhotocopyAnswer(byte[] byteArray, long object_Id, string objectType, Nullable<long> photocopyId = null, string pguId = null, string name = null)
		{
			try
			{
				int count = GetCountByObjectTypeAndId(objectType, object_Id);
				EPGUPhotocopy newAnswer = new EPGUPhotocopy()
				{
					Type = photocopyId.HasValue ? "pdf" : "html",
					Image = byteArray,
					Number = count + 1,
					ObjectType = objectType,
					Object_Id = object_Id,
					DownloadDate = DateTime.Now,
					Inspector_Id = Current.Inspector_Id
				};
				if (!string.IsNullOrWhiteSpace(name))
					newAnswer.Name = name + "." + newAnswer.Type;

				_unitOfWork.DbSet<EPGUPhotocopy>().Add(newAnswer);
				if (photocopyId.HasValue && Current.RegionCode == 77)
				{
					if (!String.IsNullOrWhiteSpace(pguId))
					{
						if (TryToSendFileChed(newAnswer, true, pguId))
						{
							newAnswer.Image = null;
							newAnswer.Path = null;
						}
						else
						{
							throw new Exception("Файл не был сохранен в РЦХЭД, проверьте настройки!");
						}
					}
				}
				else
				{
					if (TryToSendImage(newAnswer, true, _unitOfWork))
					{
						newAnswer.Image = null;
					}
					else
					{
						throw new Exception("Файл не был сохранен в смэв сервисе, проверьте настройки!");
					}
				}

				_unitOfWork.SaveChangesWithoutCheck();
				return newAnswer;
			}
			catch (Exception ex)
			{
				throw new Exception("Произошла ошибка при создании фотокопии ответа.", ex);
			}
		}

		/// <summary>
		/// Picks the newest row by DownloadDate among rows that have Inspector_Id set. With
		/// loadingFile false, the row is returned without fetching its bytes.
		/// </summary>
		public EPGUPhotocopy GetFilesByObjectId(long id, string objectType, bool loadingFile = true)
		{
			try
			{
				EPGUPhotocopy file = DbSet.Where(x => x.Object_Id == id && x.ObjectType == objectType && x.Inspector_Id != null).OrderByDescending(y => y.DownloadDate).FirstOrDefault();
				if (file != null && loadingFile == true)
				{
					return ReceivingProcessing(new List<EPGUPhotocopy>() { file }).FirstOrDefault();
				}
				return file;
			}
			catch (Exception ex)
			{
				throw new Exception("Ошибка при получении файла машин с сервера. GetFilesByCarId.", ex);
			}
		}

		/// <summary>
		/// Each comma-separated part that parses as a long is rewritten in invariant digits. Only
		/// these digits are placed into the IN list, while objectType goes in as the {0} parameter.
		/// For example, "5, x,7" becomes IN(5,7). A null input or one with no numbers returns an
		/// empty list without running a query.
		/// </summary>
		public List<EPGUPhotocopy> GetEPGUPhotocopiesByIds(string object_Id, string objectType)
		{
			try
			{
				var ids = new List<string>();
				foreach (string part in (object_Id ?? string.Empty).Split(','))
				{
					long value;
					if (long.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
						ids.Add(value.ToString(CultureInfo.InvariantCulture));
				}
				if (ids.Count == 0)
					return new List<EPGUPhotocopy>();
				return _unitOfWork.ExecuteQuery<EPGUPhotocopy>("SELECT * FROM EPGUPhotocopySet WHERE ObjectType = {0} AND Object_Id IN(" + string.Join(",", ids) + ")", objectType).ToList();
			}
			catch (Exception ex)
			{
				throw new Exception("Ошибка при получении файла с сервера. GetEPGUPhotocopiesByIds.", ex);
			}
		}

		public void SaveChangePhotocopy(long id, byte[] fileBytes)
		{
			try
			{
				// The new bytes are saved to the row first. The upload with isFromService true
				// then replaces Path, and a second save clears Image.
				EPGUPhotocopy p = GetChangeAnswerById(id);
				p.Image = fileBytes;
				this._unitOfWork.SaveChangesWithoutCheck();
				if (EPGUPhotocopyDAO.TryToSendImage(p, true, null))
				{
					p.Image = null;
					this._unitOfWork.SaveChangesWithoutCheck();
				}
				else
				{
					throw new Exception("Файл фотокопии не был сохранен в смэв сервисе, проверьте настройки!");
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Ошибка при сохранении файла на сервере и в базу. SaveChangePhotocopy.", ex);
			}
		}
		public EPGUPhotocopy GetDecisionAboutSuspensionById(long id, string objectType)
		{
			try
			{
				// C# overload resolution picks the two-parameter GetFilesByObjectId below. That
				// one has no Inspector_Id filter and always fetches bytes.
				return GetFilesByObjectId(id, objectType);
			}
			catch (Exception ex)
			{
				throw new Exception("Ошибка при получении файла решения с сервера. GetAnswerById.", ex);
			}
		}
		public EPGUPhotocopy GetFilesByObjectId(long id, string objectType)
		{
			try
			{
				// Returns the newest row by DownloadDate for the object, whatever its
				// Inspector_Id, with its bytes fetched through ReceivingProcessing.
				EPGUPhotocopy file = DbSet.Where(x => x.Object_Id == id && x.ObjectType == objectType).OrderByDescending(y => y.DownloadDate).FirstOrDefault();
				if (file != null)
				{
					return ReceivingProcessing(new List<EPGUPhotocopy>() { file }).FirstOrDefault();
				}
				return file;
			}
			catch (Exception ex)
			{
				throw new Exception("Ошибка при получении файла машин с сервера. GetFilesByCarId.", ex);
			}
		}
	}
}
