/*
 * Holds one connection setting as string pairs. The default constructor seeds every name in KEYS
 * with an empty string, so the typed properties can read a fresh instance without a missing key.
 * Each property indexes the dictionary directly, so a key removed later makes its getter throw
 * KeyNotFoundException.
 */
using System.Collections.Generic;

namespace Oratorio
{
  /// <summary>
  /// 接続設定 1 件分。"__setting" で始まるキーは画面用の設定、それ以外は ODBC 接続文字列のキーワードです。
  /// </summary>
  public class ConnectSettingData : Dictionary<string, string>
  {
    /// <summary>
    /// Readonly protects only the array reference, not its elements; GetKeyArray therefore hands
    /// out a clone.
    /// </summary>
    protected static readonly string[] KEYS = new string[] {
      "__setting_name", "__setting_method", "__setting_unsave_cert", "__setting_options",
      "uid", "pwd", "driver", "dsn", "server", "port", "database", "dbq" };

    public ConnectSettingData() : base()
    {
      foreach(string key in KEYS)
      {
        this[key] = "";
      }
    }
    /// <summary>
    /// Copies every pair into a new dictionary. String values are immutable, so later edits to
    /// either instance never show in the other.
    /// </summary>
    public ConnectSettingData(ConnectSettingData data) : base(data)
    {
    }

    public static string[] GetKeyArray()
    {
      return (string[])KEYS.Clone();
    }

    public bool IsUnsaveCert()
    {
      // Only the exact string "1" counts; an empty string (the default), "true" or " 1" gives
      // false.
      return SettingUnsaveCert == "1";
    }

    public string SettingName { get { return this["__setting_name"]; } set { this["__setting_name"] = value; } }
    public string SettingMethod { get { return this["__setting_method"]; } set { this["__setting_method"] = value; } }
    public string SettingUnsaveCert { get { return this["__setting_unsave_cert"]; } set { this["__setting_unsave_cert"] = value; } }
    public string SettingOptions { get { return this["__setting_options"]; } set { this["__setting_options"] = value; } }
    public string Uid { get { return this["uid"]; } set { this["uid"] = value; } }
    public string Pwd { get { return this["pwd"]; } set { this["pwd"] = value; } }
    public string Driver { get { return this["driver"]; } set { this["driver"] = value; } }
    public string Dsn { get { return this["dsn"]; } set { this["dsn"] = value; } }
    public string Server { get { return this["server"]; } set { this["server"] = value; } }
    public string Port { get { return this["port"]; } set { this["port"] = value; } }
    public string Database { get { return this["database"]; } set { this["database"] = value; } }
    public string Dbq { get { return this["dbq"]; } set { this["dbq"] = value; } }
  }
}
