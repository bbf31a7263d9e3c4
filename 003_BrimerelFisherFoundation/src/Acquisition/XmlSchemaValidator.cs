/*
 * Validates XML text against schemas given as XSD strings. Each schema is compiled into one reader
 * settings object, and a validating reader is then read to the end. Any parse or schema error is
 * raised as an exception and becomes false.
 */
namespace BrimerelFisher.Foundation.Acquisition
{
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
    /// Checks XML text against XSD schemas.
    /// </summary>
    public static class XmlSchemaValidator
    {
        /// <summary>
        /// True when <paramref name="xml"/> parses and validates against the given XSD texts.
        /// </summary>
        public static bool IsValid(string xml, string[] schemas)
        {
            var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };

            try
            {
                // With no schemas, or for elements in a namespace that no schema covers, the
                // reader only warns, and default settings don't report warnings, so any
                // well-formed text returns true.
                foreach (string schema in schemas)
                {
                    settings.Schemas.Add(null, XmlReader.Create(new StringReader(schema)));
                }

                using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    // The empty loop does the validating, since errors surface as the reader
                    // advances and throw because no ValidationEventHandler is set.
                    while (reader.Read())
                    {
                    }
                }

                return true;
            }
            catch (XmlException)
            {
                return false;
            }
            catch (XmlSchemaException)
            {
                return false;
            }
        }
    }
}
