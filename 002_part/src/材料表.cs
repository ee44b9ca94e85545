/*
 * Draws a material list as a table of lines and texts, keeping its rows in a list of 材料 records
 * that callers fill through 材料组. Each row holds seven strings. Serialize stores width and one
 * string per row built by 材料.ToString, and DeSerialize rebuilds rows through the string
 * constructor. CreateAllfigure draws a header band 1.5 row heights tall at the bottom and stacks
 * the rows upward above it, one row height each, where the row height is width/25. Height returns
 * that same total, dy·(count + 1.5).
 */
using System;
using System.Collections.Generic;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Geometry;
using VectorDraw.Serialize;

namespace 自定义实体
{
    public class 材料表:BaseClass
    {
        /// <summary>
        /// One table row: seven string fields, empty by default, each drawn exactly as stored.
        /// </summary>
        public class 材料
        {
        	string tuhao = "";
	        string mingcheng = "";
	        string shuliang = "";
	        string cailiao = "";
	        string danzhong = "";
	        string zongzhong = "";
	        string memo = "";

	        public 材料()
	        {
	        }
	        /// <summary>
	        /// Reads the form ToString writes. With fewer than seven comma-separated pieces every
	        /// field stays empty. The trailing comma from ToString adds an empty eighth piece that
	        /// is ignored. %2C and %25 in a piece are read back as a comma and a percent sign.
	        /// </summary>
	        public 材料(string content)
	        {
		        string[] fd = content.Split(',');
		        if ( fd.Length < 7 )
			        return;
		        for (int i = 0; i < fd.Length; i++)
			        fd[i] = fd[i].Replace("%2C", ",").Replace("%25", "%");
		        tuhao = fd[0];
		        mingcheng = fd[1];
		        shuliang = fd[2];
		        cailiao = fd[3];
		        danzhong = fd[4];
		        zongzhong = fd[5];
		        memo = fd[6];
	        }
	        /// <summary>
	        /// Each field ends with a comma, including the last. A percent sign or comma inside a
	        /// field is written as %25 or %2C.
	        /// </summary>
	        public override string ToString()
	        {
	        	string sd="";
		        sd +=( 转义(tuhao)+"," );
		        sd +=( 转义(mingcheng)+"," );
		        sd +=( 转义(shuliang)+"," );
		        sd +=( 转义(cailiao)+"," );
		        sd +=( 转义(danzhong)+"," );
		        sd +=( 转义(zongzhong)+"," );
		        sd +=( 转义(memo)+"," );
		        return sd;
	        }
	        static string 转义(string field)
	        {
		        // A null field is written as empty. Percent signs are escaped first, so a literal
		        // %2C in the text becomes %252C and reads back unchanged.
		        return (field ?? "").Replace("%", "%25").Replace(",", "%2C");
	        }

	        public string 图号
	        {
		        set { tuhao = value; }
		        get { return tuhao; }
	        }
	        public string 名称
	        {
		        set { mingcheng = value; }
		        get { return mingcheng; }
	        }
	        public string 数量
	        {
		        set { shuliang = value; }
		        get { return shuliang; }
	        }
	        public string 所用材料
	        {
		        set { cailiao = value; }
		        get { return cailiao; }
	        }
	        public string 单重
	        {
		        set { danzhong = value; }
		        get { return danzhong; }
	        }
	        public string 总重
	        {
		        set { zongzhong = value; }
		        get { return zongzhong; }
	        }
	        public string 备注
	        {
		        set { memo = value; }
		        get { return memo; }
	        }
        }

	    /// <summary>
	    /// Every column position and the row height width/25 scale with this. 大储罐顶 sets it to 140,
	    /// giving a row height of 5.6.
	    /// </summary>
	    double width = 200.0;
	    /// <summary>
	    /// Rows in display order: entry 0 is row 1, drawn just above the header.
	    /// </summary>
	    List<材料> cailiao = new List<材料>();

        public 材料表()
        {
        }

        public double 宽
        {
            get { return width; }
            set { width = value; }
        }
	    
        public override void Serialize(Serializer serializer)
        {
	        base.Serialize(serializer);
	        serializer.Serialize(width, "width");
	        // Rows are stored as cailiao0, cailiao1 and so on, in list order.
	        for(int i = 0; i < cailiao.Count; i++)
	        {
		        serializer.Serialize(cailiao[i].ToString(), "cailiao" + i.ToString());
	        }
        }

