/*
 * Stores one notification for an inspectorate, shown to a single inspector or to the whole
 * inspectorate when Inspector_Id is null. NotificationDAO creates and saves these rows.
 */
using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Уведомление пользователю
    /// </summary>
    public class Notification : DomainObject
    {
        public long Inspectorate_Id { get; set; }

        /// <summary>
        /// Адресат; null - вся инспекция
        /// </summary>
        public long? Inspector_Id { get; set; }

        public string Text { get; set; }

        public long NotificationType_Id { get; set; }

        public long NotificationTypeForGrouping_Id { get; set; }

        public DateTime Date { get; set; }

        public bool IsImportant { get; set; }

        /// <summary>
        /// NotificationDAO.AddNotification always writes 1 here, while inspectorate-wide
        /// notifications take the caller's value.
        /// </summary>
        public int Priority { get; set; }

        public bool IsRead { get; set; }
    }
}
