/*
 * Looks up SendFileImns records through the base DbSet, either by file name or by message id.
 */
namespace IS.DaldeNia.DAL.Common
{
    using System.Linq;

    using IS.DaldeNia.Core.Data;
    using IS.DaldeNia.Platform.DAL.Common;

    public class SendFileImnsDAO : AbstractDAO<SendFileImns>
    {
        public SendFileImnsDAO(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// Single throws InvalidOperationException when no record matches or more than one does, so
        /// this method never returns null.
        /// </summary>
        public SendFileImns GetByFileName(string fileName)
        {
            return this.DbSet.Single(x => x.FileName == fileName);
        }

        public SendFileImns GetByMassageId(string messageId)
        {
            return this.DbSet.Single(x => x.MessageId == messageId);
        }
    }
}
