namespace IS.DaldeNia.Platform.Core.Data.Param
{
    /// <summary>
    /// Результат проверки агента СМЭВ
    /// </summary>
    public class ValidateResultSmevAgent
    {
    }
}
