/*
 * Starts the WinForms application with MainForm and lists Oracle net service names.
 * GetOracleTnsList finds ORACLE_HOME under the HOME0 registry key, reads
 * network\ADMIN\tnsnames.ora with # comments stripped, and collects each name that starts a line
 * and is followed by '='. After each name, ParseTnsNameOption moves past the nested (KEY = value)
 * description, so that words inside it are not taken as names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Text.RegularExpressions;

namespace Oratorio
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Advances begin over consecutive "(key =" groups, recursing when one opens straight into
        /// another, and consuming each value and ')'; it stops when the text at begin is not such a
        /// group. Example: on "(A = (B = x)) ", the outer call passes "(A = ", recurses over "(B =
        /// x)", then takes the remaining ") ".
        /// </summary>
        public static void ParseTnsNameOption(string tnsFileText, ref int begin)
        {
            Regex regBegin = new Regex(@"\s*\(\s*[a-zA-Z0-9_]+\s*=\s*",
                RegexOptions.Multiline
            );
            Regex regEnd = new Regex(@"\s*[^\(\)\=]*\s*\)\s*",
                RegexOptions.Multiline
            );

            while(begin < tnsFileText.Length)
            {
                Match m = regBegin.Match(tnsFileText, begin);
                if(m.Success == false)
                {
                    break;
                }
                if(m.Index != begin)
                {
                    break;
                }
                begin = m.Index + m.Length;
                Match mm = regBegin.Match(tnsFileText, begin);
                if(mm.Success == true && mm.Index == begin)
                {
                    ParseTnsNameOption(tnsFileText, ref begin);
                }
                Match mend = regEnd.Match(tnsFileText, begin);
                if(mend.Success == false)
                {
                    break;
                }
                begin = mend.Index + mend.Length;
            }
        }

        public static List<string> GetOracleTnsList()
        {
            List<string> tnsList = new List<string>();
            // Returns null, not an empty list, when the key, ORACLE_HOME, the ADMIN folder or the
            // file is missing; only the HOME0 key is consulted.
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ORACLE\HOME0");
            if(registryKey == null)
            {
                return null;
            }
            string oracleHome = null;
            try
            {
                oracleHome
                    = registryKey.GetValue("ORACLE_HOME") != null
                    ? registryKey.GetValue("ORACLE_HOME").ToString()
                    : null;
                if(oracleHome == null)
                {
                    return null;
                }
            }
            finally
            {
                registryKey.Close();
            }
            string adminDir = Path.Combine(oracleHome, @"network\ADMIN");
            string tnsPath = Path.Combine(adminDir, "tnsnames.ora");
            if(Directory.Exists(adminDir) == false
                || File.Exists(tnsPath) == false)
            {
                return null;
            }
            string tnsFileText = "";
            using StreamReader sr = File.OpenText(tnsPath);
            while(sr.EndOfStream == false)
            {
                string strLine = sr.ReadLine(); 
                // Everything from the first # to the end of the line is dropped, even a # inside a
                // value.
                if(strLine.IndexOf("#") >= 0)
                {
                    strLine = strLine.Substring(0, strLine.IndexOf("#"));
                }
                tnsFileText += strLine + "\r\n";
            }
            Regex regName = new Regex(@"^\s*([a-zA-Z0-9_]+)\s*=\s*",
                RegexOptions.Multiline
            );
            int begin = 0;
            // Names match only at line start (Multiline ^), and each search resumes after the
            // previous entry's description.
            while(begin < tnsFileText.Length)
            {
                Match m = regName.Match(tnsFileText, begin);
                if(m.Success == false)
                {
                    break;
                }
                string adrName = m.Groups[1].Value;
                tnsList.Add(adrName);
                begin = m.Index + m.Length;
                ParseTnsNameOption(tnsFileText, ref begin);
            }
            return tnsList;
        }
        
    }
}
