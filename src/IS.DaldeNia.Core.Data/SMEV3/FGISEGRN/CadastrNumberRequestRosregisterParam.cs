namespace IS.DaldeNia.Core.Data.SMEV3.FGISEGRN
{
    /// <summary>
    /// Запрос по кадастровому номеру в ФГИС ЕГРН
    /// </summary>
    public class CadastrNumberRequestRosregisterParam : RosregisterQueryParam
    {
    }
}
