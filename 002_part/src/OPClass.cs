/*
 * Holds tank-bottom parameters for the calYT computation and binds them to a VectorDraw document
 * opened from under the application's startup folder. Assigning 窗体 takes the document from the
 * form's first VectorDraw control and reopens any file loaded before. LoadDoc opens the drawing,
 * restyles its layers and text styles from config files, loads a sibling .ytd dataset into calYT
 * and then hands it the document. Update pushes the parameters to calYT as name=value strings and
 * then runs its update.
 */
using System;
using System.IO;
using System.Windows.Forms;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Constants;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using 数据结构;

namespace 数据结构
{
    /// <summary>
    /// The form, document and dataset are not serialized and are null after deserialization;
    /// calYT is made anew. Setting 窗体 reopens the drawing from the kept FileName.
    /// </summary>
    [Serializable]
    public class OPClass
    {
        [NonSerialized]
        protected 扩充哑图 calYT;
        [NonSerialized]
        private Form form;
        [NonSerialized]
        private 数据结构.DBDataDataSet dataDB;
        [NonSerialized]
        protected VectorDraw.Professional.vdObjects.vdDocument document;

        //有限元分析出来的数据（报告格式）
        protected double zongzhongliang = 0; //T

        //计算数据（工程数据）
        protected double D = 14000;//内直径                                   //模型计算参数
        protected double D1 = 8860;//底板外径
        protected double tc = 20;  //底板中幅板厚度，mm
        protected double hc = 20;  //附加中幅板厚度，mm
        protected double th = 8;   //底连接角钢厚度
        protected double SR = 16800;//曲率半径

        /// <summary>
        /// Path from the \Data\ segment on, e.g. \Data\t1.vdml; because it is serialized, it lets a
        /// deserialized object reopen its drawing once 窗体 is set. Empty means nothing has been
        /// loaded.
        /// </summary>
        private string FileName = "";

        public OPClass()
        {
            InitData();
        }
        /// <summary>
        /// Virtual and called from the constructor, so an override runs before the derived
        /// constructor body and can rely only on field initializers.
        /// </summary>
        public virtual void InitData()
        {
            calYT = new 扩充哑图();
        }
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            InitData();
        }

        public Form 窗体
        {
            get { return form; }
            set
            {
                form = value;
                if (form != null)
                {
                    // Only the form's direct child controls are searched and the first VectorDraw
                    // control is used; if there is none, document keeps its previous value.
                    foreach (Control c in form.Controls)
                    {
                        if (c is VectorDrawBaseControl)
                        {
                            (c as VectorDrawBaseControl).EnsureDocument();
                            document = (c as VectorDrawBaseControl).ActiveDocument;
                            // FileName is set only by an earlier LoadDoc, so this reopens that
                            // drawing in the new control's document.
                            if (FileName != "")
                            {
                                LoadDoc(FileName);
                            }
                            break;
                        }
                    }
                }
                else
                {
                    document = null;
                }
            }
        }

        public 数据结构.DBDataDataSet DataDB
        {
            get { return dataDB; }
            set { dataDB = value; }
        }

        public double 罐内直径
        {
            get { return D; }
            set { D = value; }
        }

        public double 罐底外直径
        {
            get { return D1; }
            set { D1 = value; }
        }

        public double TC
        {
            get { return tc; }
            set { tc = value; }
        }

        public double HC
        {
            get { return hc; }
            set { hc = value; }
        }

        public double TH
        {
            get { return th; }
            set { th = value; }
        }

        public double 曲率半径
        {
            get { return SR; }
            set { SR = value; }
        }

        /// <summary>
        /// Hands the current document, or null, to calYT; LoadDoc calls it last, after the .ytd
        /// data is in place.
        /// </summary>
        protected virtual void DocumentChanged()
        {
            if (document != null)
            {
                calYT.Document = document;
            }
            else
            {
                calYT.Document = null;
            }
        }
        /// <summary>
        /// Order matters: a subclass redraws first, then the parameter list is rewritten, and only
        /// then does calYT recompute from it.
        /// </summary>
        public void Update()
        {
            UpdateFigures();
            UpdateHandleData();
            calYT.Update();
        }
        protected virtual void UpdateFigures()
        { }
        /// <summary>
        /// Rebuilds the list from scratch on each call, so no entries carry over; R0 is the radius,
        /// not the diameter, so with D = 14000 the first entry is R0=7000.
        /// </summary>
        protected virtual void UpdateHandleData()
        {
            calYT.参数值.Clear();
            calYT.参数值.Add("R0=" + (D / 2.0).ToString());
            calYT.参数值.Add("D1=" + D1.ToString());
            calYT.参数值.Add("SR=" + SR.ToString());
            calYT.参数值.Add("c=" + tc.ToString());

            calYT.参数值.Add("tc=" + tc.ToString());
            calYT.参数值.Add("hc=" + hc.ToString());
            calYT.参数值.Add("th=" + th.ToString());
        }

