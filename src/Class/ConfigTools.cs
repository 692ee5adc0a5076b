/*
 * Stores string settings as key/value pairs in an XML file under the user's local application data
 * folder, through one lazily created shared instance. GetValue and SetValue each rebuild the path,
 * create the folder and an empty configuration/appSettings skeleton when missing, then load the
 * file again, so nothing is cached between calls. Reads return an empty string for unknown keys.
 * Writes update the matching add element or append a new one, then save the whole file.
 */
using System;
using System.IO;
using System.Xml;

namespace SoltaRa.Class
{
    /// <summary>
    /// 程序config配置管理
    /// </summary>
    class ConfigTools
    {
        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists, and
        /// the inner test stops two threads that both passed the outer test from each building one.
        /// </summary>
        public static ConfigTools GetInstance()
        {
            if (instance == null)
            {
                lock (syncLock)
                {
                    if (instance == null)
                    {
                        instance = new ConfigTools();
                    }
                }
            }
            return instance;
        }

        private ConfigTools()
        {
        }

        public string GetValue(string key)
        {
            string dataDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            dataDir += "\\SoltaRa\\Config";
            if (Directory.Exists(dataDir) == false)
            {
                Directory.CreateDirectory(dataDir);
            }
            dataDir += "\\config.xml";

            // On first use this writes only the declaration, a configuration root and an empty
            // appSettings element, so the appSettings lookup below finds a node.
            if (File.Exists(dataDir) == false)
            {
                //创建空config文件
                XmlDocument myxmlDoc = new XmlDocument();
                XmlNode node = myxmlDoc.CreateXmlDeclaration("1.0", "utf-8", "");
                myxmlDoc.AppendChild(node);

                XmlNode rootNode = myxmlDoc.CreateElement("configuration");
                myxmlDoc.AppendChild(rootNode);

                XmlNode appNode = myxmlDoc.CreateElement("appSettings");
                rootNode.AppendChild(appNode);

                myxmlDoc.Save(dataDir);
            }
            string value = "";
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the file
            // references.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(dataDir);
            // The key is inserted into the XPath as text. Because the path begins with //, any add
            // element in the document with that key matches, and the first in document order wins.
            XmlElement xmlElement = (XmlElement)xmlDoc.SelectSingleNode("//appSettings").SelectSingleNode("//add[@key='" + key + "']");
            if (xmlElement != null)
            {
                value = xmlElement.GetAttribute("value");
            }
            return value;
        }

        public void SetValue(string key, string value)
        {
            string dataDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            dataDir += "\\SoltaRa\\Config";
            if (Directory.Exists(dataDir) == false)
            {
                Directory.CreateDirectory(dataDir);
            }
            dataDir += "\\config.xml";
            if (File.Exists(dataDir) == false)
            {
                //创建空config文件
                XmlDocument myxmlDoc = new XmlDocument();
                XmlNode node = myxmlDoc.CreateXmlDeclaration("1.0", "utf-8", "");
                myxmlDoc.AppendChild(node);

                XmlNode rootNode = myxmlDoc.CreateElement("configuration");
                myxmlDoc.AppendChild(rootNode);

                XmlNode appNode = myxmlDoc.CreateElement("appSettings");
                rootNode.AppendChild(appNode);

                myxmlDoc.Save(dataDir);
            }

            //如果已经存在该节点
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(dataDir);
            XmlNode xNode = xmlDoc.SelectSingleNode("//appSettings");
            XmlElement xmlElement = (XmlElement)xNode.SelectSingleNode("//add[@key='" + key + "']");
            // An existing entry keeps its place and only its value changes, so
            // SetValue("lang","en") after SetValue("lang","zh") leaves a single add element.
            if (xmlElement != null)
            {
                xmlElement.SetAttribute("value", value);
            }
            else
            {
                //不存在，需新建
                XmlElement xmlNewElement = xmlDoc.CreateElement("add");
                xmlNewElement.SetAttribute("key", key);
                xmlNewElement.SetAttribute("value", value);
                xNode.AppendChild(xmlNewElement);
            }

            xmlDoc.Save(dataDir);
        }

        private static ConfigTools instance = null;
        private static readonly object syncLock = new object();
    }
}
