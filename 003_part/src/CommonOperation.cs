/*
 * Checks a hardware key through ConnRef.CheckVer in the startup folder, and returns true only when
 * the call returns 1 and the version type exceeds 6.
 */
using System.Windows.Forms;
namespace 数据结构
{
    public class CommonOperation
    {
        public static bool CheckDog(ref string error)
        {
            int ver = -1;
            int ret = ConnRef.CheckVer(Application.StartupPath, ref ver, ref error);
            if (ret == 1 && ver > 6)
            {
                return true;
            }
            else if (ret == 0)
            {
                // Only a return of 0 with type 7 replaces the error text; other failures keep
                // whatever the native call wrote.
                if (ver == 7)
                {
                    error = "该测试版已到期";
                }
                return false;
            }
            return false;
        }
    }
}
