namespace IS.DaldeNia.Platform.Common.Delegates
{
    /// <summary>
    /// Сообщение о завершении фоновой операции
    /// </summary>
    public delegate void ExampleCallback(string message);
}
