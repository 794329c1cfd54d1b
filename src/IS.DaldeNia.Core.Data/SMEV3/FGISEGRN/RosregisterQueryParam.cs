namespace IS.DaldeNia.Core.Data.SMEV3.FGISEGRN
{
    /// <summary>
    /// Параметры запроса в ФГИС ЕГРН (Росреестр)
    /// </summary>
    public class RosregisterQueryParam
    {
    }
}
