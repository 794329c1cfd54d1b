namespace IS.DaldeNia.Core.Data.SMEV3.FGISEGRN
{
    /// <summary>
    /// Запрос вида 24 в ФГИС ЕГРН
    /// </summary>
    public class RequestType24RosregisterQueryParam : RosregisterQueryParam
    {
    }
}
