/*
 * Supplies this application's default option values to PlatformOptionDAO by overriding
 * GetDefaultValue. The constructor passes the unit of work straight to the base class.
 */
namespace IS.DaldeNia.DAL.Common
{
    using System.Collections.Generic;

    using IS.DaldeNia.Platform.Core.Data.Consts;
    using IS.DaldeNia.Platform.DAL.Common;

    public class OptionDAO : PlatformOptionDAO, IOptionDAO
    {
        public OptionDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        /// <summary>
        /// Keys are option type ids, written either as literals or as PlatformOptionTypeConst
        /// constants, and values are kept as strings. Flags default to the text "False",
        /// IsFiasClassifier defaults to "0", 190 defaults to an empty string, and several ids map
        /// to null. Keys must be distinct: if a constant equals one of the literal ids, the
        /// initializer throws ArgumentException on every call.
        /// </summary>
        protected override Dictionary<long, string> GetDefaultValue()
        {
            return new Dictionary<long, string>
                             {
                                 { 3, null },
                                 { 4, null },
                                 { 5, null },
                                 { 7, null },
                                 { 8, null },
                                 { 16, null },
                                 { 21, null },
                                 { 30, null },
                                 { 32, null },
                                 { 41, null },
                                 { 59, null },
                                 { 60, null },
                                 { 72, null },
                                 { PlatformOptionTypeConst.CompressImage, "False" },
                                 { PlatformOptionTypeConst.CompressImageValue, null },
                                 { PlatformOptionTypeConst.ControlImageSize, "False" },
                                 { PlatformOptionTypeConst.ControlImageSizeValue, null },
                                 { 117, "False" },
                                 { 190, "" },
                                 { 218, null },
                                 { 171, "False" },
                                 { PlatformOptionTypeConst.IsFiasClassifier, "0" },
                             };
        }
    }
}
