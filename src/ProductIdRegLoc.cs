using System.Xml.Serialization;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// The class to represent the registry key location of a certain product.
    /// </summary>
    public class ProductIDRegLoc
    {
        /// <summary>
        /// Initializes a new instance of the ProductIDRegLoc class.
        /// </summary>
        /// <param name="regType">The registry location type, can only be the enumerate of RegType.</param>
        /// <param name="path">The registry key path.</param>
        /// <param name="value">The product id in the registry.</param>
        public ProductIDRegLoc(
            string regType,
            string path,
            string value)
        {
            // Only the path is required; regType and value may be null or empty.
            ArgErr.ChkStr(path, "path");

            this.RegType = regType;
            this.Path = path;
            this.Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the ProductIDRegLoc class.
        /// </summary>
        public ProductIDRegLoc()
        {
        }

        /// <summary>
        /// Gets or sets the registry type which the product id information is stored.
        /// </summary>
        [XmlAttribute("regType")]
        public string RegType { get; set; }

        /// <summary>
        /// Gets or sets the registry path where the product id is stored.
        /// </summary>
        [XmlAttribute("path")]
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the registry value name under Path to specify where the product id is stored.
        /// </summary>
        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
