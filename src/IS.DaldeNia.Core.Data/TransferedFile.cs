using System;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Файл, переданный сервисом синхронизации
    /// </summary>
    public class TransferedFile : DomainObject
    {
        public string Name { get; set; }

        public DateTime TransferDate { get; set; }

        /// <summary>
        /// Передан на сервер (иначе - загружен с сервера)
        /// </summary>
        public bool IsUploaded { get; set; }

        public bool IsNew { get; set; }

        public long Inspectorate_Id { get; set; }

        public virtual Inspectorate Inspectorate { get; set; }
    }
}
