namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Типизированное чтение настроек
    /// </summary>
    public interface IGetOption
    {
        /// <summary>
        /// Reads the option of type optionType_Id as a boolean.
        /// </summary>
        bool GetOptionBoolean(long optionType_Id);

        /// <summary>
        /// Reads the same kind of option as text.
        /// </summary>
        string GetOptionString(long optionType_Id);
    }
}
