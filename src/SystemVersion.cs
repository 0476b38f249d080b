/*
 * Builds a one-line description of the machine and signed-in user. OsVersion reads the OS product
 * name from the registry. OfficeVersion probes the install roots of four suite versions.
 * GetUserOsInfo joins both with user details taken from LoginInfo. IsWindowsXP checks the running
 * OS version numbers directly.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Windows.Forms;

namespace bbtPublic
{
    class SystemVersion
    {
        /// <summary>
        /// 获取操作系统
        /// </summary>
        public static string OsVersion
        {
            get
            {
                string key = "Software\\Microsoft\\Windows NT\\CurrentVersion";

                RegistryKey rk = Registry.LocalMachine.OpenSubKey(key);

                // The result is the label plus the product name, e.g. a ProductName of "X" gives
                // "操作系统：X". A missing key or value makes this throw to the caller, since nothing
                // here catches it.
                string strResult = "操作系统：" + rk.GetValue("ProductName").ToString();

                rk.Close();

                return strResult;
            }
        }

        /// <summary>
        /// 判断是否是xp系统
        /// </summary>
        public static bool IsWindowsXP
        {
            get
            {
                // True only for NT-family version 5.1; 5.2 and every later version return false.
                return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor == 1;
            }
        }

        /// <summary>
        /// 获取Office版本号
        /// </summary>
        public static string OfficeVersion()
        {
            //声明注册表
            RegistryKey key = Registry.LocalMachine;

            // The verbatim strings keep the doubled backslashes as written. Checks run newest
            // first (15.0, 14.0, 12.0, 11.0), so the newest wins when several are installed.
            RegistryKey key2013 = key.OpenSubKey(@"SOFTWARE\\Microsoft\\Office\\15.0\\PowerPoint\\InstallRoot\\");

            RegistryKey key2010 = key.OpenSubKey(@"SOFTWARE\\Microsoft\\Office\\14.0\\PowerPoint\\InstallRoot\\");

            RegistryKey key2003 = key.OpenSubKey(@"SOFTWARE\\Microsoft\\Office\\11.0\\PowerPoint\\InstallRoot\\");

            RegistryKey key2007 = key.OpenSubKey(@"SOFTWARE\\Microsoft\\Office\\12.0\\PowerPoint\\InstallRoot\\");

            if (key2013 != null)
            {
                //获取路径
                string path = key2013.GetValue("Path").ToString();
                // Path is joined to the file name with no separator added, so it must end in a
                // backslash for the check to find the executable. A version is reported only when
                // that file exists there, otherwise the next older key is tried.
                if (File.Exists(path + "Excel.exe"))
                {
                    return "Office2013";
                }
            }
            if (key2010 != null)
            {
                //获取路径
                string path = key2010.GetValue("Path").ToString();
                if (File.Exists(path + "Excel.exe"))
                {
                    return "Office2010";
                }
            }
            if (key2007 != null)
            {
                //获取路径
                string path = key2007.GetValue("Path").ToString();
                if (File.Exists(path + "Excel.exe"))
                {
                    return "Office2007";
                }
            }
            if (key2003 != null)
            {
                //获取路径
                string path = key2003.GetValue("Path").ToString();
                if (File.Exists(path + "Excel.exe"))
                {
                    return "Office2003";
                }
            }
            // Reached when no probed key exists or none of their paths holds the executable.
            return "未安装Office";

        }


        //获取计算机当前的用户信息
        public static string GetUserOsInfo()
        {
            StringBuilder sb = new StringBuilder();
            // User details are added only once LoginInfo.UserId is set, and each of them must then
            // exist in userInfo, or ToString throws. The address parts are appended with no
            // separators between them.
            if (LoginInfo.UserId != null)
            {
                sb.Append("用户：" + LoginInfo.userInfo["userName"].ToString());
                sb.Append("地址：" + LoginInfo.userInfo["proviceName"].ToString());
                sb.Append(LoginInfo.userInfo["cityName"].ToString());
                sb.Append(LoginInfo.userInfo["countryName"].ToString());
                sb.Append(LoginInfo.userInfo["custName"].ToString());
            }
            // OS and suite version are always appended, each after a full-width semicolon, even
            // when no user is signed in.
            sb.Append("；" + OsVersion);
            sb.Append("；Office版本:" + OfficeVersion());
            return sb.ToString();
        }

    }
}
