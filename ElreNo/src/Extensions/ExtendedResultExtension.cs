/*
 * Converts Finstat API result objects into one flat XML element. Both overloads build the same
 * FinstatResult root with the same nine children in the same order, so callers get one shape from
 * either result type.
 */
using FinstatApi;
using System.Xml.Linq;

namespace ElreNo.Extensions
{
    public static class ExtendedResultExtension
    {
        /// <summary>
        /// Each child takes the property value as its content. A null value is ignored by XElement,
        /// so that child is written as an empty element and all nine tags stay present.
        /// </summary>
        public static XElement ToXml(this ExtendedResult result)
        {
            return new XElement("FinstatResult",
                                    new XElement("Name", result.Name),
                                    new XElement("Street", result.Street),
                                    new XElement("StreetNumber", result.StreetNumber),
                                    new XElement("City", result.City),
                                    new XElement("ZipCode", result.ZipCode),
                                    new XElement("Country", result.Country),
                                    new XElement("Dic", result.Dic),
                                    new XElement("IcDPH", result.IcDPH),
                                    new XElement("Ico", result.Ico)
                                );
        }

        /// <summary>
        /// Matches the overload above field for field. A change to one needs the same change here,
        /// or the two shapes drift apart.
        /// </summary>
        public static XElement ToXml(this DetailResult result)
        {
            return new XElement("FinstatResult",
                                    new XElement("Name", result.Name),
                                    new XElement("Street", result.Street),
                                    new XElement("StreetNumber", result.StreetNumber),
                                    new XElement("City", result.City),
                                    new XElement("ZipCode", result.ZipCode),
                                    new XElement("Country", result.Country),
                                    new XElement("Dic", result.Dic),
                                    new XElement("IcDPH", result.IcDPH),
                                    new XElement("Ico", result.Ico)
                                );
        }
    }
}
