namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Строка представления vwInspectorActivity
    /// </summary>
    public class InspectorActivityView
    {
        public long? Inspectorate_Id { get; set; }
    }
}
