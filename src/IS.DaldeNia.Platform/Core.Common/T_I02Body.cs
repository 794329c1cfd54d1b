namespace IS.DaldeNia.Platform.Core.Common
{
    /// <summary>
    /// Запись I02: техника и её новая регистрация
    /// </summary>
    public class T_I02Body
    {
        public T_VehicleInformation VehicleInformation { get; set; }

        public T_NewRegistrationInformation NewRegistrationInformation { get; set; }
    }
}
