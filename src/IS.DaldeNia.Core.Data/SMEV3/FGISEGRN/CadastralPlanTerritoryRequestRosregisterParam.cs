namespace IS.DaldeNia.Core.Data.SMEV3.FGISEGRN
{
    /// <summary>
    /// Запрос кадастрового плана территории в ФГИС ЕГРН
    /// </summary>
    public class CadastralPlanTerritoryRequestRosregisterParam : RosregisterQueryParam
    {
    }
}
