/*
 * Keeps the list of saved connection settings and moves it to and from connect.config, which sits
 * in the per-user folder that ApplicationSettingsProvider computes. On load, the converter turns
 * the file's section into a flat key/value dictionary, and entries are rebuilt from keys of the
 * form connect.<index>.<field>. Save flattens the list back into the same keys and has the
 * converter rewrite the whole file. Passwords go through encodePassword in both directions, which
 * works because that transform undoes itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Oratorio.Properties;

namespace Oratorio
{
  /// <summary>
  /// Has an empty message, so when reported only the line taken from an inner exception carries
  /// text.
  /// </summary>
  public class ProgramCancelException : ProgramException
  {
    public ProgramCancelException()
      : base("")
    {
    }
    public ProgramCancelException(Exception innerException)
      : base("", innerException)
    {
    }
  }

  public class ConnectSettingStore : List<ConnectSettingData>
  {
    protected const string PREFIX_CONNECT = "connect";

    protected const string FILE_NAME = "connect.config";
    protected string _settingPath;
    public string SettingPath
    {
      get
      {
        return _settingPath;
      }
    }

    protected readonly string _settingNode;

    public ConnectSettingStore() : base()
    {
      // The XML section is named after the runtime type, so a subclass reads and writes a
      // different section of the same file.
      _settingNode = this.GetType().Name;
      ApplicationSettingsProvider provider = new ApplicationSettingsProvider();
      _settingFolder = provider.SettingFolder;
      _settingPath = Path.Combine(_settingFolder, FILE_NAME);
    }
    protected readonly string _settingFolder;
    public string SettingFolder
    {
      get
      {
        return _settingFolder;
      }
    }

    protected ApplicationSettingsConverter _converter = new ApplicationSettingsConverter();

    public void Load()
    {
      XmlDocument document = new XmlDocument();
      document.Load(_settingPath);
      IDictionary<string, string> dictionary = null;
      _converter.ConvertXmlToSettings(document, this._settingNode, out dictionary);
      int i = 0;
      // Indices must run 0, 1, 2 and so on without gaps: reading stops at the first index whose
      // __setting_name is missing or empty, and any later entries are ignored.
      while(true)
      {
        string nameKey = PREFIX_CONNECT + "." + i.ToString() + "." + "__setting_name";
        if(!dictionary.ContainsKey(nameKey))
        {
          break;
        }
        if(dictionary[nameKey].Length == 0)
        {
          break;
        }
        ConnectSettingData data = new ConnectSettingData();
        string[] list = ConnectSettingData.GetKeyArray();
        foreach(string key in list)
        {
          string dataKey = PREFIX_CONNECT + "." + i.ToString() + "." + key;
          if(dictionary.ContainsKey(dataKey))
          {
            string val = dictionary[dataKey];
            if(key == "pwd")
            {
              val = encodePassword(val);
            }
            data[key] = val;
          }
          else
          {
            // Fields absent from the file become empty strings, so every key from GetKeyArray is
            // always set.
            data[key] = "";
          }
        }
        this.Add(data);
        ++i;
      }
    }

    public void Save()
    {
      Dictionary<string, string> settings = new Dictionary<string, string>();

      int i = 0;
      foreach(ConnectSettingData data in this)
      {
        // Uid and Pwd are cleared on the stored object itself, not only in the written output.
        if(data.IsUnsaveCert())
        {
          data.Uid = "";
          data.Pwd = "";
        }
        foreach(KeyValuePair<string, string> p in data)
        {
          string Val = p.Value;
          if(p.Key == "pwd")
          {
            Val = encodePassword(Val);
          }
          settings[PREFIX_CONNECT + "." + i.ToString() + "." + p.Key] = Val;
        }
        ++i;
      }
      if(!Directory.Exists(SettingFolder))
      {
        Directory.CreateDirectory(SettingFolder);
      }
      {
        XmlDocument document = _converter.ConvertSettingsToXml(settings, this._settingNode);
        document.Save(_settingPath);
      }
    }

    protected static string encodePassword(string sPass)
    {
      string retStr = "";
      foreach(char target in sPass.ToCharArray())
      {
        char ch = target;
        // Only printable ASCII from '!' to '~' moves: it is shifted 47 places and wrapped within
        // that 94-character range, e.g. 'A' (65) becomes 'p' (112) and 'p' (112+47=159, minus 94)
        // becomes 'A' again; spaces and other characters pass through unchanged.
        if(((ch >= '!') && (ch <= '~') && (ch = (char)((ushort)(ch + '/'))) > '~'))
        {
          ch = (char)((ushort)(ch - '^'));
        }
        retStr = retStr + ch;
      }
      return retStr;
    }

  }
}
