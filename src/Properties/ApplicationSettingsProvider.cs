/*
 * Settings provider that writes user-scoped settings to its own user.config under
 * ApplicationData\<company>\<product>\<major.minor>, built from the entry assembly's attributes.
 * Reads first take the base provider's values and then overwrite the serialized value of each
 * property named in the file. Writes collect every user-scoped property and save the file whole
 * through ApplicationSettingsConverter. ConnectSettingStore also creates one of these only to get
 * the same folder.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml;


namespace Oratorio.Properties
{
    public class ApplicationSettingsProvider : LocalFileSettingsProvider
    {
        protected const string USER_CONFIG_FILE_NAME = "user.config";

        protected string _settingFileName;
        public string SettingPath
        {
            get
            {
                return Path.Combine(_settingFolder, _settingFileName);
            }
        }

        protected string _settingFolder;
        public string SettingFolder
        {
            get
            {
                return _settingFolder;
            }
            set
            {
                _settingFolder = value;
            }
        }

        public string SettingFileName
        {
            get
            {
                return _settingFileName;
            }
            set
            {
                _settingFileName = value;
            }
        }

        protected string _settingNodeName;
        public string SettingNodeName
        {
            get
            {
                return _settingNodeName;
            }
            set
            {
                _settingNodeName = value;
            }
        }

        protected ApplicationSettingsConverter _utility = new ApplicationSettingsConverter();
        
        public ApplicationSettingsProvider() : base()
        {
            System.Reflection.Assembly assemblyInstall = System.Reflection.Assembly.GetEntryAssembly();
            object[] assemblyAttributes;
            assemblyAttributes = assemblyInstall.GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), false);
            string assemblyCompany = ((System.Reflection.AssemblyCompanyAttribute)assemblyAttributes[0]).Company;
            assemblyAttributes = assemblyInstall.GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);
            string assemblyProduct = ((System.Reflection.AssemblyProductAttribute)assemblyAttributes[0]).Product;
            assemblyAttributes = assemblyInstall.GetCustomAttributes(typeof(System.Reflection.AssemblyFileVersionAttribute), false);
            string assemblyVersion = ((System.Reflection.AssemblyFileVersionAttribute)assemblyAttributes[0]).Version;
            string specialFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string newFolder = Path.Combine(specialFolder, assemblyCompany);
            newFolder = Path.Combine(newFolder, assemblyProduct);
            newFolder = Path.Combine(newFolder, assemblyVersion.Split('.')[0] + "." +assemblyVersion.Split('.')[1]);

            // With this class in Oratorio.Properties the section becomes
            // Oratorio.Properties.Settings, matching the designer Settings class; a subclass in
            // another namespace changes it.
            _settingNodeName = this.GetType().Namespace + ".Settings";
            _settingFolder = newFolder;
            _settingFileName = USER_CONFIG_FILE_NAME;

        }
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection values)
        {
            IDictionary<string, string> dictionary = new Dictionary<string, string>();
            bool dirty = false;
            foreach(SettingsPropertyValue value in values)
            {
                SettingsProperty property = value.Property;
                // Application-scoped properties can still make the batch dirty, but they are never
                // written.
                bool userScoped = property.Attributes[typeof(UserScopedSettingAttribute)] is UserScopedSettingAttribute;
                // The file is written whole, so every user setting goes in, changed or not.
                dirty |= value.IsDirty;
                if(userScoped)
                {
                    String serializedValue = String.Empty;
                    // Strings are written as they are; binary values become Base64; any other
                    // serialized form is stored as an empty string.
                    if(value.SerializedValue is string)
                    {
                        serializedValue = value.SerializedValue as string;
                    }
                    else if(property.SerializeAs == SettingsSerializeAs.Binary)
                    {
                        if(value.SerializedValue is byte[])
                        {
                            serializedValue = Convert.ToBase64String(value.SerializedValue as byte[]);
                        }
                    }
                    dictionary[property.Name] = serializedValue;
                    
                    // Cleared before the save below runs, so a failed save still leaves the values
                    // marked clean.
                    value.IsDirty = false;
                }
            }
            // Nothing is written unless some property changed and at least one user-scoped setting
            // exists.
            if(dirty && dictionary.Count > 0)
            {
                XmlDocument document = _utility.ConvertSettingsToXml(dictionary, this._settingNodeName);
                string path = Path.Combine(this._settingFolder, this._settingFileName);
                if(!Directory.Exists(this._settingFolder))
                {
                    Directory.CreateDirectory(this._settingFolder);
                }
                try
                {
                    document.Save(path);
                }
                catch(IOException exception)
                {
                    // Only IOException is wrapped; other failures, such as denied access,
                    // propagate unchanged.
                    throw new ConfigurationErrorsException("settings save failed", exception);
                }
            }
        }

        /// <summary>
        /// Properties the file does not name keep the base provider's values; a missing file
        /// returns those values untouched.
        /// </summary>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties)
        {
            SettingsPropertyValueCollection values = base.GetPropertyValues(context, properties);
            string path = Path.Combine(this._settingFolder, this._settingFileName);
            if(!File.Exists(path))
            {
                return values;
            }
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(path);
            }
            catch(XmlException exception)
            {
                // An unreadable or malformed file becomes ConfigurationErrorsException; a file
                // without the expected section raises the same type from the converter.
                throw new ConfigurationErrorsException("settings load failed", exception);
            }
            catch(IOException exception2)
            {
                throw new ConfigurationErrorsException("settings load failed", exception2);
            }
            IDictionary<string, string> dictionary = null;
            _utility.ConvertXmlToSettings(document, this._settingNodeName, out dictionary);
            foreach(KeyValuePair<string, string> pair in dictionary)
            {
                string str = pair.Key;
                // Names in the file with no matching property are ignored; the stored string is
                // assigned as SerializedValue, so ApplicationSettingsBase deserializes it when the
                // property is read.
                if(values[str] != null)
                {
                    string serializedValue = pair.Value;
                    values[str].SerializedValue = serializedValue;
                }
            }

            return values;
        }
    }
}
