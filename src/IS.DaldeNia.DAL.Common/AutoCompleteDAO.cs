/*
 * Keeps auto-complete entries in an in-memory list that replaces the queryable view, so lookups
 * and the inherited queries filter that list rather than the database. A Load overload or TryLoad
 * must fill the list before anything reads it. AddValue and Delete write through the unit of work
 * and also patch the list. GetByIdFromDb and UpdateValue go straight to the database.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common.Common.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.Core.Data.Deserialize;
using IS.DaldeNia.Core.Data.Infrastructure.ParamQuery.NSI;
using IS.DaldeNia.Core.Data.Utils;


namespace IS.DaldeNia.DAL.Common
{
    public class AutoCompleteDAO : AbstractDAO<AutoComplete>, IAutoCompleteDAO, IChacheDAO
    {
        public AutoCompleteDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        /// <summary>
        /// Replaces the cache with every entry ordered by value, without the type and inspector
        /// includes that the other loaders add.
        /// </summary>
        public void Load()
        {
            _list = DbSet.OrderBy(x => x.ValueData).ToList();
        }

        /// <summary>
        /// Reloads only when forced or when the cache lacks the requested scope, and each reload
        /// replaces the whole list: after inspector 5's entries are cached, Load(7) finds none for
        /// 7 and leaves only inspector 7's entries. A null inspector selects the shared entries
        /// that have no inspector.
        /// </summary>
        public void Load(long? inspector_Id, bool mustReload = false)
        {
            if (inspector_Id == null)
            {
                if (_list == null || _list.Count == 0 || mustReload)
                {
                    _list = DbSet.
                            Include(x => x.AutoCompleteType).
                            Where(x => x.Inspector_Id == null)
                            .AsNoTracking().ToList();
                }
            }
            else
            {
                if (_list == null || _list.Where(x => x.Inspector_Id == inspector_Id).Count() == 0 || mustReload)
                {
                    _list = DbSet.
                            Include(x => x.AutoCompleteType).
                            Where(x => x.Inspector_Id == inspector_Id).AsNoTracking().ToList();
                }
            }
        }

        public void TryLoad()
        {
            // The list is emptied first, so the check below passes and each call reloads every
            // entry with its type and inspector.
            _list.Clear();
            if (_list == null || _list.Count == 0)
            {
                _list = DbSet.
                        Include(x => x.AutoCompleteType).
                        Include(x => x.Inspector).ToList();
            }
        }

        protected override IQueryable<AutoComplete> DbSetView
        {
            get { return _list.AsQueryable(); }
        }

        public AutoComplete GetByIdFromDb(long Id)
        {
            return DbSet.Include(x => x.AutoCompleteType).FirstOrDefault(x => x.Id == Id);
        }

        public List<string> GetValueByType(string typeCode)
        {
            return DbSetView.Where(x => x.AutoCompleteType.Code == typeCode).OrderBy(x => x.ValueData).Select(x => x.ValueData).ToList();
        }

        public List<AutoComplete> GetByType(string typeCode)
        {
            return DbSetView.Where(x => x.AutoCompleteType.Code == typeCode).OrderBy(x => x.ValueData).ToList();
        }

        /// <summary>
        /// Compares exactly against the cached list; AddValue and UpdateValue store values
        /// upper-cased, so callers pass the upper-cased form.
        /// </summary>
        public bool ExistsValue(string value, long typeId)
        {
            return DbSetView.Any(x => x.ValueData == value && x.AutoCompleteType_Id == typeId);
        }

        public void AddValue(long? inspector_Id, string inputValue, long autoCompleteType, bool addToContext = true)
        {
            // Blank input is ignored, and a value already cached for the type is not added twice;
            // the check uses the upper-cased text, so "abc" and "ABC" count as the same.
            if (!string.IsNullOrWhiteSpace(inputValue) && !ExistsValue(inputValue.ToUpper(), autoCompleteType))
            {
                var value = inputValue.ToUpper();
                var newValue = new AutoComplete(value, autoCompleteType, inspector_Id, new AutoCompleteTypeDAO(_unitOfWork).GetById(autoCompleteType), inspector_Id.HasValue ? new Platform.DAL.Common.InspectorDAO(_unitOfWork).GetById((long)inspector_Id) : null);
                if (addToContext) { Add(newValue); }
                //для списка возвращаем
                var cacheValue = new AutoComplete(value, autoCompleteType, inspector_Id, null, inspector_Id.HasValue ? new Platform.DAL.Common.InspectorDAO(_unitOfWork).GetById((long)inspector_Id) : null)
                {
                    // The cached copy gets its own type object holding only code, id and title,
                    // taken from the type loaded for the new entity, so GetValueByType and
                    // GetByType can filter it by code.
                    AutoCompleteType = new AutoCompleteType { Code = newValue.AutoCompleteType.Code, Id = newValue.AutoCompleteType.Id, Title = newValue.AutoCompleteType.Title }
                };
                _list.Add(cacheValue);
            }
        }

        public void UpdateValue(long id, string newValue)
        {
            // Reads the entity from the database rather than the cache; the list itself is not
            // touched here.
            var ac = this.GetByIdFromDb(id);
            ac.ValueData = newValue.ToUpper();
        }

        public override void Delete(long id)
        {
            base.Delete(id);

            // Removes the matching cached entry after the base delete so later lookups stop
            // returning it; if nothing matches, nothing happens.
            var value = _list.Where(x => x.Id == id).FirstOrDefault();
            if (value != null) { _list.Remove(value); }
        }

        protected override IQueryable<AutoComplete> GetAllQueryMain(BaseQueryParam param)
        {
            // Only AutoCompleteQueryParam is accepted; the type filter always applies and the
            // inspector filter only when one is given, both over the cached list.
            if (!(param is AutoCompleteQueryParam))
            {
                throw new Exception("param не является типом AutoCompleteQueryParam.");
            }
            AutoCompleteQueryParam autoCompleteParam = (AutoCompleteQueryParam)param;
            var dbSet = DbSetView.Where(x => x.AutoCompleteType_Id == autoCompleteParam.Type_Id);
            if (autoCompleteParam.Inspector_Id.HasValue)
            {
                dbSet = dbSet.Where(x => x.Inspector_Id == autoCompleteParam.Inspector_Id);
            }
            return dbSet;
        }
    }
}
