/*
 * Draws a top view of a tank's nozzles from the 管口 list. CreateAllfigure sends each entry to one
 * of three methods, chosen by its 位置 string and by whether its 距离 is exactly zero. Each method
 * turns 方位角 into a drawing angle and places a pipe circle, a symbol circle with text and a leader
 * line radially about the origin. The methods share the list and the size fields CRad, yxcd, fR
 * and D. They count earlier entries at the same spot, so only the first entry draws the shared
 * geometry and later ones are stacked one symbol circle further along. Every figure goes on a
 * named layer when the document has it, and otherwise gets a fixed colour.
 */
using System;
using System.Collections.Generic;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using 数据结构;

namespace 自定义实体
{
    /// <summary>
    /// 大储装配管口顶视图,继承自BaseClass
    /// </summary>
    public class 大储装配管口顶视图 : BaseClass
    {
        /// <summary>
        /// Drawing radius of the tank wall. Wall leaders start here, and roof distances are scaled
        /// so that half of D maps onto it.
        /// </summary>
        private double CRad = 92.83333;
        /// <summary>
        /// Length of the wall leader past CRad. Half of it is the inward offset from a roof pipe to
        /// its symbol circle.
        /// </summary>
        private double yxcd = 15d;
        /// <summary>
        /// Radius of every symbol circle and height of every text. Stacked symbols step by 2*fR so
        /// that neighbours touch.
        /// </summary>
        private double fR = 3d;
        /// <summary>
        /// Nozzles drawn by CreateAllfigure, in list order. That order decides which duplicate
        /// counts as first and which counts as last.
        /// </summary>
        private List<管口> guankou = new List<管口>();
        /// <summary>
        /// Inner diameter in the same units as 距离 and 公称尺寸. It must be non-zero, or the roof
        /// positions become infinite or NaN.
        /// </summary>
        private double D = 1400d;

        public 大储装配管口顶视图()
        {
        }

        /// <summary>
        /// Returns the live list and not a copy, so callers fill it in place before drawing.
        /// </summary>
        public List<管口> 管口组
        {
            get
            {
                return guankou;
            }
        }
        public double 内直径
        {
            get
            {
                return D;
            }
            set
            {
                D = value;
            }
        }

        /// <summary>
        /// Runs the base drawing first and then adds the nozzle figures. Entries whose 位置 is
        /// neither string are skipped.
        /// </summary>
        protected override void CreateAllfigure()
        {
            base.CreateAllfigure();

            for (int i = 0; i < guankou.Count; i++)
            {
                管口 gk = guankou[i];
                if (gk.位置 == "罐壁")
                {
                    DrawGuanBi(gk, i);
                }
                else if (gk.位置 == "罐顶")
                {
                    // Only an exact zero 距离 goes to the centre method, so a tiny non-zero distance
                    // is drawn as an ordinary roof nozzle.
                    if (gk.距离.Equals(0d))
                    {
                        DrawGuanDingZX(gk, i);
                    }
                    else
                    {
                        DrawGuanDing(gk, i);
                    }
                }
            }
        }

