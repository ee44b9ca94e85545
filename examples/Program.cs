/*
 * Starts the example. The dongle check runs before any window, and the form opens only if it
 * passes. The form docks the drawing control and the 接管设置 panel. Its Load handler reads the steel
 * tables, builds a 大储罐顶 from them and the template, and puts the total weight in the title.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Professional.Control;
using 数据结构;
using 自定义实体;

namespace 大储出图
{
    /// <summary>
    /// Example caller of the library: the dongle check first, then a form with the drawing
    /// control, the nozzle list and a dome roof loaded from its template.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            string error = "";
            if (!CommonOperation.CheckDog(ref error))
            {
                MessageBox.Show(error, "提示", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            Application.Run(new 示例窗体());
        }
    }

    public class 示例窗体 : Form
    {
        VectorDrawBaseControl vdControl = new VectorDrawBaseControl();
        接管设置 jieguan = new 接管设置();

        public 示例窗体()
        {
            vdControl.Dock = DockStyle.Fill;
            jieguan.Dock = DockStyle.Right;
            // The fill control is added first, so it is laid out last and takes only the space the
            // right-docked panel leaves.
            Controls.Add(vdControl);
            Controls.Add(jieguan);
            ClientSize = new Size(1000, 600);
            Load += new EventHandler(示例窗体_Load);
        }

        public 大储罐顶 罐顶 { get; private set; }

        void 示例窗体_Load(object sender, EventArgs e)
        {
            DBDataDataSet db = new DBDataDataSet();
            db.ReadXml(Application.StartupPath + @"\DBData.xml");
            罐顶 = new 大储罐顶();
            罐顶.DataDB = db;
            罐顶.窗体 = this;
            罐顶.LoadDoc(Application.StartupPath + @"\Data\大储罐顶.vdml");
            罐顶.Update();
            // The "#0" format rounds to whole kilograms, so 1234.6 shows as 1235.
            Text = "大储罐顶  总重 " + 罐顶.获取总重.ToString("#0") + " kg";
        }
    }
}
