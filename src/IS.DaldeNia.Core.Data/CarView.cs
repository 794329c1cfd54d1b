using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Техника: строка представления vwCar и результата spSearchCar (Id - операция регистрации)
    /// </summary>
    public class CarView : DomainObject
    {
        public long Car_Id { get; set; }

        public long Person_Id { get; set; }

        /// <summary>
        /// Код инспекции
        /// </summary>
        public int InspectorateCode { get; set; }

        public string VIN { get; set; }

        /// <summary>
        /// Заводской номер
        /// </summary>
        public string WorkNumber { get; set; }

        /// <summary>
        /// Владелец
        /// </summary>
        public string PersonName { get; set; }

        /// <summary>
        /// Государственный регистрационный знак
        /// </summary>
        public string GrzSerieNumber { get; set; }
    }
}
