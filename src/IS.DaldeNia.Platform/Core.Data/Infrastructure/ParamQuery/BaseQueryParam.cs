namespace IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery
{
    /// <summary>
    /// Параметры запроса реестра
    /// </summary>
    public class BaseQueryParam
    {
    }
}
