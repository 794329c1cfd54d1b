/*
 * Holds the name, code and subdivision code of a tax office subdivision; it has no DomainObject
 * base.
 */
namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Подразделение ИФНС
    /// </summary>
    public class Imns
    {
        public string ImnsName { get; set; }

        public string ImnsCode { get; set; }

        public string ImnsSubdivisionCode { get; set; }
    }
}
