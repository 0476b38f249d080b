/*
 * Fakes an Office 2013 install for SystemVersion: an empty Excel.exe in a temp folder, a
 * PowerPoint InstallRoot path under the Office 15.0 key, and a Windows product name. The test
 * checks that no Office is reported before the key exists, then checks the combined user, OS and
 * Office line afterwards. The finally block removes the value, the key tree and the folder so that
 * later runs start from the same state.
 */
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace bbtPublic.Tests
{
    /// <summary>
    /// SystemVersion against the registry, which Mono keeps in files.
    /// </summary>
    public class SystemVersionTests
    {
        private const string Office = @"SOFTWARE\Microsoft\Office\15.0";

        [Fact]
        public void GetUserOsInfo_names_the_user_the_os_and_office()
        {
            Common.SignIn();
            string folder = Path.Combine(Path.GetTempPath(), "office15") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            File.WriteAllText(folder + "Excel.exe", "");
            RegistryKey os = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows NT\CurrentVersion");
            os.SetValue("ProductName", "Windows 10 Pro");
            try
            {
                // Excel.exe already exists here, yet no Office is reported until InstallRoot
                // points at its folder.
                Assert.Equal("未安装Office", SystemVersion.OfficeVersion());

                using (RegistryKey root = Registry.LocalMachine.CreateSubKey(Office + @"\PowerPoint\InstallRoot"))
                {
                    root.SetValue("Path", folder);
                }
                LoginInfo.UserId = "u1";

                Assert.Equal("用户：张老师地址：广东省广州市天河区实验小学；操作系统：Windows 10 Pro；Office版本:Office2013", SystemVersion.GetUserOsInfo());
            }
            finally
            {
                // UserId is static, so it is cleared to keep it out of other tests.
                LoginInfo.UserId = null;
                os.DeleteValue("ProductName");
                Registry.LocalMachine.DeleteSubKeyTree(Office, false);
                Directory.Delete(folder, true);
            }
        }
    }
}
