/*
 * Holds the note texts for USMT records, each stating which vehicle attributes matched in a
 * search. The Short variants describe a search by any one attribute, the others a search needing
 * all of them. The two FoundMoreThanOne texts cover a search that matched several vehicles. They
 * are C# constants, so their values are compiled into every assembly that uses them, and a change
 * here needs those assemblies rebuilt.
 */
namespace IS.DaldeNia.Core.Data.Consts
{
    /// <summary>
    /// Примечания к записям УСМТ: по каким реквизитам найдена техника
    /// </summary>
    public static class USMTCarFoundTextConst
    {
        public const string FoundVinAndSvr = "Техника найдена по VIN и свидетельству о регистрации";

        public const string FoundWorkNumberAndSvr = "Техника найдена по заводскому номеру и свидетельству о регистрации";

        public const string FoundWorkNumberAndVinAndSvr = "Техника найдена по заводскому номеру, VIN и свидетельству о регистрации";

        public const string ShortFoundVin = "Техника найдена по VIN или свидетельству о регистрации: совпал VIN";

        public const string ShortFoundWorkNumber = "Техника найдена по заводскому номеру или свидетельству о регистрации: совпал заводской номер";

        public const string ShortFoundWorkNumberAndVin = "Техника найдена по заводскому номеру или свидетельству о регистрации: совпали заводской номер и VIN";

        public const string ShortFoundSvr = "Техника найдена по свидетельству о регистрации";

        /// <summary>
        /// This text is for the any-attribute search; FoundMoreThanOne below is the one for the
        /// all-attributes search.
        /// </summary>
        public const string FoundMoreThanOneShortFound = "По заводскому номеру, VIN или свидетельству о регистрации найдено более одной единицы техники";

        public const string FoundMoreThanOne = "По заводскому номеру, VIN и свидетельству о регистрации найдено более одной единицы техники";
    }
}
