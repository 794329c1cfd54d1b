/*
 * Creates notification rows and commits each one as soon as it is built. Both public methods pass
 * into Save: one targets a single inspector with fixed flags, the other targets the whole
 * inspectorate with flags chosen by the caller.
 */
namespace IS.DaldeNia.Platform.DAL.Common
{
    using System;

    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Уведомления пользователей; каждое уведомление сохраняется сразу
    /// </summary>
    public class NotificationDAO : AbstractDAO<Notification>
    {
        public NotificationDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// Уведомление инспектору
        /// </summary>
        public void AddNotification(long inspectorateId, string text, long type, long group, DateTime date, long inspectorId)
        {
            // Fixes isImportant to false, priority to 1 and isRead to false. Note that inspectorId
            // moves from last place in the public signature to second place here.
            Save(inspectorateId, inspectorId, text, type, group, date, false, 1, false);
        }

        /// <summary>
        /// Уведомление всей инспекции (без адресата-инспектора) на текущий момент
        /// </summary>
        public void AddNotificationForInspectorate(long inspectorateId, string text, long type, long group, bool isImportant, int priority, bool isRead)
        {
            // A null inspector leaves the notification addressed to the whole inspectorate.
            Save(inspectorateId, null, text, type, group, DateTime.Now, isImportant, priority, isRead);
        }

        private void Save(long inspectorateId, long? inspectorId, string text, long type, long group, DateTime date, bool isImportant, int priority, bool isRead)
        {
            // Create adds the entity to the context before its fields are set, so SaveChanges
            // inserts it with these values.
            var notification = Create();
            notification.Inspectorate_Id = inspectorateId;
            notification.Inspector_Id = inspectorId;
            notification.Text = text;
            notification.NotificationType_Id = type;
            notification.NotificationTypeForGrouping_Id = group;
            notification.Date = date;
            notification.IsImportant = isImportant;
            notification.Priority = priority;
            notification.IsRead = isRead;
            // Also commits anything else pending in the unit of work. If the save throws, the new
            // notification stays added in the context.
            _unitOfWork.SaveChanges();
        }
    }
}
