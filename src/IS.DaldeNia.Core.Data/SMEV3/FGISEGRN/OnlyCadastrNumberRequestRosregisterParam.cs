namespace IS.DaldeNia.Core.Data.SMEV3.FGISEGRN
{
    /// <summary>
    /// Запрос только по кадастровому номеру в ФГИС ЕГРН
    /// </summary>
    public class OnlyCadastrNumberRequestRosregisterParam : RosregisterQueryParam
    {
    }
}
