/*
 * Draws the unrolled wall of a large storage tank, one rectangle per band, with a numbered top
 * ring above them. CreateAllfigure drives everything. It sums the raw band heights and scales them
 * so they fill AllHeight. It then calls CreateFDFigure for each band, passing the running bottom
 * height and a 1-based index, and finishes with CreateJG for the top strip and a right-hand
 * vertical line. Each figure is placed on a named layer with ByLayer colour when that layer
 * exists, and gets a fixed colour otherwise. FDInfo parses and rebuilds each band's
 * semicolon-separated text.
 */
using System;
using System.Collections.Generic;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;

namespace 自定义实体
{
    /// <summary>
    /// 大储罐壁展开并编号
    /// </summary>
    public class 大储罐壁展开:BaseClass
    {
        /// <summary>
        /// Returns the same list instance that is drawn, so entries added or removed by callers are
        /// used by the next CreateAllfigure.
        /// </summary>
        public List<string> 分带
        {
            get { return fendai; }
        }

        public double 内直径
        {
            get { return D; }
            // D is stored before Update runs, so Update already sees the new diameter; D feeds
            // only the circumference label in CreateFDFigure.
            set
            {
                D = value;
                Update();
            }
        }

        /// <summary>
        /// Drawing extents: the layout runs from x = -AllWidth to x = 0, and the bands are scaled
        /// to fill y = 0 to AllHeight.
        /// </summary>
        double AllWidth = 200;
        double AllHeight = 94;
        /// <summary>
        /// Each band is split by two vertical joints spaced L apart, and the split point shifts by
        /// L/3 from band to band.
        /// </summary>
        double L = 60;//各分带展开矩形宽度
        double D = 14000;//各分带内直径
        /// <summary>
        /// Each entry is "height;thickness;material" with an optional ";spec", as parsed by
        /// FDInfo.Content.
        /// </summary>
        List<string> fendai = new List<string>();//各分带信息
        /// <summary>
        /// 生成 实体 所有分带展开图 
        /// </summary>
        protected override void CreateAllfigure()
        {
            base.CreateAllfigure();
            // fdinfo is a struct that is reused; each Content assignment re-reads height and
            // thickness from the string, so raw heights are summed here before any scaling.
            FDInfo fdinfo = new FDInfo();
            double h = 0;
            foreach (string s in fendai)
            {
                fdinfo.Content = s;
                h += fdinfo.Height;
            }
            // Example: raw heights 2000, 2000 and 1900 sum to 5900, so bili = 94/5900 and the
            // first band is drawn about 31.86 high; the scaled heights add up to AllHeight, so the
            // top strip sits exactly on the last band.
            double bili = AllHeight / h;
            double height = 0;
            // The index is 1-based because it is both the band number in the "2-i" label and the
            // key for the stagger and dimension choices in CreateFDFigure.
            for (int i = 1; i <= fendai.Count; i++)
            {
                // Reassigning Content resets Height to the raw value, so the scale is applied
                // exactly once per band.
                fdinfo.Content = fendai[i - 1];
                fdinfo.Height *= bili;
                AddFigures(CreateFDFigure(fdinfo, height, i));
                // The running height moves up by the scaled height, so each band starts on the top
                // of the previous one.
                height += fdinfo.Height;
            }
            AddFigures(CreateJG());
            // The right edge is one shared line from just below the bands to above the top strip;
            // it also closes the right side of CreateJG's strip.
            vdLine line1 = Common.DrawLine(new gPoint(0, -5), new gPoint(0, AllHeight + 10));
            vdLayer l1 = Document.Layers.FindName(layer2);
            if (l1 != null)
            {
                line1.Layer = l1;
                line1.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line1.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line1.PenColor = new vdColor(System.Drawing.Color.White);
            }
            AddFigure(line1);
        }

