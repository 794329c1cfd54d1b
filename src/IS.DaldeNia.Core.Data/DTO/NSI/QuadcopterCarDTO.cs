namespace IS.DaldeNia.Core.Data.DTO.NSI
{
    /// <summary>
    /// Квадрокоптер (строка реестра)
    /// </summary>
    public class QuadcopterCarDTO
    {
    }
}
