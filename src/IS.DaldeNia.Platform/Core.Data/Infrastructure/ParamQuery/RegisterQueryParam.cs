namespace IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery
{
    using System;

    /// <summary>
    /// Параметры запроса реестра за период
    /// </summary>
    public class RegisterQueryParam : BaseQueryParam
    {
        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }
    }
}