        public override bool DeSerialize(DeSerializer deserializer, string fieldname, object value)
        {
	        if (base.DeSerialize(deserializer, fieldname, value))
		        return true;
            if (fieldname == "width")
                width = (double)value;
            else if (fieldname.StartsWith("cailiao"))
            {
                cailiao.Add(new 材料((string)value));
            }
            else
                return false;
            return true;
	    }
        protected override void CreateAllfigure()
        {
            // If the layer named by layer1 exists, lines go on it with ByLayer color and line
            // type; otherwise they are red.
            vdLayer l = Document.Layers.FindName(layer1);
	        base.CreateAllfigure();
	        int c = cailiao.Count;
	        // Row height: a width of 200 gives 8.
	        double dy = width / 25.0;
	        vdColor red = new vdColor(System.Drawing.Color.Red);

	        // 列分隔符号
	        vdLine line1 = Common.DrawLine(new gPoint( 0, 0  ), new gPoint(0, dy* (c + 1.5)));

            if (l != null)
            {
                line1.Layer = l;
                line1.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line1.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line1.PenColor = red;
	        AddFigure(line1);
	        line1 = Common.DrawLine(new gPoint(width, 0), new gPoint(width, dy * (c + 1.5)));
	        if (l != null)
            {
                line1.Layer = l;
                line1.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line1.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line1.PenColor = red;
	        AddFigure(line1);
	        // drawline adds 1.5 to its index, so -1.5 draws the bottom border at y = 0.
	        line1 = drawline(-1.5);
	        if (l != null)
            {
                line1.Layer = l;
                line1.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line1.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line1.PenColor = red;

            // Inner separators sit at 0.1, 0.3, 0.55, 0.6, 0.75, 0.8 and 0.85 of the width. With
            // the borders this makes eight columns, whose midpoints 0.05, 0.2, 0.425, 0.575,
            // 0.675, 0.775, 0.825 and 0.925 are the text positions used below.
            line1 = Common.DrawLine(new gPoint(width/10, 0), new gPoint(width/10, dy * (c + 1.5)));
    
	        if (l != null)
            {
                line1.Layer = l;
                line1.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line1.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line1.PenColor = red;
	        AddFigure(line1);

	        line1 = Common.DrawLine(new gPoint(width*3.0/10, 0), new gPoint(width*3.0/10, dy * (c + 1.5)));
	        if (l != null)
            {
                line1.Layer = l;
                line1.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line1.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line1.PenColor = red;
	        AddFigure(line1);

	        line1 = Common.DrawLine(new gPoint(width*5.5/10, 0), new gPoint(width*5.5/10, dy * (c + 1.5)));
	        if (l != null)
            {
                line1.Layer = l;
                line1.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line1.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line1.PenColor = red;
	        AddFigure(line1);

	        line1 = Common.DrawLine(new gPoint(width*6/10, 0), new gPoint(width*6/10, dy * (c + 1.5)));
	        if (l != null)
            {
                line1.Layer = l;
                line1.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line1.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line1.PenColor = red;
	        AddFigure(line1);

	        line1 = Common.DrawLine(new gPoint(width * 7.5/ 10, 0), new gPoint(width * 7.5/ 10, dy * ( c + 1.5)));
	        if (l != null)
            {
                line1.Layer = l;
                line1.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line1.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line1.PenColor = red;
	        AddFigure(line1);

	        // This separator starts at 0.75·dy rather than 0, so the 质量 label in the header's
	        // lower half spans both weight columns. 单 and 总 sit above the short line at 0.75·dy
	        // drawn next.
	        line1 = Common.DrawLine(new gPoint(width*8/10, dy*0.75), new gPoint(width*8/10, dy * (c + 1.5)));
	        if (l != null)
            {
                line1.Layer = l;
                line1.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line1.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line1.PenColor = red;
	        AddFigure(line1);

	        line1 = Common.DrawLine(new gPoint(width*8.5/10, 0), new gPoint(width*8.5/10, dy * (c + 1.5)));
	        if (l != null)
            {
                line1.Layer = l;
                line1.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line1.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line1.PenColor = red;
	        AddFigure(line1);
	        line1 = Common.DrawLine(new gPoint(width*7.5/10, dy*0.75), new gPoint(width*8.5/10, dy*0.75));
	        if (l != null)
            {
                line1.Layer = l;
                line1.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line1.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line1.PenColor = red;
	        AddFigure(line1);

	        // drawline(0) is the header's top edge, at y = 1.5·dy.
	        line1 = drawline(0);
	        if (l != null)
            {
                line1.Layer = l;
                line1.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line1.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line1.PenColor = red;
	        // Header text at index -0.75 lands at y = 0.75·dy, the middle of the band. Index
	        // -0.375 puts 单 and 总 at 1.125·dy in its upper half, and -1.125 puts 质量 at 0.375·dy in
	        // its lower half.
	        drawText(-0.75,width/20, "序号");
	        drawText(-0.75,width/5, "图号及标准号");
	        drawText(-0.75,width*4.25/10, "名称及规格");
	        drawText(-0.75,width*5.75/10, "数量");
	        drawText(-0.75,width*6.75/10, "材料");
	        drawText(-0.375,width*7.75/10, "单");
	        drawText(-0.375,width*8.25/10, "总");
	        drawText(-1.125,width*8/10, "质量 (Kg)");
	        drawText(-0.75,width*9.25/10, "备注");
	
	        for (int i = 1; i <= c; i++)
	        {
		        // Row i is bounded above by the line at dy·(i + 1.5), and its text at index i -
		        // 0.5 is centered at dy·(i + 1). For width 200, row 1's text sits at y = 16.
		        line1 = drawline(i);
                if (l != null)
                {
                    line1.Layer = l;
                    line1.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    line1.LineType = Document.LineTypes.FindName("BYLAYER");
                }
                else
                    line1.PenColor = red;
		        drawText(i - 0.5, width / 20, i.ToString());

		        // 显示列的内容
		        材料表.材料 cl=cailiao[i - 1];
		        drawText(i - 0.5,width/5, cl.图号);
		        drawText(i - 0.5, width * 4.25 /10, cl.名称);
		        drawText(i - 0.5,width*5.75/10, cl.数量);
		        drawText(i - 0.5,width*6.75/10, cl.所用材料);
                // 单重 is hidden only when 数量, trimmed, is exactly "1"; other values such as 全部
                // still show it.
                if (cl.数量.Trim() != "1")
                {
                    drawText(i - 0.5,width*7.75/10, cl.单重);
                }
		        drawText(i - 0.5,width*8.25/10, cl.总重);
		        drawText(i - 0.5,width*9.25/10, cl.备注);
	        }

        }
        public List<材料> 材料组
        {
	        get { return cailiao; }
        }
        void drawText(double i,double left,
	        String zhongwen)
        {
	        // If the layer named by layerText exists, text goes on it with ByLayer color;
	        // otherwise it is yellow. The 中文 text style replaces Standard when the document has
	        // one.
	        vdLayer lti = Document.Layers.FindName(layerText);
	        double dy = width / 25.0;
	        vdColor yellow = new vdColor(System.Drawing.Color.Yellow);

	        vdText vdtext = new vdText();
	        vdtext.WidthFactor = 0.8;
	        vdtext.TextString = zhongwen;
	        vdtext.HorJustify = VectorDraw.Professional.Constants.VdConstHorJust.VdTextHorMid;
	        vdtext.VerJustify = VectorDraw.Professional.Constants.VdConstVerJust.VdTextVerCenter;
	        // y = dy·(i + 1.5); with height dy/3 and centered justification, the text stays within
	        // one row.
	        vdtext.InsertionPoint = new gPoint(left, dy * ( i + 1) + dy / 2);
	        vdtext.Height = dy / 3;
            if (lti != null)
            {
                vdtext.Layer = lti;
                vdtext.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            }
            else
                vdtext.PenColor = yellow;
            vdtext.Style = Document.TextStyles.Standard;
            if (Document.TextStyles.FindName("中文") != null)
                vdtext.Style = Document.TextStyles.FindName("中文");
	        AddFigure(vdtext);
        }
        /// <summary>
        /// Adds a yellow horizontal line across the full width at y = dy·(i + 1.5) and returns it,
        /// so the caller can restyle it. Index 0 is the header top and -1.5 is the bottom edge.
        /// </summary>
        vdLine drawline(double i)
        {
	        double dy = width / 25;
            i += 1.5;
	        vdColor yellow = new vdColor(System.Drawing.Color.Yellow);
	        vdLine line2 = Common.DrawLine(new gPoint( 0, dy * (i) ), new gPoint( width , dy * (i) ));
	        line2.PenColor = yellow;
	        AddFigure(line2);
            return line2;
        }

        public double Height
        {
            get
            {
                // Matches the vertical extent CreateAllfigure draws: 3 rows at width 200 give
                // 8·4.5 = 36.
                double dy = width / 25;
                return dy * (cailiao.Count + 1.5);
            }
        }

    }
}
