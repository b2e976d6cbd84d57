/*
 * Builds a tree of message types from an embedded XML resource and returns them keyed by full
 * code. LoadMessageTypes parses the XML, then LoadChildTypes walks nested MessageType elements
 * recursively. Each nested type links to its parent and has the parent's full code prepended to
 * its own, joined by " | ". ToString rebuilds the matching path from abbreviations.
 */
using System.Collections.Generic;
using System.Xml;

namespace Jalberel.Bsap.Parser
{
    public class MessageType
    {
        /// <summary>
        /// After loading, this holds the full path code, such as "B | A" for type A nested under B,
        /// not just the element's own Code text.
        /// </summary>
        private string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        private string abbreviation;
        public string Abbreviation { get { return abbreviation; } }

        private string name;
        public string Name { get { return name; } }

        private string description;
        public string Description { get { return description; } }

        private bool isProtocol;
        public bool IsProtocol { get { return isProtocol; } }

        private MessageType parentType;
        public MessageType ParentType { get { return parentType; } }

        public MessageType(string code, string abbreviation, string name, string description, bool isProtocol)
        {
            this.code = code;
            this.abbreviation = abbreviation;
            this.name = name;
            this.description = description;
            this.isProtocol = isProtocol;
            parentType = null;
        }

        public static SortedList<string, MessageType> LoadMessageTypes()
        {
            SortedList<string, MessageType> types = new SortedList<string,MessageType>();
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the resource are not
            // fetched during parsing.
            doc.XmlResolver = null;
            doc.LoadXml(Properties.Resources.MessageTypes);
            // The document's last node is treated as the root element, and its direct MessageType
            // children become parentless top-level types.
            LoadChildTypes(doc.LastChild, types);
            return types;
        }

        private static void LoadChildTypes(XmlNode parentNode, SortedList<string, MessageType> list)
        {
            XmlNodeList children = parentNode.ChildNodes;
            foreach (XmlNode childNode in children)
            {
                if (childNode.Name == "MessageType")
                {
                    MessageType newType = new MessageType(childNode["Code"].InnerText, childNode["Abbreviation"].InnerText,
                        childNode["Name"].InnerText, childNode["Description"].InnerText, childNode["IsProtocol"].InnerText == "True");
                    if (parentNode.Name == "MessageType")
                    {
                        // The parent is stored under its full code, which holds its own parents'
                        // codes.
                        string parentCode = parentNode["Code"].InnerText;
                        for (XmlNode node = parentNode.ParentNode; node.Name == "MessageType"; node = node.ParentNode)
                            parentCode = node["Code"].InnerText + " | " + parentCode;
                        // The parent is already in the list because it is added before its
                        // children are recursed into; a missing key throws KeyNotFoundException.
                        newType.parentType = list[parentCode];
                        newType.code = newType.code.Insert(0, newType.parentType.code + " | ");
                    }
                    // SortedList.Add throws ArgumentException if two types end up with the same
                    // full code.
                    list.Add(newType.Code, newType);
                    LoadChildTypes(childNode, list);
                }
            }
        }

        public override string ToString()
        {
            string output = "";
            // Walks from this type up to the root, prepending each abbreviation: child Y under
            // root X gives "X | Y | ".
            for (MessageType t = this; t != null; t = t.parentType)
                output = output.Insert(0, t.abbreviation + " | ");
            // Drops the trailing " | "; the loop always adds at least one entry, so the length is
            // at least 3.
            output = output.Remove(output.Length - 3);
            return output;
        }
    }
}
