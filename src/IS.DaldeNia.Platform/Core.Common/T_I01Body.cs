namespace IS.DaldeNia.Platform.Core.Common
{
    /// <summary>
    /// Запись I01: технический осмотр и техника
    /// </summary>
    public class T_I01Body
    {
        public T_TechnicalInspectionInformation TechnicalInspectionInformation { get; set; }

        public T_VehicleInformation VehicleInformation { get; set; }
    }
}
