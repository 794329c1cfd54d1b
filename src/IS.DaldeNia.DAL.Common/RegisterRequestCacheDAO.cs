/*
 * Caches lists of domain objects as XML strings in RegisterRequestCache rows, keyed by a
 * case-insensitive type name and, in the per-inspector variant, also by inspector id. The Update
 * methods serialize the new data into fresh rows, delete the rows stored before under the same
 * key, then call SaveChanges once. The readers turn rows back into List<T>. One rebuilds the whole
 * list, then filters, sorts and pages it; the other returns the single cached first page together
 * with the filter saved with it.
 */
namespace IS.DaldeNia.DAL.Common
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web.Script.Serialization;
    using System.Xml;
    using System.Xml.Serialization;

    using IS.DaldeNia.Core.Data;
    using IS.DaldeNia.Platform.DAL.Common;

    /// <summary>
    /// The new() constraint gives T the public parameterless constructor that XmlSerializer needs
    /// to rebuild items.
    /// </summary>
    public class RegisterRequestCacheDAO<T> : AbstractDAO<RegisterRequestCache> where T : Platform.Core.Data.DomainObject, new()
    {
        public RegisterRequestCacheDAO(UnitOfWorkBase context) : base(context)
        {
        }

        public void UpdateCacheByType(string type, List<T> list)
        {
            // Each row holds at most 200 items, and pages = ceiling(count / 200). For example, 450
            // items give DivRem 2 with remainder 50, so three rows of 200, 200 and 50. An empty
            // list gives zero rows, yet the old rows are still deleted, which empties this type's
            // cache.
            const int pageSize = 200;
            int remainder;
            int pages = System.Math.DivRem(list.Count, pageSize, out remainder);
            if (remainder != 0)
            {
                pages += 1;
            }

            // One timestamp for all rows of this refresh, so every page carries the same request
            // date.
            var curDt = System.DateTime.Now;

            for (int i = 0; i < pages; i++)
            {
                RegisterRequestCache record = Create();
                record.DateRequest = curDt;
                record.Number = i + 1;
                record.Type = type;

                var serializer = new XmlSerializer(typeof(List<T>));
                StringWriter textWriter = new StringWriter();
                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter))
                {
                    // Page i covers items i*200 through i*200+199; each row stores a complete XML
                    // document of its own slice.
                    serializer.Serialize(xmlWriter, list.Skip(i * pageSize).Take(pageSize).ToList());
                    record.Data = textWriter.ToString();
                }
            }


            // Old rows are matched by type alone, across every inspector id.
            var oldRecords = GetAllRequestsByRequestType (type);
            foreach (var oldRecord in oldRecords)
            {
                Delete(oldRecord);
            }
            _unitOfWork.SaveChanges();

        }

        public void UpdateCacheByTypeAndInspector(string type, List<T> list, long inspector_Id, FilterOptions options)
        {
            // Only the first page is stored: options.limit items, or 40 when limit is null. The
            // options argument must not be null.
            var firstPage = list.Take(options.limit ?? 40).ToList();
            RegisterRequestCache record = Create();
            record.DateRequest = System.DateTime.Now;
            record.Number = 1;
            record.Type = type;
            record.Inspector_Id = inspector_Id;

            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            // The filter is kept as JSON so that GetFirstCachedPageByTypeAndInspector can return
            // it along with the page.
            record.Filter = jsonSerializer.Serialize(options);

            var serializer = new XmlSerializer(typeof(List<T>));
            StringWriter textWriter = new StringWriter();
            using (XmlWriter xmlWriter = XmlWriter.Create(textWriter))
            {
                serializer.Serialize(xmlWriter, firstPage);
                record.Data = textWriter.ToString();
            }

            // Replaces only this inspector's row for the type; other inspectors' rows stay.
            var oldRecords = GetRequestByInspectorAndType(inspector_Id, type);
            foreach (var oldRecord in oldRecords)
            {
                Delete(oldRecord);
            }
            _unitOfWork.SaveChanges();
        }

        public List<RegisterRequestCache> GetAllRequestsByRequestType(string type)
        {
            return DbSet.Where(x => x.Type.Equals(type, System.StringComparison.InvariantCultureIgnoreCase)).ToList();
        }

        public List<RegisterRequestCache> GetRequestByInspectorAndType(long inspector_Id, string type)
        {
            return DbSet.Where(x => x.Type.Equals(type, System.StringComparison.InvariantCultureIgnoreCase) && x.Inspector_Id == inspector_Id).ToList();
        }

        public List<T> GetCarsByRequestType(string type, string sort, Dictionary<string, Platform.Core.Data.Infrastructure.ParamQuery.SearchItem> searchDic, Dictionary<string, string> searchTypeDic, int page, out int count, out System.DateTime dateRegister)
        {
            var list = DbSet.Where(x => x.Type.Equals(type, System.StringComparison.InvariantCultureIgnoreCase)).ToList();

            if (list.Count > 0)
            {
                // The date comes from whichever row the query returns first, and .Value throws if
                // that row has no DateRequest. With no rows, the current time is used.
                dateRegister = list[0].DateRequest.Value;
            }
            else
            {
                dateRegister = System.DateTime.Now;
            }

            var items = new List<T>();
            foreach (var record in list)
            {
                var serializer = new XmlSerializer(typeof(List<T>));
                using (TextReader reader = new StringReader(record.Data))
                {
                    items.AddRange((List<T>)serializer.Deserialize(reader));
                }
            }

            // count is taken after filtering but before paging, so it is the total of matching
            // items.
            items = items.WhereDynamic(searchDic, searchTypeDic).ToList();
            count = items.Count;
            // Sorted by sort, or by Id by default. Pages are 1-based with a fixed size of 40, so
            // page 3 skips 80 and takes 40.
            return items.OrderDynamic(sort, "Id:true").Skip(40 * (page - 1)).Take(40).ToList();
        }

        public List<T> GetFirstCachedPageByTypeAndInspector(string type, long? inspector_Id, out FilterOptions options)
        {
            var list = DbSet.Where(x => x.Type.Equals(type, System.StringComparison.InvariantCultureIgnoreCase) && x.Inspector_Id == inspector_Id).ToList();
            // More than one row for the key is treated as an error; with none, options comes back
            // null along with an empty list.
            if (list.Count > 1)
            {
                throw new System.Exception("В базе не может храниться больше одной таблицы этого типа для текущего инспектора!");
            }
            if (list.Count == 0)
            {
                options = null;
                return new List<T>();
            }

            var items = new List<T>();
            foreach (var record in list)
            {
                var serializer = new XmlSerializer(typeof(List<T>));
                using (TextReader reader = new StringReader(record.Data))
                {
                    items.AddRange((List<T>)serializer.Deserialize(reader));
                }
            }

            var jsonSerializer = new JavaScriptSerializer();
            options = jsonSerializer.Deserialize<FilterOptions>(list[0].Filter);
            
            return items.ToList();
        }
    }
}
