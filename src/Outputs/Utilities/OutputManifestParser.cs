/*
 * Loads manifest XML text into a document and turns each child of its root element into an
 * OutputManifestEntry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SnagitCommonDotNet.Outputs.Utilities
{
    /// <summary>
    /// A parser for the outputs.xml file
    /// </summary>
    internal class OutputManifestParser
    {
        #region Members
        private readonly XmlDocument _manifestXml = new XmlDocument();
        #endregion

        public OutputManifestParser(string manifestXml)
        {
            // With no resolver, references in the downloaded XML to external resources such as
            // DTDs are not fetched. LoadXml throws XmlException on empty or malformed text.
            _manifestXml.XmlResolver = null;
            _manifestXml.LoadXml(manifestXml);
        }

        /// <summary>
        /// Parses xml into a list of <see cref="OutputManifestEntry"/>
        /// </summary>
        /// <returns>a list of <see cref="OutputManifestEntry"/></returns>
        public IEnumerable<OutputManifestEntry> GetManifestEntries()
        {
            var entries = new List<OutputManifestEntry>();
            // Each child of any name needs an id attribute plus version and file child elements,
            // e.g. id "X" with version 1.2.0 and a file URL. A missing part, a version
            // Version.Parse rejects such as "1", or a non-element node like a comment throws, and
            // only that child is skipped.
            foreach (XmlNode outputNode in _manifestXml.DocumentElement.ChildNodes)
            {
                try
                {
                    IEnumerable<XmlNode> outputChildren = outputNode.ChildNodes.OfType<XmlNode>();
                    var entry = new OutputManifestEntry
                    {
                        Id = outputNode.Attributes["id"].InnerText,
                        Version = System.Version.Parse(outputChildren.FirstOrDefault(x => x.Name == "version").InnerText),
                        PackageUrl = outputChildren.FirstOrDefault(x => x.Name == "file").InnerText
                    };
                    entries.Add(entry);
                }
                catch { /*go to the next plugin if this one doesn't have well formed xml */ }
            }
            return entries;
        }
    }
}
