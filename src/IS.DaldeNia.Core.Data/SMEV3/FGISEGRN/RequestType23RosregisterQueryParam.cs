namespace IS.DaldeNia.Core.Data.SMEV3.FGISEGRN
{
    /// <summary>
    /// Запрос вида 23 в ФГИС ЕГРН
    /// </summary>
    public class RequestType23RosregisterQueryParam : RosregisterQueryParam
    {
    }
}