        /// <summary>
        /// Looks clName up as a 规格 key, first in 工字钢 and then in 角钢, and returns that row's 截面积. A
        /// result of 0 also means there is no dataset or no match in either table.
        /// </summary>
        protected double 查询材料截面积(string clName)
        {
            if (dataDB != null)
            {
                DBDataDataSet.工字钢Row eRow = dataDB.工字钢.FindBy规格(clName);
                if (eRow != null)
                {
                    return eRow.截面积;
                }
                else
                {
                    DBDataDataSet.角钢Row eRow2 = dataDB.角钢.FindBy规格(clName);
                    if (eRow2 != null)
                    {
                        return eRow2.截面积;
                    }
                    return 0;
                }
            }
            return 0;
        }
        public double 获取总重
        {
            get
            {
                return zongzhongliang;
            }
        }
        /// <summary>
        /// FileName is recorded before the document check, so a call with no document still
        /// remembers the file for when 窗体 is set. fName must contain \Data\: for C:\x\Data\t1.vdml
        /// the kept part is \Data\t1.vdml, and the drawing opens from the startup folder plus that
        /// part.
        /// </summary>
        public virtual void LoadDoc(string fName)
        {
            int n = fName.LastIndexOf(@"\Data\");
            FileName = fName.Substring(n);
            string pth = Application.StartupPath + FileName;

            if (document != null)
            {
                // The support path is set to the startup folder, ';'-terminated, before Open.
                document.SupportPath = Application.StartupPath + ";";
                document.Open(pth);
                // The config files are applied after Open, so their settings replace those stored
                // in the drawing. Each line is parsed by CustomLayers; only layers that already
                // exist in the drawing change, and lines naming other layers are skipped.
                if (File.Exists(Application.StartupPath + "\\layers.cfg"))
                {
                    using (StreamReader sr = new StreamReader(Application.StartupPath + "\\layers.cfg"))
                    {
                        String line = sr.ReadLine();
                        while (line != null)
                        {
                            CustomLayers clayer = new CustomLayers(line, 0);
                            vdLayer v = document.Layers.FindName(clayer.Name);
                            if (v != null)
                            {
                                v.PenColor.FromInt32(clayer.Color);
                                v.LineType = document.LineTypes.FindName(clayer.LineType);
                                v.LineWeight = (VdConstLineWeight)clayer.LineWeight;
                            }
                            line = sr.ReadLine();
                        }
                    }
                }

                // Same pattern for text styles: a style that is missing from the drawing is
                // ignored.
                if (File.Exists(Application.StartupPath + "\\fontstyles.cfg"))
                {
                    using (StreamReader sr = new StreamReader(Application.StartupPath + "\\fontstyles.cfg"))
                    {
                        String line = sr.ReadLine();
                        while (line != null)
                        {
                            CustomFontStyle cstyle = new CustomFontStyle(line);
                            vdTextstyle v = document.TextStyles.FindName(cstyle.Name);
                            if (v != null)
                            {
                                v.FontFile = cstyle.TTFFont;
                                v.BigFontFile = cstyle.BigFont;
                                v.Height = cstyle.Height;
                                v.WidthFactor = cstyle.WidthFactor;
                            }
                            line = sr.ReadLine();
                        }
                    }
                }

                // The dataset sits beside the drawing with the same base name, e.g. \Data\t1.vdml
                // pairs with \Data\t1.ytd. It is optional; without it, HDataSet keeps whatever it
                // held before.
                string fFile = Path.GetDirectoryName(pth) + @"\" + Path.GetFileNameWithoutExtension(pth) + ".ytd";
                if (File.Exists(fFile))
                {
                    // Cleared first so that rows from a previous drawing are not merged with the
                    // new ones; AddJieMianji then gets dataDB, which stays null until DataDB is
                    // assigned.
                    calYT.HDataSet.Clear();
                    calYT.HDataSet.ReadXml(fFile);
                    calYT.AddJieMianji(dataDB);
                }
                DocumentChanged();
            }
        }

        /// <summary>
        /// Reloads the remembered drawing. FileName already starts with \Data\, so LastIndexOf
        /// finds it at 0 and the path is kept whole. Does nothing if no file was loaded.
        /// </summary>
        public void LoadDoc()
        {
            if (FileName != "")
            {
                LoadDoc(FileName);
            }
        }
    }
}
