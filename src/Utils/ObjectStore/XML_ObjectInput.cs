/*
 * Looks up a field by name in ObjectStore XML and converts its text back to the type named on that
 * element. Both steps use the invariant culture, matching what XML_ObjectOutput writes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Utils.ObjectStore
{
    /// <summary>
    /// Reads a file written by XML_ObjectOutput. The constructor throws when the file is missing
    /// or is not such XML.
    /// </summary>
    public class XML_ObjectInput : ObjectInput
    {
        private XElement _root;

        public XML_ObjectInput(string fileName)
        {
            // Whitespace is preserved so that string values with leading or trailing spaces read
            // back unchanged.
            _root = XDocument.Load(fileName, LoadOptions.PreserveWhitespace).Root;
            if (_root.Name != "ObjectStore")
            {
                throw new XmlException(fileName + " is not an ObjectStore file.");
            }
        }

        public object ReadField(string name)
        {
            // If a name appears more than once, the first Field wins.
            var field = _root.Elements("Field").FirstOrDefault(f => (string)f.Attribute("name") == name);
            if (field == null)
            {
                throw new KeyNotFoundException("No field " + name + ".");
            }
            // An unknown type name throws, and text such as "many" stored as System.Int32 throws a
            // FormatException.
            return Convert.ChangeType(field.Value, Type.GetType((string)field.Attribute("type"), true), CultureInfo.InvariantCulture);
        }

        public void Close()
        {
            _root = null;
        }
    }
}
