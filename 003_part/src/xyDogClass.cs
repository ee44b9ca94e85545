/*
 * Wraps calls into xyDog.dll for one product ID, 2 by default. Each call sends the text of a
 * random number times 65536 plus the ID. CheckVaild treats a return equal to the ID as valid and
 * returns "", or else an error message. The other two getters return the string as the native call
 * leaves it. ExitApplication calls ExitApp when the program closes.
 */
using System;
using System.Runtime.InteropServices;
namespace 数据结构
{
    public class xyDogClass
    {
        [DllImport("xyDog.dll")]
        static extern UInt16 ProductVaild(ref String str);//验证加密狗是否有效
        [DllImport("xyDog.dll")]
        static extern UInt16 ProductFunct(ref String Value);//获取加密狗显示功能
        [DllImport("xyDog.dll")]
        static extern UInt16 ProductModule(ref String Value);//获取加密狗识别子模块
        [DllImport("xyDog.dll")]
        static extern void ExitApp();//程序关闭时退出加密狗
        int productID;//产品ID

        public void ExitApplication()
        {
            ExitApp();
        }

        public xyDogClass()
        {
            productID = 2;
        }

        //构造函数
        public xyDogClass(int ProductID)
        {
            productID = ProductID;
        }

        //校验加密狗
        public string CheckVaild()
        {
            Random r = new Random();
            // With a random value of 3 and ID 2, temp is 3 * 65536 + 2 = 196610, so the low 16
            // bits carry the ID.
            int temp = r.Next(65535) * 65536 + productID;
            string temp2 = temp.ToString();
            int Productret = ProductVaild(ref temp2);
            if (Productret == productID)
            {
                return "";
            }
            else
            {
                return "加密狗无效！";
            }
        }

        //获取加密狗显示功能
        public string GetProductFunct()
        {
            Random r = new Random();
            int temp = r.Next(65535) * 65536 + productID;
            string temp2 = temp.ToString();
            // The return code is ignored, and the result is temp2 as the native call rewrote it.
            int Productret = ProductFunct(ref temp2);
            return temp2;
        }

        //获取加密狗识别子模块
        public string GetProductModule()
        {
            Random r = new Random();
            int temp = r.Next(65535) * 65536 + productID;
            string temp2 = temp.ToString();
            // Same as above: the returned string is the native call's rewrite of temp2.
            int Productret = ProductModule(ref temp2);
            return temp2;
        }

    }
}
