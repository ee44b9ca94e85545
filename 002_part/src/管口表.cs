/*
 * Draws a nozzle list table as a grid of lines and text, and stores the nozzle records that fill
 * it. 管口表 keeps its rows in the list exposed by 管口组. CreateAllfigure lays out a grid whose row
 * height is width/20, writes a title and a two-language header, then draws one row per 管口 entry,
 * using drawline for horizontal rules and drawText for cell text. Each cell value is split on ';'
 * into an upper and a lower line. 管口 holds one record and converts it to and from a '~'-separated
 * string; its position, distance and angle are kept but not drawn here.
 */
using System;
using System.Collections.Generic;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.Constants;
using VectorDraw.Geometry;
using System.Windows.Forms;
using System.Drawing;






namespace 自定义实体
{
    /// <summary>
    /// Table entity drawn in local coordinates, with the top-left corner at the origin and rows
    /// growing downward along negative y.
    /// </summary>
    public class 管口表 : BaseClass
    {
        /// <summary>
        /// Overall table width in drawing units. Every other size scales from it, and the row
        /// height is width/20, which is 9 for the default of 180.
        /// </summary>
        double width = 180;
        /// <summary>
        /// Rows in display order. Entries added through 管口组 appear as rows the next time
        /// CreateAllfigure runs.
        /// </summary>
        private List<管口> guankou = new List<管口>();

        public double 宽
        {
            set { width = value; }
            get { return width; }
        }

