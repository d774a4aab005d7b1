/*
 * Reads and writes single attribute values in config.xml under the config directory, keyed by
 * element name and attribute name beneath the root. Each call loads the file from disk, and each
 * write saves the whole document, so nothing is held between calls.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace Octopus
{
    class ConfigLoader
    {
        public static string GetConfig(string elementName, string attributeName)
        {
            string filePath = Dir.getConfigDir() + "\\config.xml";
            if (File.Exists(filePath) == false)
            {
                // A missing file, element or attribute all yield the empty string, so callers
                // cannot tell an absent setting from an empty one.
                return "";
            }
            XDocument doc = XDocument.Load(filePath);
            XElement el = doc.Root.Element(elementName);
            if (el != null)
            {
                XAttribute attr = el.Attribute(attributeName);
                if (attr != null)
                {
                    return attr.Value;
                }
            }

            return "";
        }

        public static void SetConfig(string elementName, string attributeName, string value)
        {
            // Only writes create the directory; reads just check for the file.
            if (Directory.Exists(Dir.getConfigDir()) == false)
            {
                Directory.CreateDirectory(Dir.getConfigDir());
            }
            string filePath = Dir.getConfigDir() + "\\config.xml";
            XDocument doc;
            XElement root;
            // A new document gets a root named Config; an existing file keeps whatever root it
            // has.
            if (File.Exists(filePath) == false)
            {
                doc = new XDocument();
                root = new XElement("Config");
                doc.Add(root);
            }
            else
            {
                doc = XDocument.Load(filePath);
                root = doc.Root;
            }
            XElement el;
            if (root.Element(elementName) != null)
            {
                el = root.Element(elementName);
            }
            else
            {
                el = new XElement(elementName);
                root.Add(el);
            }

            // Setting an existing attribute overwrites it, so each element holds one value per
            // attribute name.
            if (el.Attribute(attributeName) != null)
            {
                el.Attribute(attributeName).Value = value;
            }
            else
            {
                XAttribute attr = new XAttribute(attributeName, value);
                el.Add(attr);
            }
            doc.Save(filePath);
        }

    }
}
