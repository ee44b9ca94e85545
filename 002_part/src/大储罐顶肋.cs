/*
 * Draws the roof rib layout as a fan of one-unit-wide ring strips symmetric about the positive
 * x-axis. Each strip has a radius label and an arc-length label; one strip gets a lap dimension,
 * and a pair of lap lines runs along the axis. CreateAllfigure derives the strip count from SR,
 * the rib spacing and the diameters, then spreads the strips evenly between the fixed drawing
 * radii startR and endR. CreateRDim and CreateArcDim build the labels, whose text comes from the
 * tank inputs while their positions come from the fixed radii and angles.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Constants;
using vdFigures = VectorDraw.Professional.vdFigures;
using vdPrimaries = VectorDraw.Professional.vdPrimaries;

namespace 自定义实体
{
    public class 大储罐顶肋 : BaseClass
    {
        public double 曲率半径
        {
            get { return SR; }
            set { SR = value; }
        }

        public double 肋间距
        {
            get { return arcspace; }
            set { arcspace = value; }
        }

        public double 中心孔直径
        {
            get { return InnerDia; }
            set { InnerDia = value; }
        }

        public double 盖外直径
        {
            get { return OuterDia; }
            set { OuterDia = value; }
        }

        public double 肋高
        {
            get { return Hrib; }
            set { Hrib = value; }
        }

        public double 搭接量
        {
            get { return RepLen; }
            set { RepLen = value; }
        }

        public double 瓜皮板个数
        {
            get { return ntop; }
            set { ntop = value; }
        }
		
	protected override void CreateAllfigure()
        {
            base.CreateAllfigure();
            vdColor dimColor = new vdColor(Color.Lime);
            vdColor colorRed = new vdColor(Color.Red);
            // This is the angle that an arc of length arcspace subtends at radius SR: 1100/16800 ≈
            // 0.0655 rad with the defaults.
            double spacea = arcspace / SR;
            // Angular span from the inner edge, lowered by twice the rib height, to the outer rim.
            // With the defaults this is asin(7660/16800) − asin(880/16800) ≈ 0.4734 − 0.0524 ≈
            // 0.421 rad, so ringCount ≈ 6.43 and cnt = 6.
            double totalAng = System.Math.Asin(OuterDia / 2 / SR) - System.Math.Asin(InnerDia / 2 / SR - Hrib * 2 / SR);
            double ringCount = totalAng / spacea;
            int cnt = (int)System.Math.Floor(ringCount);
            // The strips are spread so that the last one lands exactly on endR. With cnt = 6 the
            // increment is (185.9604 − 22.1077)/6 ≈ 27.3088, giving drawR ≈ 49.42, 76.73, …,
            // 185.96; drawR grows before each strip, so none is drawn at startR.
            double overlapInc = (endR - startR) / cnt;
            vdLayer lineLayer = Document.Layers.FindName(layer1);
            vdLayer dimLayer = Document.Layers.FindName(layer2);
            gPoint maxTPt = null;
            double drawR = startR;
            gPoint center = new gPoint();
            // The bound is the fractional ringCount. The loop runs cnt times, or cnt − 1 times when
            // ringCount is a whole number.
            for (int i = 1; i < ringCount; i++)
            {
                vdFigures.vdArc figarc;
                drawR += overlapInc;
                // Each strip is two arcs one unit apart, at drawR and drawR + 1, from starta to
                // enda. Since starta = 2π − enda, the arcs cross angle 0 and are symmetric about
                // the x-axis; a short radial line closes the strip at enda.
                figarc = Common.DrawArc(center, starta, enda, drawR);                      //圆弧1
                if (lineLayer != null)
                {
                    figarc.Layer = lineLayer;
                    figarc.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    figarc.LineType = Document.LineTypes.FindName("BYLAYER");
                }
                else
                {
                    figarc.PenColor = colorRed;
                }
                this.AddFigure(figarc);

                figarc = Common.DrawArc(new gPoint(), starta, enda, drawR + 1);             //圆弧2
                if (lineLayer != null)
                {
                    figarc.Layer = lineLayer;
                    figarc.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    figarc.LineType = Document.LineTypes.FindName("BYLAYER");
                }
                else
                {
                    figarc.PenColor = colorRed;
                }
                this.AddFigure(figarc);

                vdFigures.vdLine line = Common.DrawLine(center.Polar(enda, drawR), center.Polar(enda, drawR + 1));        //圆弧起始直线
                if (lineLayer != null)
                {
                    line.Layer = lineLayer;
                    line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    line.LineType = Document.LineTypes.FindName("BYLAYER");
                }
                else
                {
                    line.PenColor = colorRed;
                }
                this.AddFigure(line);

                // The start angle asin(InnerDia/2/SR) plus i spacings, taken through SR·tan. For i
                // = 1 with the defaults, 0.0596 + 0.0655 = 0.1250 rad and 16800·tan(0.1250) ≈
                // 2112, so the label reads R2112. It sits just past enda, offset by an arc length
                // of trep.
                double Rtxt = SR * System.Math.Tan(System.Math.Asin(InnerDia / 2 / SR) + i * arcspace / SR);
                this.AddFigures(CreateRDim(center, trep / drawR + enda, drawR, "R" + Rtxt.ToString("#0")));

                // SR·sin of the same angle, times 2π/ntop, plus the lap RepLen. For i = 1:
                // 16800·sin(0.1250) ≈ 2095, times 2π/30 ≈ 439, plus 60 gives 499.
                double Ltxt = SR * System.Math.Sin(System.Math.Asin(InnerDia / 2 / SR) + i * arcspace / SR) * 2 * System.Math.PI / ntop + RepLen;
                this.AddFigures(CreateArcDim(center, trep / drawR + enda, drawR, Ltxt.ToString("#0")));

                // Set once, at the first strip whose per-piece length without lap exceeds
                // arcspace. With the defaults, i = 3 gives about 891 and i = 4 about 1112, so this
                // is the fourth strip: drawR ≈ 131.34 and maxTPt.x ≈ 132.34.
                if (maxTPt == null)
                {
                    if (Ltxt - RepLen > arcspace)
                    {
                        maxTPt = new gPoint(drawR + 1, 0);  //A线
                    }
                }

                // Only strip cnt − 1 gets this, the fifth of six with the defaults (drawR ≈
                // 158.65). It measures from the strip's outer corner at enda to a point trep
                // further along the outer arc and shows RepLen + 20, which is 80. The dimension
                // line is pushed 5 units outward along that point's angle.
                if (i == cnt - 1)
                {
                    double ptAng = trep / (drawR + 1) + enda;
                    gPoint pt = center.Polar(ptAng, drawR + 1);

                    vdFigures.vdDimension dim = Common.AddVDimension(pt, line.EndPoint, pt, (RepLen + 20).ToString("#0"), Document);
                    dim.UsingDefaultTextPosition = false;
                    dim.LinePosition = pt.Polar(ptAng, 5);
                    dim.TextPosition = dim.LinePosition + new gPoint(0, 3);
                    if (dimLayer != null)
                    {
                        dim.Layer = dimLayer;
                        dim.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    }
                    else
                    {
                        dim.PenColor = dimColor;
                    }
                    dim.dimType = VdConstDimType.dimAligned;
                    this.AddFigure(dim);
                }
            }
            // Two lines at y = ±0.5 run from maxTPt.x to endR + 40, about 132.34 to 225.96 with
            // the defaults. They are not drawn if no strip met the condition.
            if (maxTPt != null)
            {                                                                                                     //搭接线
                vdFigures.vdLine line = Common.DrawLine(new gPoint(maxTPt.x, 0.5), new gPoint(endR + 40, 0.5));
                if (lineLayer != null)
                {
                    line.Layer = lineLayer;
                    line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    line.LineType = Document.LineTypes.FindName("BYLAYER");
                }
                else
                {
                    line.PenColor = colorRed;
                }
                this.AddFigure(line);

                line = Common.DrawLine(new gPoint(maxTPt.x, -0.5), new gPoint(endR + 40, -0.5));
                if (lineLayer != null)
                {
                    line.Layer = lineLayer;
                    line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    line.LineType = Document.LineTypes.FindName("BYLAYER");
                }
                else
                {
                    line.PenColor = colorRed;
                }
                this.AddFigure(line);
            }
        }

        /// <summary>
        /// Builds a radius label at radius drawR from angle dstarta: a 10-unit (RDimLen) arc along
        /// the strip, a 10-unit radial tick inward placed 1 unit short of the arc's end, and the
        /// text at the tick's inner end, rotated to its angle with height 3. The figures are
        /// returned for the caller to add.
        /// </summary>
        List<vdPrimaries.vdFigure> CreateRDim(gPoint center, double dstarta, double drawR, string DimTxt)
        {
            vdLayer dimLayer = Document.Layers.FindName(layer2);
            List<vdPrimaries.vdFigure> figs = new List<vdPrimaries.vdFigure>();
            vdColor dimColor = new vdColor(Color.Lime);
            // The angle is the arc length divided by the radius, so the label has the same length
            // on every strip; at drawR ≈ 49.42 the arc spans about 0.202 rad.
            double enda = dstarta + RDimLen / drawR;
            vdFigures.vdArc figarc = Common.DrawArc(center, dstarta, enda, drawR);                  //基准弧线
            if (dimLayer != null)
            {
                figarc.Layer = dimLayer;
                figarc.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                figarc.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                figarc.PenColor = dimColor;
            }
            figs.Add(figarc);

            double line0Ang = dstarta + (RDimLen - 1) / drawR;
            vdFigures.vdLine line = Common.DrawLine(center.Polar(line0Ang, drawR - RDimLen), center.Polar(line0Ang, drawR));    //标注内部基准线
            if (dimLayer != null)
            {
                line.Layer = dimLayer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line.PenColor = dimColor;
            }
            figs.Add(line);

            vdPrimaries.vdLayer layerTxt = Document.Layers.FindName(layerText);
            vdFigures.vdText txt = Common.drawText(center.Polar(line0Ang, drawR - RDimLen), DimTxt, 3, Document);
            txt.Rotation = line0Ang;
            if (layerTxt != null)
            {
                txt.Layer = layerTxt;
                txt.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            }
            else
            {
                txt.PenColor = dimColor;
            }
            figs.Add(txt);

            return figs;
        }

        /// <summary>
        /// Builds an arc-length label from two parallel leaders that start at points mirrored
        /// across the x-axis (±dstarta on the strip) and each run 10 left and 10 down. A dimension
        /// spans the leaders' ends, each moved by (1, 1), and its line lies 5 below the lower end.
        /// A '(' text at the dimension's text height is placed below and left of it.
        /// </summary>
        List<vdPrimaries.vdFigure> CreateArcDim(gPoint center, double dstarta, double drawR, string DimTxt)
        {
            vdLayer dimLayer = Document.Layers.FindName(layer2);
            List<vdPrimaries.vdFigure> figs = new List<vdPrimaries.vdFigure>();
            vdColor dimColor = new vdColor(Color.Lime);

            gPoint stptAng = center.Polar(dstarta, drawR);
            gPoint edptAng = stptAng - new gPoint(RDimLen, RDimLen);

            gPoint stpt = center.Polar(-dstarta, drawR);
            gPoint edpt = stpt - new gPoint(RDimLen, RDimLen);
            vdFigures.vdLine line = Common.DrawLine(stptAng, edptAng);
            if (dimLayer != null)
            {
                line.Layer = dimLayer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line.PenColor = dimColor;
            }
            figs.Add(line);

            line = Common.DrawLine(stpt, edpt);
            if (dimLayer != null)
            {
                line.Layer = dimLayer;
                line.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                line.LineType = Document.LineTypes.FindName("BYLAYER");
            }
            else
            {
                line.PenColor = dimColor;
            }
            figs.Add(line);

            gPoint pt1 = edptAng + new gPoint(1, 1);
            gPoint pt2 = edpt + new gPoint(1, 1);

            vdFigures.vdDimension dim = Common.AddVDimension(pt1, pt2, pt2 - new gPoint(0, 5), DimTxt, Document);
            dim.UsingDefaultTextPosition = false;
            if (dimLayer != null)
            {
                dim.Layer = dimLayer;
                dim.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            }
            else
            {
                dim.PenColor = dimColor;
            }
            figs.Add(dim);

            vdFigures.vdText txt = Common.drawText(pt2 - new gPoint(8, 13), "(", dim.TextHeight, Document);
            vdPrimaries.vdLayer layerTxt = Document.Layers.FindName(layerText);
            if (layerTxt != null)
            {
                txt.Layer = layerTxt;
                txt.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            }
            else
            {
                txt.PenColor = dimColor;
            }
            figs.Add(txt);

            return figs;
        }

        /// <summary>
        /// startR and endR bound the strip radii, and starta and enda bound the arc angles (starta
        /// = 2π − enda). trep is the arc-length offset of the labels past enda, and RDimLen is the
        /// label size. The remaining fields back the properties above.
        /// </summary>
        double startR = 22.10770879;
        double endR = 185.96042713;
        double trep = 1.9995;
        double RDimLen = 10;
        double starta = 6.12533601;
        double enda = 0.1578492971795864;
        double SR = 16800;
        double arcspace = 1100;
        double InnerDia = 2000;
        double OuterDia = 15320;
        double Hrib = 60;
        double RepLen = 60;
        double ntop = 30;
    }
}
