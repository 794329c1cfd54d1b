/*
 * Lists transferred-file records with their Inspectorate loaded, split by the IsUploaded flag and
 * sorted newest TransferDate first.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common
{
    public class TransferedFileDAO : AbstractDAO<TransferedFile> 
    {
        public TransferedFileDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        /// <summary>
        /// Both list methods query through this view, so each returned record has its Inspectorate
        /// loaded.
        /// </summary>
        protected override IQueryable<TransferedFile> DbSetView
        {
            get
            {
                return DbSet.Include(x => x.Inspectorate);
            }
        }

        public List<TransferedFile> GetAllUploaded()
        {
            return DbSetView.Where(x => x.IsUploaded).OrderByDescending(x=>x.TransferDate).ToList();
        }

        public List<TransferedFile> GetAllDownloaded()
        {
            // Downloaded means IsUploaded is false, so each record appears in exactly one of the
            // two lists.
            return DbSetView.Where(x => !x.IsUploaded).OrderByDescending(x=>x.TransferDate).ToList();
        } 
    }
}
