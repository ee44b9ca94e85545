using System;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace 自定义实体
{
    /// <summary>
    /// Drawing helpers of the entities. Figures that take a document get its Standard text style
    /// and height.
    /// </summary>
    public static class Common
    {
        public static vdLine DrawLine(gPoint p1, gPoint p2)
        {
            return new vdLine(p1, p2);
        }

        /// <summary>Angles in radians, counter-clockwise from startAngle.</summary>
        public static vdArc DrawArc(gPoint center, double startAngle, double endAngle, double radius)
        {
            vdArc arc = new vdArc();
            arc.Center = center;
            arc.StartAngle = startAngle;
            arc.EndAngle = endAngle;
            arc.Radius = radius;
            return arc;
        }

        public static vdText drawText(gPoint point, string text, double height, vdDocument document)
        {
            vdText vdtext = new vdText();
            vdtext.SetUnRegisterDocument(document);
            vdtext.Style = document.TextStyles.Standard;
            vdtext.TextString = text;
            vdtext.InsertionPoint = point;
            vdtext.Height = height;
            return vdtext;
        }

        /// <summary>A horizontal dimension from p1 to p2, its line through point, showing text.</summary>
        public static vdDimension AddHDimension(gPoint p1, gPoint p2, gPoint point, string text, vdDocument document)
        {
            return AddDimension(p1, p2, point, text, 0, document);
        }

        /// <summary>A vertical dimension from p1 to p2, its line through point, showing text.</summary>
        public static vdDimension AddVDimension(gPoint p1, gPoint p2, gPoint point, string text, vdDocument document)
        {
            return AddDimension(p1, p2, point, text, Math.PI / 2, document);
        }

        static vdDimension AddDimension(gPoint p1, gPoint p2, gPoint point, string text, double rotation, vdDocument document)
        {
            vdDimension dim = new vdDimension();
            dim.SetUnRegisterDocument(document);
            dim.DefPoint1 = p1;
            dim.DefPoint2 = p2;
            dim.LinePosition = point;
            dim.TextPosition = point;
            dim.Rotation = rotation;
            dim.dimText = text;
            if (document.TextStyles.Standard.Height != 0)
                dim.TextHeight = document.TextStyles.Standard.Height;
            return dim;
        }

        /// <summary>
        /// A closed polyline over the points, hatched in white; the hatch runs at 45° for an even
        /// phase and at 135° for an odd one, so neighbouring sections alternate.
        /// </summary>
        public static vdPolyline FillLine(gPoints points, int phase, vdDocument document)
        {
            vdPolyline pline = new vdPolyline();
            pline.SetUnRegisterDocument(document);
            pline.VertexList.AddRange(points);
            pline.Closed = true;
            pline.PenColor = new vdColor(System.Drawing.Color.White);
            pline.HatchProperties = new vdHatchProperties();
            pline.HatchProperties.FillColor = pline.PenColor;
            pline.HatchProperties.HatchAngle = phase % 2 == 0 ? Math.PI / 4 : Math.PI * 3 / 4;
            return pline;
        }

        /// <summary>
        /// A leader from point, length long, into quadrant n (1 up-right, 2 up-left, 3 down-left,
        /// 4 down-right), then a shoulder as long as the text, with the text standing on it.
        /// Lines are lime and the text yellow until the caller puts them on layers.
        /// </summary>
        public static List<vdFigure> DrawDesc(gPoint point, double length, string text, int n, double textHeight, vdDocument document)
        {
            List<vdFigure> figures = new List<vdFigure>();
            vdColor lime = new vdColor(System.Drawing.Color.Lime);
            gPoint knee = point.Polar((2 * n - 1) * Math.PI / 4, length);
            double width = text.Length * textHeight * (n == 2 || n == 3 ? -1 : 1);
            gPoint end = new gPoint(knee.x + width, knee.y);

            vdLine line = DrawLine(point, knee);
            line.PenColor = lime;
            figures.Add(line);
            line = DrawLine(knee, end);
            line.PenColor = lime;
            figures.Add(line);

            vdText vdtext = drawText(new gPoint(Math.Min(knee.x, end.x), knee.y + textHeight / 4), text, textHeight, document);
            vdtext.PenColor = new vdColor(System.Drawing.Color.Yellow);
            figures.Add(vdtext);
            return figures;
        }
    }
}
