/*
 * Draws a side-view assembly drawing of the 管口 entries in 管口组 as VectorDraw figures.
 * CreateAllfigure sorts each entry into one of three lists: the 罐顶 entries, those whose 距离 is
 * below 第一带高度, and the rest. It then hands each list to its own drawing method. Each method adds a
 * label circle of radius fR holding the 符号 text. Only the first entry at a given position also
 * gets a leader line and a dimension showing the raw 距离. Entries that share a position are counted
 * and shifted by one circle diameter each. Figures use layer1, layer2 and layerText when those
 * layers exist, and fixed yellow or red pens otherwise.
 */
using System;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Constants;
using System.Drawing;

namespace 自定义实体
{
    /// <summary>
    /// 大储装配图（侧视图）
    /// </summary>
    public class 大储装配管口侧视图 : BaseClass
    {
        /// <summary>
        /// Drawing height that 高度 maps onto: scaleV = AllHeight / Height, so with the defaults a 距离
        /// of 500 lands at y ≈ 500 × 0.19008 ≈ 95.04.
        /// </summary>
        double AllHeight =190.0753;
        /// <summary>
        /// Base y for the 罐顶 markers; DrawGD stacks their circles above it and ends their leaders
        /// below it.
        /// </summary>
        double totalHeight = 215;
        /// <summary>
        /// Horizontal extent of the drawing; static, so every instance shares one value. DrawGB
        /// starts its leaders at this x, and DrawGD's centre line is at half of it.
        /// </summary>
        static double AllWidth = 183.66666666 ;
        double fR = 3;//圆半径
        double D = 14000;//内径
        double Height = 1000;//总高
        double FirstHeight = 100;//第一带高度
        double gOrgAng = 0;//储罐初始角度
        /// <summary>
        /// 内直径
        /// </summary>
        public double 内直径
        {
            get { return D; }
            set { D = value; }
        }

        /// <summary>
        /// 高度
        /// </summary>
        public double 高度
        {
            get { return Height; }
            set { Height = value; }
        }

        /// <summary>
        /// 第一带高度
        /// </summary>
        public double 第一带高度
        {
            get { return FirstHeight; }
            set { FirstHeight = value; }
        }

        /// <summary>
        /// Only a getter is exposed, so callers fill this same list in place; CreateAllfigure
        /// re-reads it on every call.
        /// </summary>
        List<管口> guankou = new List<管口>();
        public List<管口> 管口组
        {
            get { return guankou; }
        }

        /// <summary>
        /// 装配初始角
        /// </summary>
        public double 储罐初始角
        {
            get { return gOrgAng; }
            set { gOrgAng = value; }
        }

