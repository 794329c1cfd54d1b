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

    public class RegisterRequestCacheDAO<T> : AbstractDAO<RegisterRequestCache> where T : Platform.Core.Data.DomainObject, new()
    {
        public RegisterRequestCacheDAO(UnitOfWorkBase context) : base(context)
        {
        }

        public void UpdateCacheByType(string type, List<T> list)
        {
            const int count = 200;
            int remainder;
            int pages = (int)System.Math.DivRem(list.Count, count, out remainder);
            if (remainder != 0)
            {
                pages += 1;
            }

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
                    serializer.Serialize(xmlWriter, list.Skip(i * count).Take(count).ToList());
                    record.Data = textWriter.ToString();
                }
            }


            var par = GetAllRequestsByRequestType (type);
            foreach (var pair in par)
            {
                Delete(pair);
            }
            _unitOfWork.SaveChanges();

        }

        public void UpdateCacheByTypeAndInspector(string type, List<T> list, long inspector_Id, FilterOptions options)
        {
            var list2 = list.Take(options.limit ?? 40).ToList();
            RegisterRequestCache record = Create();
            record.DateRequest = System.DateTime.Now;
            record.Number = 1;
            record.Type = type;
            record.Inspector_Id = inspector_Id;

            JavaScriptSerializer Serializer2 = new JavaScriptSerializer();
            record.Filter = Serializer2.Serialize(options);

            var serializer = new XmlSerializer(typeof(List<T>));
            StringWriter textWriter = new StringWriter();
            using (XmlWriter xmlWriter = XmlWriter.Create(textWriter))
            {
                serializer.Serialize(xmlWriter, list2);
                record.Data = textWriter.ToString();
            }

            var par = GetRequestByInspectorAndType(inspector_Id, type);
            foreach (var pair in par)
            {
                Delete(pair);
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
                dateRegister = list[0].DateRequest.Value;
            }
            else
            {
                dateRegister = System.DateTime.Now;
            }

            var list2 = new List<T>();
            foreach (var record in list)
            {
                var serializer = new XmlSerializer(typeof(List<T>));
                using (TextReader reader = new StringReader(record.Data))
                {
                    list2.AddRange((List<T>)serializer.Deserialize(reader));
                }
            }

            list2 = list2.WhereDynamic(searchDic, searchTypeDic).ToList();
            count = list2.Count;
            return list2.OrderDynamic(sort, "Id:true").Skip(40 * (page - 1)).Take(40).ToList();
        }

        public List<T> GetFirstCachedPageByTypeAndInspector(string type, long? inspector_Id, out FilterOptions options)
        {
            var list = DbSet.Where(x => x.Type.Equals(type, System.StringComparison.InvariantCultureIgnoreCase) && x.Inspector_Id == inspector_Id).ToList();
            if (list.Count > 1)
            {
                throw new System.Exception("В базе не может храниться больше одной таблицы этого типа для текущего инспектора!");
            }
            if (list.Count == 0)
            {
                options = null;
                return new List<T>();
            }

            var list2 = new List<T>();
            foreach (var record in list)
            {
                var serializer = new XmlSerializer(typeof(List<T>));
                using (TextReader reader = new StringReader(record.Data))
                {
                    list2.AddRange((List<T>)serializer.Deserialize(reader));
                }
            }

            var Serializer = new JavaScriptSerializer();
            options = Serializer.Deserialize<FilterOptions>(list[0].Filter);
            
            return list2.ToList();
        }
    }
}