        /// <summary>
        /// 绘制罐壁上的连接
        /// </summary>
        /// <param name="gk"></param>
        /// <param name="i"></param>
        private void DrawGuanBi(管口 gk, int i)
        {
            vdLayer layerline = Document.Layers.FindName(layer2);
            gPoint center = new gPoint();

            vdColor co = new vdColor(System.Drawing.Color.Lime);

            vdColor co2 = new vdColor(System.Drawing.Color.Red);

            // Turns a clockwise azimuth measured from +Y into a counter-clockwise math angle. For
            // example, 0° gives π/2 (straight up) and 90° gives 0 (pointing to +X).
            double radian = (90 - gk.方位角) * Math.PI / 180d;

            int ct = 0;
            // ct is the number of earlier wall nozzles at exactly the same azimuth, compared with
            // == on doubles. It picks this nozzle's slot in the outward stack.
            for (int j = 0; j < i; j++)
            {
                if (guankou[j].方位角 == gk.方位角 && guankou[j].位置 == "罐壁")
                {
                    ct++;
                }
            }
            // Only the first nozzle at an azimuth draws the leader from CRad to CRad+yxcd, so
            // stacked nozzles share a single line.
            if (ct == 0)
            {
                vdLine v = Common.DrawLine(center.Polar(radian, CRad), center.Polar(radian, CRad + yxcd));
                // When the layer exists, colour and linetype follow the layer. Otherwise a fixed
                // lime pen is used.
                if (layerline != null)
                {
                    v.Layer = layerline;
                    v.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    v.LineType = Document.LineTypes.FindName("BYLAYER");
                }
                else
                {
                    v.PenColor = co;
                }
                this.AddFigure(v);
            }
            vdCircle c = new vdCircle();
            c.Radius = fR;
            if (layerline != null)
            {
                c.Layer = layerline;
                c.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                c.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                c.PenColor = co;
            }
            // The centre sits fR*(2ct+1) beyond the leader end, so the circles touch. With the
            // defaults, ct=0 gives 110.83 and ct=1 gives 116.83.
            c.Center = center.Polar(radian, CRad + yxcd + (fR * (ct * 2 + 1)));
            this.AddFigure(c);

            // The symbol text goes at the circle centre, centred both ways, with height fR.
            vdText txt = Common.drawText(c.Center, gk.符号, fR, Document);
            vdLayer layertxt = Document.Layers.FindName(layerText);
            if (layertxt != null)
            {
                txt.Layer = layertxt;
                txt.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            }
            else
            {
                txt.PenColor = co2;
            }
            txt.VerJustify = VdConstVerJust.VdTextVerCenter;
            txt.HorJustify = VdConstHorJust.VdTextHorMid;
            this.AddFigure(txt);

            int ct2 = 0;
            // ct2 counts later nozzles at the same azimuth. When it is zero, this is the outermost
            // one in the stack.
            for (int j = i + 1; j < guankou.Count; j++)
            {
                if (guankou[j].方位角 == gk.方位角 && guankou[j].位置 == "罐壁")
                {
                    ct2++;
                }
            }

            if (ct2 == 0)
            {
                // The azimuth label goes 2*fR beyond the outer edge of the last circle. With ct=1
                // the circle edge is at +12 past the leader end and the label at +18.
                txt = Common.drawText(center.Polar(radian, CRad + yxcd + (fR * (ct * 2 + 4))), gk.方位角.ToString() + "°", fR, Document);
                if (layertxt != null)
                {
                    txt.Layer = layertxt;
                    txt.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                }
                else
                {
                    txt.PenColor = co2;
                }
                txt.VerJustify = VdConstVerJust.VdTextVerCenter;
                txt.HorJustify = VdConstHorJust.VdTextHorMid;
                this.AddFigure(txt);
            }
        }
        /// <summary>
        /// 绘制实际存在的罐顶的物料管
        /// </summary>
        /// <param name="gk"></param>
        /// <param name="i"></param>
        private void DrawGuanDing(管口 gk, int i)
        {
            vdLayer circleLayer = Document.Layers.FindName(layer1);
            vdLayer layerline = Document.Layers.FindName(layer2);
            gPoint center = new gPoint();

            vdColor co = new vdColor(System.Drawing.Color.Lime);

            vdColor co1 = new vdColor(System.Drawing.Color.Yellow);
            vdColor co2 = new vdColor(System.Drawing.Color.Red);

            vdCircle c;

            double radian = (90 - gk.方位角) * Math.PI / 180d;

            // Scale from real radial distance to drawing radius. With D=1400, div ≈ 0.1326, so a
            // 距离 of 700 lands on CRad.
            double div = CRad / (D / 2d);
            // double.Parse throws if 公称尺寸 is not numeric, which stops the whole drawing pass.
            double size = double.Parse(gk.公称尺寸);
            double r = 1d;
            // Equals size*div/2, so the pipe's diameter is scaled the same way as its distance.
            // With D=1400, a size of 100 gives r ≈ 6.63.
            r = CRad / D * size;

            int ct = 0;
            for (int j = 0; j < i; j++)
            {
                // Duplicates need the same azimuth and the same distance, both compared exactly,
                // so each pipe circle is drawn once.
                if (guankou[j].方位角 == gk.方位角 && guankou[j].距离 == gk.距离 && guankou[j].位置 == "罐顶")
                {
                    ct++;
                }
            }
            if (ct == 0)
            {
                c = new vdCircle();
                c.Radius = r;
                if (circleLayer != null)
                {
                    c.Layer = circleLayer;
                    c.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    c.LineType = Document.LineTypes.FindName("BYLAYER");
                }
                else
                {
                    c.PenColor = co2;
                }
                c.Center = center.Polar(radian, gk.距离 * div);
                this.AddFigure(c);
            }

            c = new vdCircle();
            c.Radius = fR;
            if (layerline != null)
            {
                c.Layer = layerline;
                c.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                c.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                c.PenColor = co1;
            }
            // The symbol circle sits yxcd/2 inside the pipe centre. Each later duplicate steps a
            // further 2*fR toward the origin.
            c.Center = center.Polar(radian, gk.距离 * div - yxcd / 2d - fR * 2 * ct);
            this.AddFigure(c);

            vdText txt = Common.drawText(c.Center, gk.符号, fR, Document);
            vdLayer layertxt = Document.Layers.FindName(layerText);
            if (layertxt != null)
            {
                txt.Layer = layertxt;
                txt.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            }
            else
            {
                txt.PenColor = co2;
            }
            txt.VerJustify = VdConstVerJust.VdTextVerCenter;
            txt.HorJustify = VdConstHorJust.VdTextHorMid;
            this.AddFigure(txt);

            if (ct == 0)
            {
                // The leader runs from the outer edge of the first symbol circle out past the wall
                // to CRad+yxcd, so it is drawn only for ct==0.
                vdLine v = Common.DrawLine(center.Polar(radian, gk.距离 * div - yxcd / 2d + fR), center.Polar(radian, CRad + yxcd));
                if (layerline != null)
                {
                    v.Layer = layerline;
                    v.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    v.LineType = Document.LineTypes.FindName("BYLAYER");
                }
                else
                {
                    v.PenColor = co;
                }
                this.AddFigure(v);

                // The azimuth label is 2*fR beyond the leader end. Its fallback colour is yellow,
                // where wall labels use red.
                txt = Common.drawText(center.Polar(radian, CRad + yxcd + fR * 2d), gk.方位角.ToString() + "°", fR, Document);
                if (layertxt != null)
                {
                    txt.Layer = layertxt;
                    txt.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                }
                else
                {
                    txt.PenColor = co1;
                }
                txt.VerJustify = VdConstVerJust.VdTextVerCenter;
                txt.HorJustify = VdConstHorJust.VdTextHorMid;
                this.AddFigure(txt);
            }
        }

