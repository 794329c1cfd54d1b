namespace IS.DaldeNia.Platform.Core.Common
{
    /// <summary>
    /// Запись I03: техника и текст сообщения
    /// </summary>
    public class T_I03Body
    {
        public T_VehicleInformation VehicleInformation { get; set; }

        public string MESSAGE_TEXT { get; set; }
    }
}