        /// <summary>
        /// 绘制 分带展开 矩形 长宽，绘制 板厚 周长 标注，圈梁板长标注
        /// </summary>
        /// <param name="fd">分带的板厚 板高 </param>
        /// <param name="startHeight"> </param>
        /// <param name="idx"></param>
        /// <returns></returns>
        private List<vdFigure> CreateFDFigure(FDInfo fd, double startHeight, int idx)
        {
            // Red is used for outlines and lime for dimensions, but only when the matching layer
            // is missing.
            vdColor DC = new vdColor(System.Drawing.Color.Red);
            vdColor TC = new vdColor(System.Drawing.Color.Lime);
            List<vdFigure> list = new List<vdFigure>();
            
            gPoint TopPoint, start, top1, bottom1, top2, bottom2;
            // Every band ends at x = 0, so only its left start point is staggered.
            gPoint TopEnd = new gPoint(0, startHeight + fd.Height);
            gPoint end = new gPoint(0, startHeight);
            //设置 起始点 当每三个矩形时重复 
            switch (idx % 3)
            {
                // Example with AllWidth 200 and L 60: idx 1 starts at -200 with joints at -140 and
                // -80; idx 2 starts at -180 with joints at -120 and -60; idx 3 starts at -160 with
                // joints at -100 and -40; idx 4 repeats idx 1.
                case 0:
                    TopPoint = new gPoint(-AllWidth + L * 2 / 3, startHeight + fd.Height);
                    start = new gPoint(-AllWidth + L * 2 / 3, startHeight);
                    break;
                case 1:
                    TopPoint = new gPoint(-AllWidth, startHeight + fd.Height);
                    start = new gPoint(-AllWidth, startHeight);
                    break;
                default:
                    TopPoint = new gPoint(-AllWidth + L / 3, startHeight + fd.Height);
                    start = new gPoint(-AllWidth + L / 3, startHeight);
                    break;
            }
            // The two joint lines sit at L and 2L to the right of the band's start point.
            top1 = new gPoint(TopPoint.x + L, TopPoint.y);
            bottom1 = new gPoint(start.x + L, start.y);
            top2 = new gPoint(top1.x + L, top1.y);
            bottom2 = new gPoint(bottom1.x + L, bottom1.y);
            vdLayer l1 = Document.Layers.FindName(layer1);
            // Five lines are drawn in order: top edge, bottom edge, left edge, then the two
            // joints.
            vdLine line = Common.DrawLine(TopPoint, TopEnd);
            if (l1 != null)
            {
                line.Layer = l1;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line.PenColor = DC;
            list.Add(line);

            line = Common.DrawLine(start, end);
            if (l1 != null)
            {
                line.Layer = l1;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line.PenColor = DC;
            list.Add(line);

            line = Common.DrawLine(TopPoint, start);
            if (l1 != null)
            {
                line.Layer = l1;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line.PenColor = DC;
            list.Add(line);


            line = Common.DrawLine(top1, bottom1);
            if (l1 != null)
            {
                line.Layer = l1;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line.PenColor = DC;
            list.Add(line);
            line = Common.DrawLine(top2, bottom2);
            if (l1 != null)
            {
                line.Layer = l1;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line.PenColor = DC;
            list.Add(line);
            //绘制对应的 圈梁或板 标注
            vdLayer l2 = Document.Layers.FindName(layer2);
            // Dimensions are measured from the bottom-left corner of the layout.
            gPoint baseP = new gPoint(-AllWidth, 0);
            // Only bands 1 and 2 get dimensions: band 1 shows the full joint spacing "L", and band
            // 2 shows its L/3 offset twice as "1/3L". Other bands get none.
            switch (idx)
            {
                case 1:
                    {
                        vdDimension vd = Common.AddHDimension(baseP, bottom1, new gPoint(-AllWidth + L / 2, -20), "L", Document);
                        vd.PenColor = TC;
                        if (l2 != null)
                        {
                            vd.Layer = l2;
                            vd.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                        }
                        list.Add(vd);
                    }
                    break;
                case 2:
                    {
                        vdDimension vd = Common.AddHDimension(baseP, start, new gPoint(-AllWidth + L / 6, -10), "1/3L", Document);
                        if (l2 != null)
                        {
                            vd.Layer = l2;
                            vd.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                        }
                        list.Add(vd);
                        // Measures from band 2's start to a point L/3 further right; it is placed
                        // at the same offset line y = -10 as the first dimension.
                        vd = Common.AddHDimension(start, new gPoint(TopPoint.x + L / 3, TopPoint.y), new gPoint(-AllWidth + L / 2, -10), "1/3L", Document);
                        vd.PenColor = TC;
                        if (l2 != null)
                        {
                            vd.Layer = l2;
                            vd.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                        }
                        list.Add(vd);
                    }
                    break;
                default:
                    break;
            }
            //绘制 板厚 周长 标注
            double f = 1;
            // Falls back to a text height of 1 when there is no document or the standard style
            // height is 0.
            if (Document != null && Document.TextStyles.Standard.Height != 0)
            {
                f = Document.TextStyles.Standard.Height;
            }
            // π times the inner diameter plus the thickness. Example: D 14000 and thickness 12
            // give π·14012 ≈ 44020.4, and the "#0" format rounds it to "44020", producing the
            // label "2-1  S=12  周长=44020".
            double zhouchang = Math.PI * (D + fd.Thickness);
            String s = "2-" + idx.ToString() + "  S=" + fd.Thickness.ToString() + "  周长=" + zhouchang.ToString("#0");
            // The description leader starts at the midpoint of the band's right edge.
            List<vdFigure> descs = Common.DrawDesc(gPoint.MidPoint(TopEnd, end), 43, s,4, f, Document);
            // Leader lines and polylines go to layer2, while text goes to layerText; each part
            // keeps its default styling if its layer is missing.
            if (l2 != null)
            {
                foreach (vdFigure fig in descs)
                {
                    if (fig is vdLine || fig is vdPolyline)
                    {
                        fig.Layer = l2;
                        fig.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                        fig.LineType = Document.LineTypes.FindName("BYLAYER");
                    }
                }
            }
            vdLayer l3 = Document.Layers.FindName(layerText);
            if (l3 != null)
            {
                foreach (vdFigure fig in descs)
                {
                    if (fig is vdText)
                    {
                        fig.Layer = l3;
                        fig.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    }
                }
            }
            list.AddRange(descs);

            return list;
        }

        /// <summary>
        /// 绘制顶部 并编号
        /// </summary>
        /// <returns></returns>
        private List<vdFigure> CreateJG()
        {
            // The top strip is 4 units tall above AllHeight. Its left, bottom and top edges are
            // drawn here, and the right side comes from the vertical line in CreateAllfigure.
            vdLayer l1 = Document.Layers.FindName(layer1);
            List<vdFigure> list = new List<vdFigure>();
            gPoint start = new gPoint(-AllWidth, AllHeight);
            gPoint start1 = new gPoint(-AllWidth, AllHeight + 4);
            gPoint end = new gPoint(0, AllHeight);
            gPoint end1 = new gPoint(0, AllHeight + 4);

            vdLine line = Common.DrawLine(start, start1);
            if (l1 != null)
            {
                line.Layer = l1;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line.PenColor = new vdColor(System.Drawing.Color.White);
            list.Add(line);

            line = Common.DrawLine(start, end);
            if (l1 != null)
            {
                line.Layer = l1;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line.PenColor = new vdColor(System.Drawing.Color.White);
            list.Add(line);
            line = Common.DrawLine(end1, start1);
            if (l1 != null)
            {
                line.Layer = l1;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
                line.PenColor = new vdColor(System.Drawing.Color.White);
            list.Add(line);
            //绘制标注
            double hh = 4;
            if (Document != null && Document.TextStyles.Standard.Height != 0)
            {
                hh = Document.TextStyles.Standard.Height * 4;
            }
            // The ring is numbered one past the last band: with 5 bands it is labelled "2-6".
            String s = "2-" + (fendai.Count + 1).ToString();
            list.AddRange(Common.DrawDesc(gPoint.MidPoint(end, end1), 10, s, 4, hh, Document));

            return list;
        }
    }

    /// <summary>
    /// 分带信息：板高，板厚，材质
    /// </summary>
    [Serializable()]
    public struct FDInfo
    {
        private double height;
        private double thickness;
        private string cailiao;
        private string guige;
        /// <summary>
        /// double.Parse uses the current culture and throws on text that is not a number.
        /// </summary>
        public FDInfo(string h, string t)
        {
            height = double.Parse(h);
            thickness = double.Parse(t);
            cailiao = "";
            guige = "";
        }
        public double Height
        {
            get { return height; }
            set { height = value; }
        }
        public double Thickness
        {
            get { return thickness; }
            set { thickness = value; }
        }
        public String CaiLiao
        {
            get { return cailiao; }
            set { cailiao = value; }
        }
        public String Guige
        {
            get { return guige; }
            set { guige = value; }
        }
        public String Content
        {
            // Produces the same "height;thickness;material;spec" form that the setter reads.
            get { return height.ToString() + ";" + thickness + ";" + cailiao + ";" + guige; }
            set
            {
                // At least three fields are required, otherwise indexing s[2] throws. Guige is
                // replaced only when a fourth field exists; otherwise the struct keeps its
                // previous value.
                String[] s = value.Split(';');
                height = double.Parse(s[0]);
                thickness = double.Parse(s[1]);
                cailiao = s[2];
                if (s.Length >= 4)
                    guige = s[3];
            }
        }
    }
}