        /// <summary>
        /// 绘制罐顶上在中心的特殊物料管
        /// </summary>
        /// <param name="gk"></param>
        /// <param name="i"></param>
        private void DrawGuanDingZX(管口 gk, int i)
        {
            vdLayer circleLayer = Document.Layers.FindName(layer1);
            vdLayer layerline = Document.Layers.FindName(layer2);
            gPoint center = new gPoint();

            vdColor co = new vdColor(System.Drawing.Color.Lime);

            vdColor co1 = new vdColor(System.Drawing.Color.Yellow);
            vdColor co2 = new vdColor(System.Drawing.Color.Red);

            vdCircle c;

            double radian = (90 - gk.方位角) * Math.PI / 180d;

            double size = double.Parse(gk.公称尺寸);
            double r = 1d;
            // Centre pipes get a fixed radius by size band and are not scaled by D. Up to 200
            // gives 1, 500 and above gives 2.5, and anything in between gives 1.5.
            if (size <= 200)
            {
                r = 1d;
            }
            else if (size >= 500)
            {
                r = 2.5d;
            }
            else
            {
                r = 1.5d;
            }


            int ct = 0;
            // Counts earlier roof nozzles at the same azimuth with 距离 exactly zero, so one pipe
            // circle at the origin serves them all.
            for (int j = 0; j < i; j++)
            {
                if (guankou[j].方位角 == gk.方位角)
                {
                    if (guankou[j].距离.Equals(0d))
                    {
                        if (guankou[j].位置 == "罐顶")
                        {
                            ct++;
                        }
                    }
                }
            }
            if (ct == 0)
            {
                c = new vdCircle();
                c.Radius = r;
                if (circleLayer != null)
                {
                    c.Layer = circleLayer;
                    c.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    c.LineType = Document.LineTypes.FindName("BYLAYER");
                }
                else
                {
                    c.PenColor = co2;
                }
                c.Center = center;
                this.AddFigure(c);
            }

            c = new vdCircle();
            c.Radius = fR;
            if (layerline != null)
            {
                c.Layer = layerline;
                c.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                c.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                c.PenColor = co1;
            }
            // A negative distance places the symbol opposite the azimuth direction, 7.5 from the
            // origin with the defaults, and further duplicates go further out.
            c.Center = center.Polar(radian, -yxcd / 2d - fR * 2 * ct);
            this.AddFigure(c);

            vdText txt = Common.drawText(c.Center, gk.符号, fR, Document);
            vdLayer layertxt = Document.Layers.FindName(layerText);
            if (layertxt != null)
            {
                txt.Layer = layertxt;
                txt.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            }
            else
            {
                txt.PenColor = co2;
            }
            txt.VerJustify = VdConstVerJust.VdTextVerCenter;
            txt.HorJustify = VdConstHorJust.VdTextHorMid;
            this.AddFigure(txt);

            // The line runs along radian+π, the same side as the symbol. It goes from the pipe
            // circle's edge r to the first symbol circle's near edge at yxcd/2-fR, which is 4.5
            // with the defaults.
            if (ct == 0)
            {
                //里面
                vdLine v = Common.DrawLine(center.Polar(radian + Math.PI, r), center.Polar(radian + Math.PI, yxcd / 2d - fR));
                if (layerline != null)
                {
                    v.Layer = layerline;
                    v.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    v.LineType = Document.LineTypes.FindName("BYLAYER");
                }
                else
                {
                    v.PenColor = co;
                }
                this.AddFigure(v);
            }
        }
    }
}
