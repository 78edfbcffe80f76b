/*
 * Holds a list of saved login profiles, each a string-to-string map, and stores it in an XML file
 * through ApplicationSettingsConverter, under a node named after the runtime type. Load flattens
 * the XML into keys such as "login.0.uid" and rebuilds the entries by index. Save does the reverse
 * and numbers the entries by their list position. Entries read by Load are appended to whatever
 * the list already holds.
 */
using System.Collections.Generic;
using System.Xml;
using Oratorio.Properties;
using System.IO;

namespace Oratorio
{
    /// <summary>
    /// LoginSettings の 1 件分 (キーと値)。
    /// </summary>
    public class LoginSettingData : Dictionary<string, string>
    {
    }

    public class LoginSettings : List<LoginSettingData>
    {
        #region field

        protected const string PREFIX_CONNECT = "login";

        string fPath;
        protected ApplicationSettingsConverter _converter = new ApplicationSettingsConverter();
        /// <summary>
        /// Set from GetType().Name, so a subclass reads and writes its own XML node rather than the
        /// LoginSettings one.
        /// </summary>
        protected readonly string _settingNode;
        #endregion

        #region constructor

        public string SettingPath
        {
            set { fPath = value; }
            get { return fPath; }
        }

        public LoginSettings()
        {
            _settingNode = this.GetType().Name;
            fPath = Path.Combine((new ApplicationSettingsProvider()).SettingFolder, "login.config");
        }

        #endregion

        #region member function

        public void Load()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(fPath);

            IDictionary<string, string> settings = null;
            _converter.ConvertXmlToSettings(xmlDoc, _settingNode, out settings);

            int count_okng = 0;
            do
            {
                string key = PREFIX_CONNECT + "." + count_okng + ".__name";
                // Indices must run without gaps from 0: the scan stops at the first index whose
                // "__name" is missing or empty, so with entries 0, 1 and 3 only two are loaded.
                if (!settings.ContainsKey(key))
                {
                    break;
                }
                else
                {
                    if (settings[key].Length == 0)
                    {//blank name is not proper
                        break;
                    }
                    else
                    {
                        LoginSettingData datum = new LoginSettingData();

                        // Every loaded entry gets exactly these ten keys, and a key absent from
                        // the file is stored as an empty string.
                        string[] keys = { "__name", "uid", "pwd", "driver", "database", "server", "dbq", "data source", "__method", "port" };
                        foreach (string connectionKey in keys)
                        {
                            datum.Remove(connectionKey);

                            key = PREFIX_CONNECT + "." + count_okng + "." + connectionKey;
                            if (settings.ContainsKey(key))
                            {
                                datum.Add(connectionKey, settings[key]);
                            }
                            else
                            {
                                datum.Add(connectionKey, "");
                            }
                        }
                        Add(datum);

                        ++count_okng;
                    }
                }
            } while (true);
        }

        public void Save()
        {
            Dictionary<string, string> savePackage = new Dictionary<string, string>();
            int count_okng = 0;
            foreach (LoginSettingData datum in this)
            {
                foreach (KeyValuePair<string, string> kvp in datum)
                {
                    // Every key of every entry is written, not only the ten that Load reads, and
                    // the index is the list position, so the second entry's "uid" becomes
                    // "login.1.uid". An entry with an empty "__name" ends the scan at that index
                    // on the next Load.
                    savePackage[PREFIX_CONNECT + "." + count_okng + "." + kvp.Key] = kvp.Value;
                }
                ++count_okng;
            }

            {
                XmlDocument xmlDoc = _converter.ConvertSettingsToXml(savePackage, _settingNode);
                xmlDoc.Save(fPath);
            }
        }

        #endregion
    }
}