        protected override void CreateAllfigure()
        {
            base.CreateAllfigure();
            List<管口> 第一带 = new List<管口>();
            List<管口> 其他 = new List<管口>();
            List<管口> 罐顶 = new List<管口>();

            // The 位置 test comes first, so a 罐顶 entry never reaches the 距离 test. The test is
            // strict: a 距离 equal to FirstHeight goes to 其他.
            foreach (管口 item in guankou)
            {
                if (item.位置 == "罐顶")
                {
                    罐顶.Add(item);
                }
                else if (item.距离 < FirstHeight)
                {
                    第一带.Add(item);
                }
                else
                {
                    其他.Add(item);
                }
            }
            // DrawFirstFD removes items only from the local 第一带 list, so 管口组 itself is left
            // unchanged.
            DrawFirstFD(第一带);
            DrawGB(其他);
            DrawGD(罐顶);


        }
        /// <summary>
        /// 绘制第一带
        /// </summary>
        /// <param name="gks"></param>
        private void DrawFirstFD(List<管口> gks)
        {
            //需要绘制的管口
             double scaleV = AllHeight / Height;
             // Walks backwards so RemoveAt does not skip the element that slides into the freed
             // index. Only 方位角 strictly between 90 and 270 survive; exactly 90 or 270 is removed.
             for (int i = gks.Count - 1; i >= 0; i--)
             {
                 double dAng = gks[i].方位角;
                 if (dAng <= 90 || dAng >= 270)
                     gks.RemoveAt(i);
             }
             vdLayer lineLayer = Document.Layers.FindName(this.layer1);
             vdLayer dimLayer = Document.Layers.FindName(this.layer2);

             gPoint pt;
             vdColor cl1 = new vdColor(Color.Yellow);
             vdColor cl2 = new vdColor(Color.Red);
             double dw = 15;
             for (int i = 0; i < gks.Count; i++)
             {
                 管口 gk = gks[i];

                 //角度
                 double dAngle = (90 - gk.方位角) / 180 * Math.PI; 
                 // double.Parse throws if 公称尺寸 is not a number. The size bands are: up to 200
                 // gives radius 1, 500 and up gives 2.5, and anything between (e.g. 300) gives
                 // 1.5.
                 double size = double.Parse(gk.公称尺寸);
                 double r = 1;
                 if (size <= 200)
                     r = 1;
                 else if (size >= 500)
                     r = 2.5;
                 else
                     r = 1.5;

 
                 pt = new gPoint(AllWidth / 2 + AllWidth/2 * Math.Cos(dAngle), gk.距离 * scaleV);//圆心

                 //是否需要重叠
                 
                 int csJs = 0;//重合次数，用于计数竖直方向多少个管口
                 // Counts earlier entries with exactly equal 方位角 and 距离 (double ==). Only the
                 // first such entry, with csJs 0, draws the nozzle circle, leader and dimension;
                 // later ones get just a label circle.
                 for (int j = 0; j < i; j++)
                 {
                     if (gks[j].方位角 == gk.方位角
                         && gks[j].距离 == gk.距离)
                         csJs++;//计数
                 }
                 if (csJs == 0)
                 {
                     vdCircle vdr = new vdCircle();
                     vdr.Radius = r;
                    
                     if (lineLayer != null)
                     {
                         vdr.Layer = lineLayer;
                         vdr.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                         vdr.LineType = Document.LineTypes.FindName("BYLAYER");
                     }
                     else
                         vdr.PenColor = cl2;
                     vdr.Center = pt;
                     this.AddFigure(vdr);
                 }
                 
                 //绘制标注线
               
                 vdCircle vdc = new vdCircle();
                 vdc.Radius = fR;
                 if (dimLayer != null)
                 {
                     vdc.Layer = dimLayer;
                     vdc.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                     vdc.LineType = Document.LineTypes.FindName("BYLAYER");
                 }
                 else
                     vdc.PenColor = cl1;
                 // The label circle sits dw + 2·fR·csJs left of the nozzle centre: 15 units for
                 // the first entry, 21 for the second, 27 for the third, so stacked labels touch
                 // but do not overlap.
                 vdc.Center = pt - new gPoint(dw + fR * 2 *(csJs), 0);
                 this.AddFigure(vdc);

                 //绘制圆的标注
                vdText vt = Common.drawText(vdc.Center, gk.符号, fR, Document);
                vdLayer layertext = Document.Layers.FindName(this.layerText);
                if (layertext != null)
                {
                    vt.Layer = layertext;
                    vt.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                }
                else
                    vt.PenColor = cl2;
                vt.VerJustify = VdConstVerJust.VdTextVerBase;
                vt.HorJustify = VdConstHorJust.VdTextHorRight;
                 this.AddFigure(vt);
                 if (csJs == 0)
                 {
                     //绘制线段
                     vdLine vl = Common.DrawLine(pt - new gPoint(r, 0), vdc.Center + new gPoint(fR, 0));
                     if (dimLayer != null)
                     {
                         vl.Layer = dimLayer;
                         vl.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                         vl.LineType = Document.LineTypes.FindName("BYLAYER");
                     }
                     else
                         vl.PenColor = cl1;
                     AddFigure(vl);


                     // Vertical dimension from the midpoint of the leader line down to y = 0. Its
                     // text is the unscaled 距离, not the drawn length.
                     gPoint pt2 = gPoint.MidPoint(vl.StartPoint, vl.EndPoint);
                     gPoint pt3 = new gPoint(pt2.x, 0);
                     vdDimension vdn = Common.AddVDimension(pt2, pt3, gPoint.MidPoint(pt2, pt3), gk.距离.ToString(), Document);
                     if (dimLayer != null)
                     {
                         vdn.Layer = dimLayer;
                         vdn.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                     }
                     else
                         vdn.PenColor = cl1;
                     AddFigure(vdn);
                 }
             }
               
        }

