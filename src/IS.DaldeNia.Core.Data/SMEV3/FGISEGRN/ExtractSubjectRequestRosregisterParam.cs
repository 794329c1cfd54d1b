namespace IS.DaldeNia.Core.Data.SMEV3.FGISEGRN
{
    /// <summary>
    /// Запрос выписки о правах субъекта в ФГИС ЕГРН
    /// </summary>
    public class ExtractSubjectRequestRosregisterParam : RosregisterQueryParam
    {
    }
}