        /// <summary>
        /// Rebuilds the whole table from width and guankou. With count rows, the title band spans y
        /// 0 to -ll, the header band spans -ll to -2ll, and row i spans -(i+1)ll to -(i+2)ll, so
        /// the table ends at -ll*(count+2), the same value Height returns. With width 180 and 3
        /// rows, ll is 9 and the table is 45 units tall.
        /// </summary>
        protected override  void CreateAllfigure()
        {
            base.CreateAllfigure();

            // If the layer named by layerText exists, every entity goes on it with ByLayer colour,
            // and lines also get the BYLAYER linetype. Otherwise fixed colours are used: red for
            // the outer frame and the top two rules, yellow for the inner rules and text.
            vdLayer layer = this.Document.Layers.FindName(layerText);




            int i;
            int count = guankou.Count;
            double ll;
            ll = width / 20;
            vdColor LineColor = new vdColor(Color.Red);
            vdColor col = new vdColor(Color.Yellow);
            vdLine line;
            // The left border runs the full table height, including the title band; the right
            // border below it matches.
            line = Common.DrawLine(new gPoint(0, 0), new gPoint(0, -ll * (count + 2)));

            if (layer != null)
            {
                line.Layer = layer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = this.Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line.PenColor = LineColor;
            }
            AddFigure(line);

            line = Common.DrawLine(new gPoint(width, 0), new gPoint(width, -ll * (count + 2)));
            if (layer != null)
            {
                line.Layer = layer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = this.Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line.PenColor = LineColor;
            }
            AddFigure(line);


            // drawline(-2) lies at y 0 (the top edge) and drawline(-1) at -ll (under the title).
            // drawline sets the line yellow, and the settings below replace that on the returned
            // line.
            line = drawline(-2);
            if (layer != null)
            {
                line.Layer = layer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = this.Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line.PenColor = LineColor;
            }

            line = drawline(-1);

            if (layer != null)
            {
                line.Layer = layer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = this.Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line.PenColor = LineColor;
            }

             
           
            // The title sits in the top band at a quarter of the width, with its baseline 3/4 of a
            // row down, and is half a row tall. The 中文 text style is used when the document has
            // one; otherwise Standard is used.
            vdText text = new vdText();
            text.TextString = "管口表         LIST OF NOZZLE";
            text.InsertionPoint = new gPoint(width / 4, -ll * 3 / 4);
            text.Height = ll / 2;


            if (layer != null)
            {
                text.Layer = layer;
                text.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            }
            else
            {
                text.PenColor = col;
            }
            text.Style = this.Document.TextStyles.Standard;
            if (this.Document.TextStyles.FindName("中文") != null)
                text.Style = this.Document.TextStyles.FindName("中文");
            AddFigure(text);


           

            // Column rules start at -ll so they do not cut through the title band. Boundaries at
            // 0.1, 0.2, 0.3, 0.4, 0.5, 0.6 and 0.85 of the width give eight columns; with width
            // 180 they fall at 18, 36, 54, 72, 90, 108 and 153.
            line = Common.DrawLine(new gPoint(width / 2, -ll), new gPoint(width / 2, -ll * (count + 2)));
            if (layer != null)
            {
                line.Layer = layer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = this.Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line.PenColor = col;
            }
            AddFigure(line);




            line = Common.DrawLine(new gPoint(width / 10, -ll), new gPoint(width / 10, -ll * (count + 2)));
            if (layer != null)
            {
                line.Layer = layer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = this.Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line.PenColor = col;
            }
            AddFigure(line);

            line = Common.DrawLine(new gPoint(width * 2 / 10, -ll), new gPoint(width * 2 / 10, -ll * (count + 2)));
            if (layer != null)
            {
                line.Layer = layer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = this.Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line.PenColor = col;
            }
            AddFigure(line);

            line = Common.DrawLine(new gPoint(width * 3 / 10, -ll), new gPoint(width * 3 / 10, -ll * (count + 2)));
            if (layer != null)
            {
                line.Layer = layer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = this.Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line.PenColor = col;
            }
            AddFigure(line);
            line = Common.DrawLine(new gPoint(width * 4 / 10, -ll), new gPoint(width * 4 / 10, -ll * (count + 2)));
            if (layer != null)
            {
                line.Layer = layer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = this.Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line.PenColor = col;
            }
            AddFigure(line);

            line = Common.DrawLine(new gPoint(width * 6 / 10, -ll), new gPoint(width * 6 / 10, -ll * (count + 2)));
            if (layer != null)
            {
                line.Layer = layer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = this.Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line.PenColor = col;
            }
            AddFigure(line);

            line = Common.DrawLine(new gPoint(width * 8.5 / 10, -ll), new gPoint(width * 8.5 / 10, -ll * (count + 2)));
            if (layer != null)
            {
                line.Layer = layer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = this.Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line.PenColor = col;
            }
            AddFigure(line);
            // Rule under the header band, at y -2ll.
            line = drawline(0);
            if (layer != null)
            {
                line.Layer = layer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = this.Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line.PenColor = col;
            }

             

              // Each header label is centred on its column. The x values 1/20, 3/20 … 18.5/20 of
              // the width are the column midpoints; for example, the last column spans 0.85 to
              // 1.0, so its centre is 0.925 = 18.5/20, or 166.5 for width 180.
              drawText(0, width / 20, "符号", "ITEM");
            drawText(0, width * 3 / 20, "公称尺寸", "N. SIZE");
            drawText(0, width * 5 / 20, "公称压力", "PN");
            drawText(0, width * 7 / 20, "连 接 标 准"," CON. STD.");
            drawText(0, width * 9 / 20, "法兰型式", "TYPE");
            drawText(0, width * 11 / 20, "连接面型式", "FACING");
            drawText(0, width * 14.5 / 20, "用途或名称", "SERVICE");
            drawText(0, width * 18.5 / 20, "设备中心线至法兰面","PROJ. FROM   TO F.F.");

            // Rows are numbered from 1. drawline(i) draws the bottom rule of row i, drawText(i,
            // ...) fills the band above that rule, and guankou[i-1] supplies the data.
            for (i = 1; i <= count; i++)
            {
                line = drawline(i);
                if (layer != null)
                {
                    line.Layer = layer;
                    line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    line.LineType = this.Document.LineTypes.FindName("BYLAYER");
                }
                else
                {
                    line.PenColor = col;
                }
                string[] parts;
                管口 gk = guankou[i-1];
                // A value "a;b" puts a on the upper line and b on the lower line of the cell.
                // Without ';', the second part is empty, so drawText positions the single line
                // differently. Any parts after the second are dropped.
                parts = gk.符号.Split(';');
                drawText(i, width / 20,parts.Length>0? parts[0]:"",parts.Length>1? parts[1]:"");

                parts = gk.公称尺寸.Split(';');
                drawText(i, width * 3 / 20, parts.Length > 0 ? parts[0] : "", parts.Length > 1 ? parts[1] : "");
                parts = gk.公称压力.Split(';');
                drawText(i, width * 5 / 20, parts.Length > 0 ? parts[0] : "", parts.Length > 1 ? parts[1] : "");
                parts = gk.连接标准.Split(';');
                drawText(i, width * 7 / 20, parts.Length > 0 ? parts[0] : "", parts.Length > 1 ? parts[1] : "");
                parts = gk.法兰型式.Split(';');
                drawText(i, width * 9 / 20, parts.Length > 0 ? parts[0] : "", parts.Length > 1 ? parts[1] : "");
                parts = gk.连接面型式.Split(';');
                drawText(i, width * 11 / 20, parts.Length > 0 ? parts[0] : "", parts.Length > 1 ? parts[1] : "");
                parts = gk.用途.Split(';');
                drawText(i, width * 14.5 / 20, parts.Length > 0 ? parts[0] : "", parts.Length > 1 ? parts[1] : "");
                parts = gk.中心线.Split(';');
                drawText(i, width * 18.5 / 20, parts.Length > 0 ? parts[0] : "", parts.Length > 1 ? parts[1] : "");
            }






        }
        /// <summary>
        /// Returns the stored list itself, so changes made through it are what the next
        /// CreateAllfigure draws.
        /// </summary>
        public List<管口> 管口组
        {
            get { return guankou; }
        }