        /// <summary>
        /// Handles the non-罐顶 entries at or above 第一带高度. There is no angle filter and no nozzle
        /// circle; labels are placed to the right of x = AllWidth at height 距离·scaleV.
        /// </summary>
        private void DrawGB(List<管口> gks)
        {
            vdLayer dimLayer = Document.Layers.FindName(this.layer2);
            //需要绘制的管口
            double scaleV = AllHeight / this.Height;
            vdColor cl1 = new vdColor(Color.Yellow);
            vdColor cl2 = new vdColor(Color.Red);

            double dw = 15;
            //绘制管口
            for (int i = 0; i < gks.Count; i++)
            {
                管口 gk = gks[i];

                //是否需要重叠
                int csJs = 0;//重合次数，用于计数竖直方向多少个管口
                // Overlap here depends only on 距离, so entries at the same height but different 方位角
                // still stack sideways.
                for (int j = 0; j < i; j++)
                {
                    if(gks[j].距离 == gk.距离)
                         csJs ++;//计数
                }
                
                vdCircle vdc = new vdCircle();
                vdc.Radius = fR;
                if (dimLayer != null)
                {
                    vdc.Layer = dimLayer;
                    vdc.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    vdc.LineType = Document.LineTypes.FindName("BYLAYER");
                }
                else
                    vdc.PenColor = cl1;
                // x = AllWidth + 15 + 6·csJs with fR = 3. For example, the second entry at a
                // height lands at AllWidth + 21.
                vdc.Center = new gPoint(AllWidth + dw + fR * 2 * csJs, gk.距离 * scaleV);//圆心
                this.AddFigure(vdc);

                vdText vt = Common.drawText(vdc.Center, gk.符号, fR, Document);
                vdLayer layertext = Document.Layers.FindName(this.layerText);
                if (layertext != null)
                {
                    vt.Layer = layertext;
                    vt.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                }
                else
                    vt.PenColor = cl2;
                vt.VerJustify = VdConstVerJust.VdTextVerBase;
                vt.HorJustify = VdConstHorJust.VdTextHorRight;
                this.AddFigure(vt);
                if (csJs == 0)
                {
                    //绘制线段
                    vdLine vl = Common.DrawLine(new gPoint(AllWidth, vdc.Center.y), vdc.Center - new gPoint(fR, 0));
                    if (dimLayer != null)
                    {
                        vl.Layer = dimLayer;
                        vl.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                        vl.LineType = Document.LineTypes.FindName("BYLAYER");
                    }
                    else
                        vl.PenColor = cl1;
                    AddFigure(vl);
                    //绘制标注          

                    gPoint pt2 = gPoint.MidPoint(vl.StartPoint, vl.EndPoint);
                    gPoint pt3 = new gPoint(AllWidth, 0);
                    // Dimension from the leader midpoint to (AllWidth, 0), with its text placed at
                    // half that height.
                    vdDimension vdn = Common.AddVDimension(pt2, pt3, new gPoint(pt2.x, pt2.y/2),  gk.距离.ToString(), Document);
                    if (dimLayer != null)
                    {
                        vdn.Layer = dimLayer;
                        vdn.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    }
                    else
                        vdn.PenColor = cl1;
                    AddFigure(vdn);
                }
            }
        }


