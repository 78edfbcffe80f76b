/*
 * Translates between a flat string dictionary and the XML layout
 * configuration/userSettings/<section>/setting, where each setting has a name attribute,
 * serializeAs="String" and a value child holding the text. ApplicationSettingsProvider and
 * ConnectSettingStore both use it, each with its own section name, so the same layout serves
 * user.config and connect.config.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;

namespace Oratorio.Properties
{
    public class ApplicationSettingsConverter
    {
        protected const string XML_NODE_CONFIGURATION = "configuration";
        protected const string XML_NODE_USER_SETTINGS = "userSettings";
        protected const string XML_NODE_SETTING = "setting";
        protected const string XML_NODE_NAME = "name";
        protected const string XML_NODE_SERIALIZE_AS = "serializeAs";
        protected const string XML_NODE_VALUE = "value";

        /// <summary>
        /// Builds a new document on every call; a null value gives an empty value element, which
        /// reads back as an empty string rather than null.
        /// </summary>
        public virtual XmlDocument ConvertSettingsToXml(IDictionary<string, string> settings, string settingNodeName)
        {
            XmlDocument document = new XmlDocument();
            XmlDeclaration newChild = document.CreateXmlDeclaration("1.0", "utf-8", null);
            document.AppendChild(newChild);
            XmlNode node = document.CreateElement(XML_NODE_CONFIGURATION);
            XmlElement element = document.CreateElement(XML_NODE_USER_SETTINGS);
            XmlElement element2 = document.CreateElement(settingNodeName);
            document.AppendChild(node);
            node.AppendChild(element);
            element.AppendChild(element2);
            foreach(KeyValuePair<string, string> p in settings)
            {
                XmlElement element3 = document.CreateElement(XML_NODE_SETTING);
                XmlAttribute attribute = document.CreateAttribute(XML_NODE_NAME);
                attribute.Value = p.Key;
                XmlAttribute attribute2 = document.CreateAttribute(XML_NODE_SERIALIZE_AS);
                attribute2.Value = "String";
                XmlElement element4 = document.CreateElement(XML_NODE_VALUE);
                if(p.Value != null)
                {
                    element4.InnerText = p.Value;
                }
                element3.Attributes.Append(attribute);
                element3.Attributes.Append(attribute2);
                element3.AppendChild(element4);
                element2.AppendChild(element3);
            }

            return document;
        }

        /// <summary>
        /// Looks only at direct children: the first userSettings under the root, then the first
        /// element named settingNodeName, and a missing one at either level raises
        /// ConfigurationErrorsException.
        /// </summary>
        public virtual void ConvertXmlToSettings(XmlDocument document, string settingNodeName, out IDictionary<string, string> settings)
        {
            XmlNode documentElement = document.DocumentElement;
            XmlNode node2 = null;
            // documentElement is reused as the cursor for each level as the search goes down.
            foreach(XmlNode node3 in documentElement.ChildNodes)
            {
                if(node3.Name == XML_NODE_USER_SETTINGS)
                {
                    node2 = node3;
                    break;
                }
            }
            if(node2 == null)
            {
                throw new ConfigurationErrorsException("userSettings node not found.");
            }
            documentElement = node2;

            node2 = null;
            foreach(XmlNode node3 in documentElement.ChildNodes)
            {
                if(node3.Name == settingNodeName)
                {
                    node2 = node3;
                    break;
                }
            }
            if(node2 == null)
            {
                throw new ConfigurationErrorsException(settingNodeName + " node not found.");
            }
            documentElement = node2;

            settings = new Dictionary<string, string>();
            foreach(XmlNode node3 in documentElement.ChildNodes)
            {
                if(node3.Name == XML_NODE_SETTING)
                {
                    // A setting element must carry a name attribute, since without one attribute
                    // is null; the value is the text of its first child, whatever that child's
                    // element name.
                    XmlAttribute attribute = node3.Attributes[XML_NODE_NAME];
                    string name = attribute.Value;
                    // Settings with no child are skipped, and a repeated name makes Dictionary.Add
                    // throw ArgumentException.
                    if(node3.HasChildNodes)
                    {
                        string value = node3.ChildNodes[0].InnerText;
                        settings.Add(name, value);
                    }
                }
            }
        }

    }
}
