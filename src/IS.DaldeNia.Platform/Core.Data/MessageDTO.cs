namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Сообщение для ЕПГУ (СМЭВ 3)
    /// </summary>
    public class MessageDTO
    {
    }
}