        /// <summary>
        /// 绘制罐顶管口
        /// </summary>
        /// <param name="gks"></param>
        private void DrawGD(List<管口> gks)
        {
            vdLayer dimLayer = Document.Layers.FindName(this.layer2);

            // Converts a radial 距离 into drawing units; with the defaults, 183.67 / 14000 ≈ 0.01312
            // per unit.
            double scaleH = AllWidth / D;

            vdColor cl1 = new vdColor(Color.Yellow);
            vdColor cl2 = new vdColor(Color.Red);

            double dw = 10;//竖线距离
            //绘制管口
            for (int i = 0; i < gks.Count; i++)
            {
                管口 gk = gks[i];

                //是否需要重叠
                int csJs = 0;//重合次数，用于计数竖直方向多少个管口
                for (int j = 0; j < i; j++)
                {
                    // Stacking only counts earlier entries with the same 距离 on the same side,
                    // where 方位角 below 180 is one side and 180 or more the other.
                    if (gks[j].距离 == gk.距离)
                    {
                        //同一侧时才需要排布
                        if((gks[j].方位角 < 180 && gk.方位角 < 180)
                            || (gks[j].方位角 >= 180 && gk.方位角 >= 180))
                              csJs++;//计数
                    }
                }
                // Overwrites the initial 10 for each entry, so markers nearer the centre sit
                // higher. With D = 14000, a 距离 of 7000 gives 10 and a 距离 of 3500 gives 20.
                dw = D / 2 /gk.距离 * 10;
                vdCircle vdc = new vdCircle();
                vdc.Radius = fR;
                if (dimLayer != null)
                {
                    vdc.Layer = dimLayer;
                    vdc.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                    vdc.LineType = Document.LineTypes.FindName("BYLAYER");
                }
                else
                    vdc.PenColor = cl1;
                // Entries with 方位角 below 180 go right of the centre line, others left. For
                // example, 距离 3500 at 90 gives x ≈ 91.83 + 45.92 = 137.75 and y = 215 + 20 + 3 =
                // 238 for the first entry.
                vdc.Center = new gPoint(AllWidth/2 + gk.距离 * scaleH*(gk.方位角 <180 ? 1 :-1 ), totalHeight + dw + fR + fR * 2 * csJs);//圆心
                this.AddFigure(vdc);

                vdText vt = Common.drawText(vdc.Center, gk.符号, fR, Document);
                vdLayer layertext = Document.Layers.FindName(this.layerText);
                if (layertext != null)
                {
                    vt.Layer = layertext;
                    vt.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                }
                else
                    vt.PenColor = cl2;
                vt.VerJustify = VdConstVerJust.VdTextVerBase;
                vt.HorJustify = VdConstHorJust.VdTextHorRight;
                this.AddFigure(vt);
                if (csJs == 0)
                {
                    //绘制线段
                    double dw2 = Math.Tan(Math.Asin( gk.距离 *scaleH / 184)) * gk.距离*scaleH/2;
                    gPoint pt1 = new gPoint(vdc.Center.x, totalHeight - dw2);
                    vdLine vl = Common.DrawLine(vdc.Center - new gPoint(0,fR), pt1);
                    if (dimLayer != null)
                    {
                        vl.Layer = dimLayer;
                        vl.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                        vl.LineType = Document.LineTypes.FindName("BYLAYER");
                    }
                    else
                        vl.PenColor = cl1;
                    AddFigure(vl);
                    //绘制标注          
                    gPoint pt2 =vl.StartPoint - new gPoint(0,fR);
                    gPoint pt3 = new gPoint(AllWidth / 2, pt2.y);
                    vdDimension vdn = Common.AddHDimension(pt2, pt3, new gPoint(pt2.x/ 2, pt2.y) , gk.距离.ToString(), Document);
                    // Set after creation, so the halved-x text point passed to AddHDimension gives
                    // way to the default text position.
                    vdn.UsingDefaultTextPosition = true;
                    if (dimLayer != null)
                    {
                        vdn.Layer = dimLayer;
                        vdn.PenColor = new vdColor(vdColor.ColorType.ByLayer);
                        vdn.LineType = Document.LineTypes.FindName("BYLAYER");
                    }
                    else
                        vdn.PenColor = cl1;
                    AddFigure(vdn);
                }
            }
        }
    }
}
