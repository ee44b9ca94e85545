/*
 * Logs in to the Vas30 key library from the executable's folder, checks the version, and shows a
 * message box for each failure. Success needs Login to return 0, CheckVer to return 0, and the
 * version type to have moved off -1. Every path after a successful login calls Logout before
 * returning.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace 数据结构
{
    public class Dog2Class
    {
        [DllImport("Vas30.dll")]
        private static extern UInt16 CheckVer(String syspath, ref int verType, String err);
        [DllImport("Vas30.dll")]
        private static extern UInt16 Login(String syspath);
        [DllImport("Vas30.dll")]
        private static extern UInt16 Logout();

        public bool CheckDog()
        {
            String m_sAPPDir;
            int iFgr;
            UInt16 iRet;

            m_sAPPDir = Path.GetDirectoryName(Application.ExecutablePath);
            // A failed login returns without calling Logout.
            if (Login(m_sAPPDir) != 0)
            {
                MessageBox.Show("登陆网络狗错误，程序即将退出！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            // -1 marks "not set", so a type the library never writes is caught below.
            iFgr = -1;
            iRet = CheckVer(m_sAPPDir, ref iFgr, null);
            if (iRet != 0)
            {
                string sKey = "";
                if (iFgr == 0)
                {
                    sKey = "该测试版已到期，";
                }
                // When both conditions hold, this message replaces the expiry one.
                if (iRet == 65537)
                {
                    sKey = "系统已过期，请联系厂商进行升级或续期！";
                }
                MessageBox.Show(sKey, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Logout();
                return false;
            }
            if (iFgr == -1)
            {
                MessageBox.Show("系统版本类型错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Logout();
                return false;
            }
            Logout();
            return true;
        }
    }
}
