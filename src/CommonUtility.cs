/*
 * Opens the Windows ODBC data source administrator from the system folder, or shows an error
 * through ProgramUtility and returns when that program is absent.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace Oratorio
{
    public static class CommonUtility
    {
        public static void OpenOdbcAdmin()
        {
            string systemDir = Environment.GetFolderPath(Environment.SpecialFolder.System);
            string odbcAdminPath = Path.Combine(systemDir, "odbcad32.exe");
            if(File.Exists(odbcAdminPath) == false)
            {
                ProgramUtility.ShowError("ODBCデータソース管理が見つかりません。");
                return;
            }
            Process.Start(odbcAdminPath);
        }
    }
}
