/*
 * Static helpers for XML. Some report whether a file loads and which root element it has. The rest
 * read attributes or child elements, returning a caller default when the node is missing.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Octopus
{
    public static class Xml
    {
        /// <summary>
        /// XDocument.Load(string) treats its argument as a file path or URI, not as XML text. Any
        /// failure to open or parse returns false.
        /// </summary>
        public static bool IsValidXml(string xml)
        {
            try
            {
                XDocument.Load(xml);
                return true;
            }
            catch { return false; }
        }

        public static bool IsValidOctopus(string xml)
        {
            try
            {
                // Only a root with this local name and no namespace matches, because the string
                // converts to an XName with an empty namespace.
                if(XDocument.Load(xml).Root.Name == "Octopus") return true;
                return false;
            }
            catch { return false; }
        }

        public static bool IsValidChronos(string xml)
        {
            try
            {
                if(XDocument.Load(xml).Root.Name == "ChronosMacro") return true;
                return false;
            }
            catch { return false; }
        }

        public static bool IsValidLayout(string xml)
        {
            try
            {
                if(XDocument.Load(xml).Root.Name == "DisplayTemplate") return true;
                return false;
            }
            catch { return false; }
        }

        public static int GetIValue(XElement ele, string attrName, int def = 0)
        {
            XAttribute attr = ele.Attribute(attrName);
            int ret = def;

            if (attr != null)
            {
                // A missing attribute returns def. A present attribute that is not a valid integer
                // makes int.Parse throw instead of falling back.
                ret = int.Parse(attr.Value, Common.CI);
            }
            return ret;
        }        

        public static double GetDValue(XElement ele, string attrName, double def = 0.0)
        {
            XAttribute attr = ele.Attribute(attrName);
            double ret = def;

            if (attr != null)
            {
                // A comma used as the decimal mark is turned into a period before Common.CI parses
                // the value.
                ret = double.Parse(attr.Value.Replace(',', '.'), Common.CI);
            }
            return ret;
        }        
        
        public static float GetFValue(XElement ele, string attrName, float def = 0.0f)
        {
            XAttribute attr = ele.Attribute(attrName);
            float ret = def;

            if (attr != null)
            {
                ret = float.Parse(attr.Value.Replace(',', '.'), Common.CI);
            }
            return ret;
        }

        public static string GetSValue(XElement ele, string attrName, bool icon = false)
        {
            XAttribute attr = ele.Attribute(attrName);
            string ret = "";
            // With icon set, a missing attribute gives "None" instead of an empty string. An
            // attribute that is present but empty still gives an empty string.
            if(icon) ret = "None";
            
            if (attr != null)
            {
                ret = attr.Value;
            }
            return ret;
        }

        public static bool GetBValue(XElement ele, string attrName, bool def = false)
        {
            XAttribute attr = ele.Attribute(attrName);
            bool ret = def;

            if (attr != null)
            {
                // If parsing fails, TryParse sets ret to false, so the default is put back.
                if (!bool.TryParse(attr.Value, out ret)) ret = def;
            }
            return ret;
        }

        public static byte GetByteValue(XElement ele, string attrName, byte def = 0)
        {
            XAttribute attr = ele.Attribute(attrName);
            byte ret = def;

            if (attr != null)
            {
                // byte.Parse throws for values outside 0 to 255, such as 256.
                ret = byte.Parse(attr.Value, Common.CI);
            }
            return ret;
        }

        public static string GetESValue(XElement ele, string eleName, bool icon = false)
        {
            XElement element = ele.Element(eleName);
            string ret = "";
            if(icon) ret = "None";
            
            if (element != null)
            {
                // Value joins the text of every descendant, so a child with nested elements
                // returns their text run together.
                ret = element.Value;
            }
            return ret;
        }

        public static bool HasElement(XElement element, string ele)
        {
            return element.Elements(ele).Any();
        }

        public static bool HasAttribute(XElement element, string attr)
        {
            return element.Attributes(attr).Any();
        }
    }
}
