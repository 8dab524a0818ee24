/*
 * Checks that ProductIDRegLoc serializes its three fields as XML attributes and reads them back
 * unchanged.
 */
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;
using Xunit;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot.Tests
{
    public class ProductIDRegLocTests
    {
        [Fact]
        public void TheLocationRoundTripsAsAttributes()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ProductIDRegLoc));
            StringWriter writer = new StringWriter();
            // The constructor takes regType, path and value in that order, and each becomes the
            // attribute with that name.
            serializer.Serialize(writer, new ProductIDRegLoc("HKLM", @"SOFTWARE\Contoso", "ProductId"));

            XElement element = XElement.Parse(writer.ToString());
            Assert.Equal("HKLM", (string)element.Attribute("regType"));
            Assert.Equal(@"SOFTWARE\Contoso", (string)element.Attribute("path"));
            Assert.Equal("ProductId", (string)element.Attribute("value"));

            // Reading the same text back must restore each property.
            ProductIDRegLoc read = (ProductIDRegLoc)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal("HKLM", read.RegType);
            Assert.Equal(@"SOFTWARE\Contoso", read.Path);
            Assert.Equal("ProductId", read.Value);
        }
    }
}
