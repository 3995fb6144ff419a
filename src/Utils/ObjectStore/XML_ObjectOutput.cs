using System;
using System.Globalization;
using System.Xml.Linq;

namespace Utils.ObjectStore
{
    /// <summary>
    /// Writes the fields to an XML file, one Field element each with its name, its type and its
    /// value as text. A relative file name resolves against the process working directory.
    /// </summary>
    public class XML_ObjectOutput : ObjectOutput
    {
        private string _fileName;
        private XElement _root = new XElement("ObjectStore");

        public XML_ObjectOutput(string fileName)
        {
            _fileName = fileName;
        }

        public void WriteField(string name, object value)
        {
            _root.Add(new XElement("Field",
                new XAttribute("name", name),
                new XAttribute("type", value.GetType().FullName),
                Convert.ToString(value, CultureInfo.InvariantCulture)));
        }

        public void Close()
        {
            new XDocument(_root).Save(_fileName);
        }
    }
}
