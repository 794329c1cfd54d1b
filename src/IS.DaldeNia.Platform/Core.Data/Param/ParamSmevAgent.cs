namespace IS.DaldeNia.Platform.Core.Data.Param
{
    /// <summary>
    /// Параметры проверки агента СМЭВ
    /// </summary>
    public class ParamSmevAgent
    {
    }
}