        /// <summary>
        /// Writes one cell of row i (0 is the header), centred at x = left. Both texts are
        /// top-justified. When there is a lower line, the upper text hangs from 3/8 of the row at
        /// ll/3 tall and the lower text hangs from 3/4 at ll/5 tall. Without a lower line, the
        /// upper text hangs from the row's midpoint. For width 180 and row 1, the upper text is at
        /// y -21.375 and the lower at -24.75.
        /// </summary>
        private void drawText(double i, double left, string zhongwen, string yingwen)
        {
            vdLayer layer = this.Document.Layers.FindName(layerText);


            double ll;
            ll = width / 20;
            vdColor TextColor = new vdColor(Color.Yellow);

            vdText text;
            text = new vdText();
            text.TextString = zhongwen;
            text.HorJustify = VdConstHorJust.VdTextHorCenter;
            text.VerJustify = VdConstVerJust.VdTextVerTop;
            if (yingwen == "")
            {
                text.InsertionPoint = new gPoint(left, -(ll * (i + 1) + ll / 2));
            }
            else
            {
                text.InsertionPoint = new gPoint(left, -(ll * (i + 1) + ll * 3 / 8));
            }
            text.Height = ll / 3;
            if (layer != null)
            {
                text.Layer = layer;
                text.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            }
            else
            {
                text.PenColor = TextColor;
            }
            text.Style = this.Document.TextStyles.Standard;
            if (this.Document.TextStyles.FindName("中文") != null)
                text.Style = this.Document.TextStyles.FindName("中文");
            
            AddFigure(text);

            if (yingwen != "")
            {
                text = new vdText();
                text.TextString = yingwen;

                text.InsertionPoint = new gPoint(left, -(ll * (i + 1) + ll * 3 / 4));
                text.Height = ll / 5;
                if (layer != null)
                {
                    text.Layer = layer;
                    text.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                }
                else
                {
                    text.PenColor = TextColor;
                }
                text.Style = this.Document.TextStyles.Standard;
                // The lower, second-language line prefers the 字母数字 text style and falls back to
                // Standard.
                if (this.Document.TextStyles.FindName("字母数字") != null)
                    text.Style = this.Document.TextStyles.FindName("字母数字");
              
                text.HorJustify = VdConstHorJust.VdTextHorCenter;
                text.VerJustify = VdConstVerJust.VdTextVerTop;

                AddFigure(text);
            }




        }


        /// <summary>
        /// Draws a full-width horizontal rule at y = -ll*(i+2), so i = -2 is the top edge, 0 is the
        /// bottom of the header, and k is the bottom of data row k. The line is made yellow, added
        /// to the figures, and returned so the caller can restyle it.
        /// </summary>
        vdLine drawline(int i)
        {
            double ll;

            ll = width / 20;
            i += 2;
            vdColor TextColor = new vdColor(Color.Yellow);
            vdLine line;
            line = Common.DrawLine(new gPoint(0, -ll * i), new gPoint(width, -ll * i));
            line.PenColor = TextColor;
            AddFigure(line);
            return line;
        }


