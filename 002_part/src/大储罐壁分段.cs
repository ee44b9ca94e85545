/*
 * Draws a scaled side elevation of a wall made of stacked sections, each described by a string in
 * the 分带 list. CreateAllfigure fits every section into a fixed drawing height and a fixed
 * reference thickness, then calls CreateFDFigure once per section, bottom to top. CreateFDFigure
 * draws each section as two hatched strips around a short gap, with weld leaders, thickness and
 * height dimensions and a label. AddHanFeng adds a weld-width mark at each joint between sections.
 * Each figure goes on a named document layer when that layer exists; otherwise it keeps a fixed
 * red or lime pen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Serialize;

namespace 自定义实体
{
    public class 大储罐壁分段 : BaseClass
    {
        /// <summary>
        /// Drawing height all courses are scaled to fit.
        /// </summary>
        double AllHeight = 256;//纵座标尺寸
        /// <summary>
        /// Section strings in order. Entry 0 only sets the thickness scale, entries 1 to Count-2
        /// are drawn, and the last entry is never read.
        /// </summary>
        List<string> fendai = new List<string>();
        /// <summary>
        /// Returns the live list, so callers fill it directly before the figure is rebuilt.
        /// </summary>
        public List<string> 分带
        {
            get { return fendai; }
        }
        /// <summary>
        /// Weld width. It is only printed as dimension text and does not change any geometry.
        /// </summary>
        double hfw = 3;
        public double 焊缝宽度
        {
            get { return hfw; }
            set { hfw = value; }
        }
        /// <summary>
        /// Distance left of the wall's inner face (x = 0) where height dimensions and weld marks
        /// sit.
        /// </summary>
        double pleft = 88;//水平座标尺寸
        protected override void CreateAllfigure()
        {
            base.CreateAllfigure();
            // Entry 0 and the last entry are skipped, so at least three entries are needed before
            // any section can be drawn.
            if (fendai.Count < 3) return;
            double sumHeight = 0;
            // One FDInfo is reused: setting Content loads a string, and Height and Thickness are
            // then read from it.
            FDInfo fdinfo = new FDInfo();
            for (int i = 1; i < fendai.Count - 1; i++)
            {
                fdinfo.Content = fendai[i];
                sumHeight += fdinfo.Height;
            }
            // Vertical scale. For example, middle heights 2000, 1800 and 1600 sum to 5400, so hxs
            // = 256 / 5400 ≈ 0.047 and the stack is drawn 256 units tall.
            double hxs = AllHeight / sumHeight;
            double startHeight = 0;
            fdinfo.Content = fendai[0];
            // Horizontal scale. The thickness in entry 0 is drawn 8 units wide, so if it is 16,
            // txs = 0.5 and a 12 thick section is drawn 6 wide.
            double txs = 8 / fdinfo.Thickness;
            for (int i = 1; i < fendai.Count - 1; i++)
            {
                fdinfo.Content = fendai[i];
                List<vdFigure> flist = CreateFDFigure(startHeight, fdinfo, hxs, txs, i);
                AddFigures(flist);
                // startHeight stays in real units; CreateFDFigure multiplies it by hxs itself.
                startHeight += fdinfo.Height;
            }
        }
        /// <summary>
        /// 创建分带图例
        /// </summary>
        /// <param name="startHeight">起始高度</param>
        /// <param name="fd">分带数据</param>
        /// <param name="hxs">高度系数</param>
        /// <param name="txs">厚度系数</param>
        /// <returns></returns>
        List<vdFigure> CreateFDFigure(double startHeight, FDInfo fd, double hxs, double txs, int idx)
        {
            // Alternates 0 and 1 from one section to the next, so Common.FillLine can vary the
            // hatch between neighbours.
            int phase = (idx - 1) % 2;
            vdColor red = new vdColor(System.Drawing.Color.Red);
            vdColor lime = new vdColor(System.Drawing.Color.Lime);
            double height = fd.Height;
            // Scaled width. The wall runs from x = -thickeness to x = 0.
            double thickeness = fd.Thickness * txs;
            List<vdFigure> figures = new List<vdFigure>();
            gPoints pts = new gPoints();
            double height2 = height * hxs;
            // Lower strip from the section's bottom up to 6/13 of its scaled height. The upper
            // strip starts at 7/13, leaving a 1/13 gap.
            pts.Add(new gPoint(-thickeness, startHeight * hxs + height2 * 6 / 13));
            pts.Add(new gPoint(-thickeness, startHeight * hxs));
            pts.Add(new gPoint(0, startHeight * hxs));
            pts.Add(new gPoint(0, startHeight * hxs + height2 * 6 / 13));
            vdPolyline pline = new vdPolyline();
            pline.VertexList.AddRange(pts);
            vdLayer layer = this.Document.Layers.FindName(layer1);
            if (layer != null)
            {
                pline.Layer = layer;
                pline.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                pline.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                pline.PenColor = red;
            }
            figures.Add(pline);
            // A second polyline built from the same four points carries the hatch fill, drawn on
            // top of the outline.
            pline = Common.FillLine(pts, phase, Document);
            vdLayer hpLayer = this.Document.Layers.FindName(layer0);
            if (hpLayer != null)
            {
                pline.Layer = hpLayer;
                pline.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                pline.HatchProperties.FillColor = pline.PenColor;
            }
            figures.Add(pline);

            // The point list is reused, so it is cleared before the next shape.
            pts.RemoveAll();

            pts.Add(new gPoint(0, startHeight * hxs + height2 * 7 / 13));
            pts.Add(new gPoint(0, startHeight * hxs + height2));
            pts.Add(new gPoint(-thickeness, startHeight * hxs + height2));
            pts.Add(new gPoint(-thickeness, startHeight * hxs + height2 * 7 / 13));
            pline = new vdPolyline();
            pline.VertexList.AddRange(pts);
            if (layer != null)
            {
                pline.Layer = layer;
                pline.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                pline.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                pline.PenColor = red;
            }
            figures.Add(pline);
            pline = Common.FillLine(pts, phase, Document);
            if (hpLayer != null)
            {
                pline.Layer = hpLayer;
                pline.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                pline.HatchProperties.FillColor = pline.PenColor;
            }
            figures.Add(pline);

            vdLayer hfLayer = this.Document.Layers.FindName(layer5);
            // Leader for the lower edge of the gap. It starts at the wall's centre line and runs
            // to x = 4 on the inner side.
            gPoint p1 = new gPoint(-thickeness / 2, startHeight * hxs + height2 * 6 / 13);            
            vdLine line = Common.DrawLine(p1, new gPoint(4, p1.y));
            if (hfLayer != null)
            {
                line.Layer = hfLayer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            figures.Add(line);
            pts.RemoveAll();
            pts.Add(p1);
            // Arrowhead points lie 3.1623 from p1 at 0.7 and 0.3 of a full turn. The polyline then
            // returns to 2 left of p1 and runs out to 4 past the outer face.
            pts.Add(p1.Polar(0.7 * Math.PI * 2, 3.1623));
            pts.Add(p1.Polar(0.3 * Math.PI * 2, 3.1623));
            pts.Add(new gPoint(p1.x - 2, p1.y));
            pts.Add(new gPoint(-thickeness - 4, p1.y));
            pline = new vdPolyline();
            pline.VertexList.AddRange(pts);
            if (hfLayer != null)
            {
                pline.Layer = hfLayer;
                pline.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                pline.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            figures.Add(pline);


            // Mirror of the lower leader at the gap's upper edge: the plain line goes outward, and
            // the arrow polyline points the other way to x = 4.
            p1 = new gPoint(-thickeness / 2, startHeight * hxs + height2 * 7 / 13);
            line = Common.DrawLine(p1, new gPoint(-thickeness-4, p1.y));
            if (hfLayer != null)
            {
                line.Layer = hfLayer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            figures.Add(line);
            pts.RemoveAll();
            pts.Add(p1);
            pts.Add(p1.Polar(0.2 * Math.PI * 2, 3.1623));
            pts.Add(p1.Polar(0.8 * Math.PI * 2, 3.1623));
            pts.Add(new gPoint(p1.x + 2, p1.y));
            pts.Add(new gPoint(4, p1.y));
            pline = new vdPolyline();
            pline.VertexList.AddRange(pts);
            if (hfLayer != null)
            {
                pline.Layer = hfLayer;
                pline.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                pline.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            figures.Add(pline);

            p1 = new gPoint(0, startHeight * hxs + height2 * 10 / 13);            
            gPoint p2 = new gPoint(-thickeness, startHeight * hxs + height2 * 10 / 13);
            // Thickness dimension at 10/13 of the section height. It spans the scaled width but
            // shows the unscaled fd.Thickness value.
            vdDimension dim = Common.AddHDimension(p2, p1, new gPoint(4, p1.y), fd.Thickness.ToString(), Document);
            dim.PenColor = lime;
            vdLayer midLayer = this.Document.Layers.FindName(layer2);
            if (midLayer != null)
            {
                dim.Layer = midLayer;
                dim.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            }
            figures.Add(dim);

            p1 = new gPoint(-thickeness, startHeight * hxs);
            p2 = new gPoint(-thickeness, startHeight * hxs + height2);
            // Vertical dimension over the whole section, placed at -pleft and half height. The
            // text is the real height, not the drawn one.
            gPoint p22 = new gPoint(-pleft, startHeight * hxs + height2 / 2);
            dim = Common.AddVDimension(p1, p2, p22, height.ToString(), Document);
            dim.PenColor = lime;
            if (midLayer != null)
            {
                dim.Layer = midLayer;
                dim.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            }
            figures.Add(dim);

            //焊缝
            if (idx != 1)
            {
                // Skipped for the first drawn section (idx 1). Every later section gets a weld
                // mark at its bottom edge, which is the joint with the section below.
                List<vdFigure> flist = AddHanFeng(new gPoint(-pleft, startHeight * hxs));
                if (midLayer != null)
                {
                    foreach (var f in flist)
                    {
                        f.Layer = midLayer;
                        f.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                        f.LineType = Document.LineTypes.FindName("BYLAYER");
                    }
                }
                figures.AddRange(flist);
            }
            //说明文字
            double textHeight = 4;
            // Falls back to 4 when there is no document or when the standard text style has zero
            // height.
            if (this.Document != null)
            {
                if (this.Document.TextStyles.Standard.Height != 0)
                {
                    textHeight = this.Document.TextStyles.Standard.Height;
                }
            }
            // Label text is "2-" followed by idx + 1, so the first drawn section reads "2-2".
            string desc = "2-" + (idx + 1).ToString();
            {
                // The label's lines go to layer2 and its text goes to layerText. Each kind is
                // assigned separately, so the two layers can be missing independently.
                List<vdFigure> flist = Common.DrawDesc(new gPoint(0, startHeight * hxs + height2 - 3), 10, desc, 1, textHeight, Document);
                if (midLayer != null)
                {
                    foreach (var f in flist)
                    {
                        if (f is vdLine || f is vdPolyline)
                        {
                            f.Layer = midLayer;
                            f.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                            f.LineType = Document.LineTypes.FindName("BYLAYER");
                        }
                    }
                }
                vdLayer textLayer = Document.Layers.FindName(layerText);
                if (textLayer != null)
                {
                    foreach (var f in flist)
                    {
                        if (f is vdText)
                        {
                            f.Layer = textLayer;
                            f.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                        }
                    }
                }
                figures.AddRange(flist);
                return figures;
            }
        }
        /// <summary>
        /// 标注焊缝参数
        /// </summary>
        /// <param name="point">结束点</param>
        /// <returns></returns>
        List<vdFigure> AddHanFeng(gPoint point)
        {
            vdColor red = new vdColor(System.Drawing.Color.Red);
            vdColor lime = new vdColor(System.Drawing.Color.Lime);
            List<vdFigure> figures = new List<vdFigure>();
            // Builds a chevron: p1 sits 3 left of the joint point, and p2 and p3 are 3 away from
            // it at 135° and 225°, so the V opens to the left.
            gPoint p1 = new gPoint(point.x-3, point.y);
            gPoint p2 = p1.Polar(0.375*2*Math.PI, 3);
            gPoint p3 = p1.Polar(0.625 * 2 * Math.PI, 3);
            vdLine line = new vdLine(point, p1);
            line.PenColor = lime;
            figures.Add(line);
            line = new vdLine(p2, p1);
            line.PenColor = lime;
            figures.Add(line);
            line = new vdLine(p3, p1);
            line.PenColor = lime;
            figures.Add(line);

            // Short ticks of length 1 extend left from both arms of the V.
            line = new vdLine(p2, p2.Polar(Math.PI, 1));
            line.PenColor = lime;
            figures.Add(line);
            line = new vdLine(p3, p3.Polar(Math.PI, 1));
            line.PenColor = lime;
            figures.Add(line);

            // Dimension between the two arm ends, placed 4 left and 10 below p3. Its text is hfw,
            // not the measured distance.
            vdDimension dim = Common.AddVDimension(p3, p2, new gPoint(p3.x - 4, p3.y - 10), hfw.ToString(), Document);            
            dim.PenColor = lime;
            vdLayer midLayer = this.Document.Layers.FindName(layer2);
            if (midLayer != null)
            {
                dim.Layer = midLayer;
                dim.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            }
            figures.Add(dim);
            return figures;
        }
    }
}
