/*
 * Draws a plan of a roof divided into ntop 瓜皮板 pieces: two concentric circles of radii middleR and
 * smallR and, for each piece, a pair of radial lines. Each figure goes on its named layer with
 * by-layer color and line type when the document has that layer. Otherwise it gets a fixed color:
 * red for layer1 items and white for layer0 items.
 */
using System;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Geometry;

namespace 自定义实体
{
    public class 大储罐顶瓜皮板 : BaseClass
    {
        #region 定义变量
        //2800圈顶板大体尺寸
        double smallR = 12.8472;   //下弧形外径
        double middleR = 14.3472; //瓜皮板上弧形内径
        double maxR = 100;        //最大外径

        double ntop = 30;
        #endregion

        public double 瓜皮板个数
        {
            get { return ntop; }
            set { ntop = value; }
        }

        protected override void CreateAllfigure()
        {
            base.CreateAllfigure();

            vdColor colorRed = new vdColor(System.Drawing.Color.Red);
            vdColor colorWhite = new vdColor(System.Drawing.Color.White);

            vdLayer layer = null;
            vdCircle cir = new vdCircle();
            cir.Radius = middleR;
            layer = Document.Layers.FindName(layer1);
            if (layer != null)
            {
                cir.Layer = layer;
                cir.LineType = Document.LineTypes.FindName("BYLAYER");
                cir.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            }
            else
            {
                cir.PenColor = colorRed;
            }
            AddFigure(cir);

            cir = new vdCircle();
            cir.Radius = smallR;
            cir.PenColor = colorWhite;
            if (Document != null && Document.Layers.FindName(layer0) != null)
            {
                layer = Document.Layers.FindName(layer0);
                cir.Layer = layer;
                cir.LineType = Document.LineTypes.FindName("BYLAYER");
                cir.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            }
            AddFigure(cir);

            gPoint center = new gPoint();
            // Lines are spaced evenly, counterclockwise from the top (π/2); with ntop = 30 the
            // step is 12°. The loop compares an int with the double ntop, so 30.5 would draw 31
            // pairs with a step of 2π/30.5.
            double step = 2 * System.Math.PI / ntop;
            double ang = System.Math.PI / 2;
            for (int i = 0; i < ntop; i++)
            {
                // The first line of each pair runs along the current angle from the middleR circle
                // out to maxR.
                gPoint stpt1 = center.Polar(ang, middleR);
                gPoint edpt1 = center.Polar(ang, maxR);
                vdLine line1 = Common.DrawLine(stpt1, edpt1);
                layer = Document.Layers.FindName(layer1);
                if (layer != null)
                {
                    line1.Layer = layer;
                    line1.LineType = Document.LineTypes.FindName("BYLAYER");
                    line1.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                }
                else
                {
                    line1.PenColor = colorRed;
                }
                AddFigure(line1);

                // The second line starts on the smallR circle. Its start and end are both moved
                // sideways by (middleR − smallR)/2 = 0.75 toward ang − π/2, so it runs parallel to
                // the first line at that distance; at the first angle, π/2, the shift is in +x.
                stpt1 = center.Polar(ang, smallR);
                stpt1 = stpt1.Polar(ang - System.Math.PI / 2, (middleR - smallR) / 2);
                edpt1 = edpt1.Polar(ang - System.Math.PI / 2, (middleR - smallR) / 2);
                vdLine line2 = Common.DrawLine(stpt1, edpt1);
                layer = Document.Layers.FindName(layer0);
                if (layer != null)
                {
                    line2.Layer = layer;
                    line2.LineType = Document.LineTypes.FindName("BYLAYER");
                    line2.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                }
                else
                {
                    line2.PenColor = colorWhite;
                }
                AddFigure(line2);

                ang += step;
            }
        }
    }
}
