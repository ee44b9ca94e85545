/*
 * Draws the dome roof's cross section: two plate arcs, radial ribs, two diameter dimensions and an
 * SR label. Every size is multiplied by the scale k before drawing, while the dimension and label
 * texts show the unscaled values. Outlines, dimensions and the label each go on their own layer;
 * when that layer is missing, the figure gets a fixed red or lime pen instead. The public
 * properties only set fields, so Update must run afterwards to redraw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace 自定义实体
{
    /// <summary>
    /// Section view of the dome roof: the roof plate as an arc of radius SR on each side of the
    /// centre hole, a rib at each ring that 大储罐顶肋 draws, and labels for SR and the two
    /// diameters. Real sizes are scaled so that the outer diameter is drawn AllWidth wide, with
    /// the rim at y = 0.
    /// </summary>
    public class 大储罐顶切面 : BaseClass
    {
        public double 盖外直径
        {
            get { return OuterDia; }
            set { OuterDia = value; }
        }

        public double 中心孔直径
        {
            get { return InnerDia; }
            set { InnerDia = value; }
        }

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

        public double 肋高
        {
            get { return Hrib; }
            set { Hrib = value; }
        }

        protected override void CreateAllfigure()
        {
            base.CreateAllfigure();
            vdColor colorRed = new vdColor(Color.Red);
            vdColor dimColor = new vdColor(Color.Lime);
            vdLayer lineLayer = Document.Layers.FindName(layer1);
            vdLayer dimLayer = Document.Layers.FindName(layer2);
            vdLayer textLayer = Document.Layers.FindName(layerText);
            // With the defaults, k = 300 / 15320 ≈ 0.0196, so the 16800 radius is drawn about 329
            // long.
            double k = AllWidth / OuterDia;
            // Half-angles of the rim and the hole, seen from the sphere centre. OuterDia must not
            // exceed 2·SR, or Asin returns NaN.
            double outerA = Math.Asin(OuterDia / 2 / SR);
            double innerA = Math.Asin(InnerDia / 2 / SR);
            // Placing the centre SR·cos(outerA)·k below the origin puts both rim points at y = 0.
            gPoint center = new gPoint(0, -SR * Math.Cos(outerA) * k);

            List<vdFigure> lines = new List<vdFigure>();
            // Right-hand plate runs from the rim to the hole edge; the next arc mirrors it,
            // leaving the hole open.
            lines.Add(Common.DrawArc(center, Math.PI / 2 - outerA, Math.PI / 2 - innerA, SR * k));
            lines.Add(Common.DrawArc(center, Math.PI / 2 + innerA, Math.PI / 2 + outerA, SR * k));
            // The rings and the loop bound are those of 大储罐顶肋, counted on both sides of the
            // axis; each rib hangs 肋高 below the plate, along the radius.
            double spacea = arcspace / SR;
            // With the defaults, spacea ≈ 0.0655, outerA ≈ 0.4735 and the Asin term ≈ 0.0524, so
            // ringCount ≈ 6.4 and i runs 1 to 6, giving six ribs per side.
            double ringCount = (outerA - Math.Asin(InnerDia / 2 / SR - Hrib * 2 / SR)) / spacea;
            for (int i = 1; i < ringCount; i++)
            {
                // The first rib sits one spacing past the hole edge, not on it.
                double a = innerA + i * spacea;
                foreach (double ang in new double[] { Math.PI / 2 - a, Math.PI / 2 + a })
                    lines.Add(Common.DrawLine(center.Polar(ang, SR * k), center.Polar(ang, (SR - Hrib) * k)));
            }
            foreach (vdFigure f in lines)
            {
                // A found layer supplies colour and line type through ByLayer; if FindName
                // returned null, the figure keeps its layer and gets a red pen.
                if (lineLayer != null)
                {
                    f.Layer = lineLayer;
                    f.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    f.LineType = Document.LineTypes.FindName("BYLAYER");
                }
                else
                {
                    f.PenColor = colorRed;
                }
                AddFigure(f);
            }

            List<vdFigure> labels = new List<vdFigure>();
            gPoint rimLeft = center.Polar(Math.PI / 2 + outerA, SR * k);
            gPoint rimRight = center.Polar(Math.PI / 2 - outerA, SR * k);
            // The outer-diameter dimension line runs 10 units below the rim; the hole's runs 10
            // above its edge.
            labels.Add(Common.AddHDimension(rimLeft, rimRight, new gPoint(0, -10), "Φ" + OuterDia.ToString(), Document));
            gPoint holeLeft = center.Polar(Math.PI / 2 + innerA, SR * k);
            gPoint holeRight = center.Polar(Math.PI / 2 - innerA, SR * k);
            labels.Add(Common.AddHDimension(holeLeft, holeRight, holeLeft + new gPoint(0, 10), "Φ" + InnerDia.ToString(), Document));
            foreach (vdFigure f in labels)
            {
                if (dimLayer != null)
                {
                    f.Layer = dimLayer;
                    f.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                }
                else
                {
                    f.PenColor = dimColor;
                }
                AddFigure(f);
            }

            // The SR label sits over the middle of the right-hand arc, 5 units outside the plate,
            // at a fixed height of 3.
            vdText txt = Common.drawText(center.Polar(Math.PI / 2 - (outerA + innerA) / 2, SR * k + 5), "SR" + SR.ToString(), 3, Document);
            if (textLayer != null)
            {
                txt.Layer = textLayer;
                txt.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            }
            else
            {
                txt.PenColor = dimColor;
            }
            AddFigure(txt);
        }

        /// <summary>
        /// AllWidth is the drawn width of the outer diameter; the other fields are real sizes, in
        /// the unit the labels show.
        /// </summary>
        double AllWidth = 300;
        double SR = 16800;
        double arcspace = 1100;
        double InnerDia = 2000;
        double OuterDia = 15320;
        double Hrib = 60;
    }
}