        /// <summary>
        /// Total table height, ll*(count+2): the title and header bands plus one band per nozzle,
        /// matching the extent CreateAllfigure draws. Width 180 with no rows gives 18.
        /// </summary>
        public double Height
        {
            get
            {
                double ll;

                ll = width / 20;
              
                return ll * (guankou.Count + 2);
            }
        }




    }

    /// <summary>
    /// One nozzle record. The text fields are shown in the table; 位置, 距离 and 方位角 are only stored
    /// and carried through the string form here.
    /// </summary>
    [Serializable]
    public class 管口
    {
        private double pL;
        private double angle;
        private string fuhao = "";
        private string gongchengchicun = "";
        private string gongchengyali = "";
        private string lianjiebiaozhun = "";
        private string falanxingshi = "";
        private string yongtu = "";
        private string zhongxinxian = "";
        /// <summary>
        /// These defaults apply to new records and also to the string constructor when its input is
        /// too short.
        /// </summary>
        private string lianjiemianxingshi = "全平面";
        private string position = "罐壁";

        public 管口()
        {
        }
        /// <summary>
        /// Parses the form produced by ToString. Input with fewer than 11 '~'-separated fields
        /// leaves every default in place instead of failing. The trailing '~' from ToString yields
        /// a twelfth, empty part, which is ignored. Fields must not contain '~', or later fields
        /// shift. The two numbers go through double.Parse with the current culture, so malformed
        /// text throws FormatException.
        /// </summary>
        public 管口(string content)
        {
            string[] fields = content.Split('~');
            if (fields.Length < 11) return;
            fuhao = fields[0];
            gongchengchicun = fields[1];
            gongchengyali = fields[2];
            lianjiebiaozhun = fields[3];
            falanxingshi = fields[4];
            yongtu = fields[5];
            zhongxinxian = fields[6];
            lianjiemianxingshi = fields[7];
            position = fields[8];
            pL = double.Parse(fields[9]);
            angle = double.Parse(fields[10]);

        }
        /// <summary>
        /// Writes the 11 fields in constructor order, each followed by '~'. Numbers use the current
        /// culture, which matches double.Parse in the constructor under the same culture settings.
        /// </summary>
        public override string ToString()
        {
            string s = "";

            s = s + fuhao + "~";
            s = s + gongchengchicun + "~";
            s = s + gongchengyali + "~";
            s = s + lianjiebiaozhun + "~";
            s = s + falanxingshi + "~";
            s = s + yongtu + "~";
            s = s + zhongxinxian + "~";
            s = s + lianjiemianxingshi + "~";
            s = s + position + "~";
            s = s + pL.ToString() + "~";
            s = s + angle.ToString() + "~";
            return s;

        }

        /// <summary>
        /// Text for the table's first column. As with the other text properties, ';' splits it into
        /// the upper and lower lines of the cell.
        /// </summary>
        public string 符号
        {
            set
            {
                fuhao = value;
            }
            get
            {
                return fuhao;
            }
        }
        public string 公称尺寸
        {
            set
            {
                gongchengchicun = value;
            }
            get
            {
                return gongchengchicun;
            }
        }
        public string 公称压力
        {
            set
            {
                gongchengyali = value;
            }
            get
            {
                return gongchengyali;
            }
        }
        public string 连接标准
        {
            set
            {
                lianjiebiaozhun = value;
            }
            get
            {
                return lianjiebiaozhun;
            }
        }
        public string 法兰型式
        {
            set
            {
                falanxingshi = value;
            }
            get
            {
                return falanxingshi;
            }
        }
        public string 用途
        {
            set
            {
                yongtu = value;
            }
            get
            {
                return yongtu;
            }
        }
        public string 中心线
        {
            set
            {
                zhongxinxian = value;
            }
            get
            {
                return zhongxinxian;
            }
        }
        public string 连接面型式
        {
            set
            {
                lianjiemianxingshi = value;
            }
            get
            {
                return lianjiemianxingshi;
            }
        }
        public string 位置
        {
            set { position = value; }
            get { return position; }
        }
        public double 距离
        {
            set { pL = value; }
            get { return pL; }
        }
        public double 方位角
        {
            set { angle = value; }
            get { return angle; }
        }
    }
}
