/*
 * Declares the native CheckVer in DCS10.DLL with ANSI strings and stdcall, returning a version
 * type and an error string through its ref parameters.
 */
using System.Runtime.InteropServices;

namespace 数据结构
{
    public class ConnRef
    {
        [DllImport("DCS10.DLL", EntryPoint = "CheckVer", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int CheckVer(string syspath, ref int verType, ref string err);
    }
}
