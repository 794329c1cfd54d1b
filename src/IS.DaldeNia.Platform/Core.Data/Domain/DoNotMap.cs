using System;

namespace IS.DaldeNia.Platform.Core.Data.Domain
{
    /// <summary>
    /// Свойство не заполняется из столбцов таблицы журнала изменений
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DoNotMap : Attribute
    {
    }
}
