/*
 * Turns field names and values sent by the client into LINQ expression trees. WhereDynamic adds
 * one Where clause for each non-empty search item. OrderDynamic applies a single OrderBy or
 * OrderByDescending, using the field and direction that ParseSort extracts. The IEnumerable
 * overloads wrap the source with AsQueryable, so the same trees run in memory. Expression.Property
 * resolves each name by reflection and throws ArgumentException for a property that T lacks.
 */
namespace IS.DaldeNia.Platform.DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;

    /// <summary>
    /// Фильтрация и сортировка по именам полей, пришедшим от клиента
    /// </summary>
    public static class DynamicQueryExtensions
    {
        /// <summary>
        /// Отбор по полям searchBy; тип поля из searchByType: "string" (по умолчанию, вхождение без учёта регистра),
        /// "date" (тот же день), иначе - равенство значению, приведённому к типу поля
        /// </summary>
        public static IQueryable<T> WhereDynamic<T>(this IQueryable<T> source, IDictionary<string, SearchItem> searchBy, IDictionary<string, string> searchByType)
        {
            // With no search dictionary the query is returned untouched.
            if (searchBy == null)
            {
                return source;
            }

            // Each remaining item adds its own Where, so all conditions combine with AND.
            foreach (var search in searchBy.Where(x => x.Value != null && !string.IsNullOrEmpty(x.Value.Value)))
            {
                string type;
                // A field with no entry in searchByType is matched as a string.
                if (searchByType == null || !searchByType.TryGetValue(search.Key, out type))
                {
                    type = "string";
                }

                var parameter = Expression.Parameter(typeof(T), "x");
                Expression property = Expression.Property(parameter, search.Key);
                // For a nullable property such as int? this is int, the type the value is
                // converted to.
                var propertyType = Nullable.GetUnderlyingType(property.Type) ?? property.Type;
                Expression condition;
                if (type == "string")
                {
                    var value = Expression.Constant(search.Value.Value.ToUpper());
                    var upper = Expression.Call(Expression.Call(property, "ToString", Type.EmptyTypes), "ToUpper", Type.EmptyTypes);
                    // A non-nullable value type cannot be compared with a typed null constant, so
                    // constant true stands in for the null check. Example: the search "ab" becomes
                    // "AB" and matches a value whose uppercased text is "XABY".
                    condition = Expression.AndAlso(
                        propertyType == property.Type && property.Type.IsValueType ? (Expression)Expression.Constant(true) : Expression.NotEqual(property, Expression.Constant(null, property.Type)),
                        Expression.Call(upper, "Contains", Type.EmptyTypes, value));
                }
                else if (type == "date")
                {
                    // DateTime.Parse throws FormatException on unreadable text. The range is [day,
                    // day+1): a value at 14:30 on the parsed day matches, but midnight of the next
                    // day does not.
                    var day = DateTime.Parse(search.Value.Value).Date;
                    condition = Expression.AndAlso(
                        Expression.GreaterThanOrEqual(property, Expression.Constant(day, property.Type)),
                        Expression.LessThan(property, Expression.Constant(day.AddDays(1), property.Type)));
                }
                else
                {
                    // Converts, for example, "42" to int 42 for an int? property, then lifts the
                    // constant back to property.Type.
                    var value = Convert.ChangeType(search.Value.Value, propertyType);
                    condition = Expression.Equal(property, Expression.Constant(value, property.Type));
                }

                source = source.Where(Expression.Lambda<Func<T, bool>>(condition, parameter));
            }

            return source;
        }

        /// <summary>
        /// Сортировка "Поле:true" (true - по убыванию); при пустой sortBy - по defaultSortBy
        /// </summary>
        public static IQueryable<T> OrderDynamic<T>(this IQueryable<T> source, string sortBy, string defaultSortBy)
        {
            var sort = ParseSort(sortBy, defaultSortBy);
            var parameter = Expression.Parameter(typeof(T), "x");
            var property = Expression.Property(parameter, sort.Key);
            var method = sort.Value ? "OrderByDescending" : "OrderBy";
            // The lambda is quoted because Queryable.OrderBy takes an expression tree; the generic
            // arguments are T and the key type.
            var call = Expression.Call(typeof(Queryable), method, new[] { typeof(T), property.Type },
                source.Expression, Expression.Quote(Expression.Lambda(property, parameter)));
            return source.Provider.CreateQuery<T>(call);
        }

        public static IEnumerable<T> WhereDynamic<T>(this IEnumerable<T> source, IDictionary<string, SearchItem> searchBy, IDictionary<string, string> searchByType)
        {
            // AsQueryable over an in-memory sequence compiles the built expression and runs it as
            // ordinary delegates.
            return source.AsQueryable().WhereDynamic(searchBy, searchByType);
        }

        public static IEnumerable<T> OrderDynamic<T>(this IEnumerable<T> source, string sort, string defaultSort)
        {
            return source.AsQueryable().OrderDynamic(sort, defaultSort);
        }

        /// <summary>
        /// Разбор "Поле:true": имя поля и признак сортировки по убыванию
        /// </summary>
        public static KeyValuePair<string, bool> ParseSort(string sort, string defaultSort)
        {
            var parts = (string.IsNullOrWhiteSpace(sort) ? defaultSort : sort).Split(':');
            var field = parts[0].Trim();
            if (!field.All(x => char.IsLetterOrDigit(x) || x == '_'))
            {
                throw new ArgumentException("Недопустимое поле сортировки: " + field);
            }

            // "Name:true" gives ("Name", true), "Name" gives ("Name", false), and "Name:yes" makes
            // bool.Parse throw FormatException.
            return new KeyValuePair<string, bool>(field, parts.Length > 1 && bool.Parse(parts[1].Trim()));
        }
    }
}
