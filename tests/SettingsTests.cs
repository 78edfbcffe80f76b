/*
 * Round-trips the connection, login and application settings through files in a fresh settings
 * home or folder, then reads them with new instances so no value comes from memory. The connection
 * store is checked for three behaviours: it encodes passwords, it drops the credentials of
 * settings marked unsaved, and it stops loading at the first unnamed entry. The login settings and
 * the provider-backed Settings are checked for a plain save then load.
 */
using System.IO;
using System.Reflection;
using Oratorio.Properties;
using Xunit;

namespace Oratorio.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Builds one ODBC(General) setting; unsaveCert is "1" for a setting whose user and
        /// password must not be kept in the file, and "0" otherwise.
        /// </summary>
        static ConnectSettingData Setting(string name, string uid, string pwd, string unsaveCert)
        {
            ConnectSettingData data = new ConnectSettingData();
            data.SettingName = name;
            data.SettingMethod = "ODBC(General)";
            data.Uid = uid;
            data.Pwd = pwd;
            data.SettingUnsaveCert = unsaveCert;
            return data;
        }

        [Fact]
        public void ConnectSettingStoreKeepsPasswordEncodedAndDropsUnsavedCertification()
        {
            // Gives the test a fresh settings home, so the store neither reads nor overwrites a
            // file left by another test.
            TestSupport.NewSettingsHome();
            ConnectSettingStore store = new ConnectSettingStore();
            store.Add(Setting("pg", "orauser", "Pass~word!", "0"));
            store.Add(Setting("secret", "someone", "hidden", "1"));
            store.Save();

            string file = File.ReadAllText(store.SettingPath);
            // The raw file must hold neither the password as typed nor the user of the unsaved
            // setting; loading below recovers the password, so it is encoded rather than dropped.
            Assert.DoesNotContain("Pass~word!", file);
            Assert.DoesNotContain("someone", file);

            ConnectSettingStore loaded = new ConnectSettingStore();
            loaded.Load();
            Assert.Equal(2, loaded.Count);
            Assert.Equal("pg", loaded[0].SettingName);
            Assert.Equal("orauser", loaded[0].Uid);
            Assert.Equal("Pass~word!", loaded[0].Pwd);
            Assert.Equal("ODBC(General)", loaded[0].SettingMethod);
            // The unsaved setting survives by name and flag but comes back with an empty user and
            // password.
            Assert.True(loaded[1].IsUnsaveCert());
            Assert.Equal("", loaded[1].Uid);
            Assert.Equal("", loaded[1].Pwd);
        }

        [Fact]
        public void ConnectSettingStoreLoadStopsAtFirstEmptyName()
        {
            TestSupport.NewSettingsHome();
            ConnectSettingStore store = new ConnectSettingStore();
            store.Add(Setting("first", "", "", "0"));
            // This unnamed entry ends loading, so "third" is lost even though it was saved after
            // it.
            store.Add(Setting("", "", "", "0"));
            store.Add(Setting("third", "", "", "0"));
            store.Save();

            ConnectSettingStore loaded = new ConnectSettingStore();
            loaded.Load();
            Assert.Single(loaded);
            Assert.Equal("first", loaded[0].SettingName);
        }

        [Fact]
        public void LoginSettingsSaveThenLoad()
        {
            LoginSettings settings = new LoginSettings();
            // LoginSettings takes an explicit path, so a plain new folder is enough here without a
            // settings home.
            settings.SettingPath = Path.Combine(TestSupport.NewFolder(), "login.config");
            LoginSettingData data = new LoginSettingData();
            data["__name"] = "pg";
            data["uid"] = "orauser";
            data["server"] = "localhost";
            settings.Add(data);
            settings.Save();

            LoginSettings loaded = new LoginSettings();
            loaded.SettingPath = settings.SettingPath;
            loaded.Load();
            Assert.Single(loaded);
            Assert.Equal("pg", loaded[0]["__name"]);
            Assert.Equal("orauser", loaded[0]["uid"]);
            Assert.Equal("localhost", loaded[0]["server"]);
            // A key that was never set reads back as an empty string.
            Assert.Equal("", loaded[0]["pwd"]);
        }

        [Fact]
        public void SettingsAreSavedAndReadBackThroughTheProvider()
        {
            string home = TestSupport.NewSettingsHome();
            Settings settings = new Settings();
            settings.LatestSettingIndex = 3;
            settings.Save();

            // Exactly one user.config anywhere under the home shows that the provider writes a
            // single file there.
            Assert.Single(Directory.GetFiles(home, "user.config", SearchOption.AllDirectories));
            Assert.Equal(3, new Settings().LatestSettingIndex);

            // Saving a second instance that only changed the name must leave the index written
            // earlier intact.
            Settings changed = new Settings();
            changed.LatestSettingName = "pg";
            changed.Save();
            Assert.Equal(3, new Settings().LatestSettingIndex);

            // GetAssemblyAttribute reads attributes other than the title too.
            Assert.Equal("Oratorio", ProgramUtility.GetAssemblyAttribute(typeof(AssemblyProductAttribute)));
        }
    }
}
