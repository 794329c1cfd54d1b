namespace IS.DaldeNia.Core.Data.Consts.SMEV
{
    /// <summary>
    /// Вид запроса в ФНС о подразделении налогового органа
    /// </summary>
    public enum FnsDivisionRequestTypeEnum
    {
        /// <summary>
        /// По физическому лицу
        /// </summary>
        Physical = 0,

        /// <summary>
        /// По юридическому лицу
        /// </summary>
        Juridical = 1
    }
}
