using System.Collections.Generic;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common.Common.Interface;

namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// Интерфейс DAO к сущности <see cref="EPGUPhotocopy"/>
    /// </summary>
    public interface IEPGUPhotocopyDAO
    {
        /// <summary>
        /// Сохраняет изображение на сервере в папке AppStarUp и в БД, используется в Web-части
        /// </summary>
        long SavePhotocopyOnServerAndBase(long id, byte[] fileBytes, string fileName);

        /// <summary>
        /// Сохраняет фотокопии в базу для идентификатора документа.
        /// </summary>
        void SaveImages(List<EPGUPhotocopy> images, string objectType, long object_Id);

        /// <summary>
        /// Получает фотокопии по типу объекта и его идентификатору.
        /// </summary>
        List<EPGUPhotocopy> GetByObjectTypeAndId(string objectType, long object_Id);

        /// <summary>
        /// Создает фотокопию ответа для объекта.
        /// </summary>
        EPGUPhotocopy CreatePhotocopyAnswer(byte[] byteArray, long object_Id, string objectType, long? photocopyId = null, string pguId = null, string name = null);

        /// <summary>
        /// Удаляет фотокопии документа
        /// </summary>
        void DeleteObjectImages(string objectType, long object_Id);

        /// <summary>
        /// Takes the photocopies to remove as a list, whereas DeleteObjectImages selects them by
        /// object type and id.
        /// </summary>
        void DeleteImagesToDelete(List<EPGUPhotocopy> images);

        /// <summary>
        /// Максимальный номер относящийся к объекту и типу объекта.
        /// </summary>
        int GetMaxNumber(string objectType, long object_Id);

        /// <summary>
        /// Получить список фотокопий изменений (версии) объекта
        /// </summary>
        List<EPGUPhotocopy> GetByObjectTypeAndIdWeb(string objectType, long object_Id, long? photocopyId);

        /// <summary>
        /// Сохраняет изображение в базу.
        /// </summary>
        void SaveChangePhotocopy(long id, byte[] fileBytes);

        /// <summary>
        /// Отдает фотокопию изменений по идентификатору <see cref="EPGUPhotocopy"/>, но без бинарных данных.
        /// </summary>
        EPGUPhotocopy GetChangeAnswerById(long id);

        /// <summary>
        /// Отдает фотокопию изменений по идентификатору <see cref="EPGUPhotocopy"/>, но уже с бинарными данными.
        /// </summary>
        EPGUPhotocopy GetChangeAnswerById(long id, byte[] fileBytes, string fileName);

        /// <summary>
        /// Получает фотокопии по типу объекта и его идентификатору.
        /// </summary>
        List<EPGUPhotocopy> GetByObjectIdAndType(long object_Id, string[] objectTypes);

        /// <summary>
        /// Checks a photocopy id together with its number, whereas Exists takes the id alone.
        /// </summary>
        bool FullExists(long photocopyId, int number);

        bool ExistsValue(string objectType, long object_Id);

        bool Exists(long photocopyId);

        EPGUPhotocopy GetFilesByObjectId(long id, string objectType);

        EPGUPhotocopy GetDecisionAboutSuspensionById(long id, string objectType);

        /// <summary>
        /// Accepts several collection types at once as an enumerable.
        /// </summary>
        List<EPGUPhotocopy> GetByObjectIdAndCollectionTypeWeb(long object_Id, IEnumerable<string> collectionType);

        bool HasImages(long object_Id, string objectType);

        /// <summary>
        /// Takes the photocopy entity itself rather than its id.
        /// </summary>
        void tryToEraseImageBinary(EPGUPhotocopy p);

        bool IsUseChed(string fileId);

        List<EPGUPhotocopy> GetByObjectIdStatement(long object_Id, string objectTypes);

        EPGUPhotocopy GetAnswerById(long id);

        /// <summary>
        /// Returns a count by object type and id, whereas GetMaxNumber returns the highest number
        /// for the same pair.
        /// </summary>
        int GetCountByObjectTypeAndId(string objectType, long object_Id);
    }

}
