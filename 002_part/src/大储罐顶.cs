/*
 * Computes a tank-roof part and keeps up to four companion figures on the document's active layout
 * in step with it: a 材料表, a 大储罐顶瓜皮板 and, for a 拱顶 roof with ribs, a 大储罐顶肋 and a 大储罐顶切面.
 * DocumentChanged finds these figures or creates any that are missing. UpdateFigures then copies
 * this object's parameters and the values D, tc, SR and th into them, calls Update on each, and
 * rebuilds the material rows with their weights. UpdateHandleData publishes a subset of the
 * parameters to calYT.参数值.
 */
using System;
using System.Resources;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using 数据结构;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;


namespace 自定义实体
{
    [Serializable]
    public class 大储罐顶:数据结构.OPClass
    {
	    /// <summary>
	    /// The companion figures belong to the document and are kept out of serialization, so
	    /// DocumentChanged looks them up again.
	    /// </summary>
	    [NonSerialized()]
	    大储罐顶切面 qiemian = null;
	    [NonSerialized()]
	    大储罐顶肋 lei = null;
	    [NonSerialized()]
	    大储罐顶瓜皮板 ding = null;
	    [NonSerialized()]
	    材料表 cailiaobiao = null;

	    double arcspace = 1100;
	    double InnerDia = 2000;
	    double Hrib = 60;
	    double RepLen = 60;
     
	    double ntop = 30;
	    string dingxingshi = "拱顶";
	    string dbcl = "";

	    //肋, 连接板
	    FDInfo flei = new FDInfo("1", "1");
	    FDInfo flianjieban = new FDInfo("1", "1");
     
	    public 大储罐顶()
	    {
	    }

	    public double 肋间距
	    {
		    set { arcspace = value; }
		    get { return arcspace; }
	    }

	    /// <summary>
	    /// A 肋间距 of zero or less turns off the rib figures and the rib rows of the material table.
	    /// </summary>
	    public bool 是否带肋
	    {
		    get { return (arcspace > 0); }
	    }

	    public double 中心孔直径
	    {
		    set { InnerDia = value; }
		    get { return InnerDia; }
	    }

	    public string 顶形式
	    {
		    set { dingxingshi = value; }
		    get { return dingxingshi; }
	    }

	    public double 肋高
	    {
		    set { Hrib = value; }
		    get { return Hrib; }
	    }
	    public double 搭接量
	    {
		    set { RepLen = value; }
		    get { return RepLen; }
	    }
	    public double 瓜皮板个数
	    {
		    set { ntop = value; }
		    get { return ntop; }
	    }

	    public string 顶板材料
	    {
		    set { dbcl = value; }
		    get { return dbcl; }
	    }

	    public FDInfo 肋
	    {
		    // Only Content is copied, so the FDInfo instance returned by get stays the same object
		    // after a set.
		    set { flei.Content = value.Content; }
		    get { return flei; }
	    }
     
	    public FDInfo 连接板
	    {
		    set { flianjieban.Content = value.Content; }
		    get { return flianjieban; }
	    }

	    protected override void  DocumentChanged()
	    {
            base.DocumentChanged();
            if (this.document != null)
            {
                qiemian = null;
                lei = null;
                ding = null;
                cailiaobiao = null;
                // If several entities of one type exist, the last one in the collection is used.
                foreach (vdFigure e in this.document.ActionLayout.Entities)
                {
                    if (e is 材料表)
                        cailiaobiao = e as 材料表;
                    if (e is 大储罐顶瓜皮板)
                        ding = e as 大储罐顶瓜皮板;
                    if (e is 大储罐顶肋)
                        lei = e as 大储罐顶肋;
                    if (e is 大储罐顶切面)
                        qiemian = e as 大储罐顶切面;
                }
                // delta is (1785.26777368, 2601.9827536), so the 瓜皮板 origin below comes out at
                // exactly (145, 160), and the other figures keep their positions relative to it.
                gPoint delta = new gPoint(145.0, 160.0) - new gPoint(-1640.26777368, -2441.9827536);
                
		        if ( cailiaobiao == null )
		        {
                    cailiaobiao = new 材料表();
                    cailiaobiao.SetUnRegisterDocument(document);
                    cailiaobiao.setDocumentDefaults();
                    cailiaobiao.宽 = 140;
                    cailiaobiao.Origin = new gPoint(-1200, -2551) + delta +new gPoint(80.8,23);
                    document.ActionLayout.Entities.AddItem(cailiaobiao);
		        }
		        if (ding == null)
		        {
			        ding = new 大储罐顶瓜皮板();
                    ding.SetUnRegisterDocument(document);
			        ding.setDocumentDefaults();
			        ding.Origin = new gPoint(-1640.26777368, -2441.9827536) + delta;
			        document.ActionLayout.Entities.AddItem(ding);
		        }
		        // Rib and section figures are created only for a 拱顶 roof with ribs; one that
		        // already exists is kept and still updated even when those conditions no longer
		        // hold.
		        if (lei == null && 顶形式 == "拱顶" && 是否带肋)
		        {
			        lei = new 大储罐顶肋();
                    lei.SetUnRegisterDocument(document);
			        lei.setDocumentDefaults();
			        lei.Origin = new gPoint(-1482.1812244, -2251.9827536) + delta;
			        document.ActionLayout.Entities.AddItem(lei);
		        }
		        if(qiemian == null && 顶形式 == "拱顶" && 是否带肋 )
		        {
			        qiemian = new 大储罐顶切面();
                    qiemian.SetUnRegisterDocument(document);
                    qiemian.setDocumentDefaults();
			        qiemian.Origin = new gPoint(-1480.67969995, -2631.99730477) + delta;
			        document.ActionLayout.Entities.AddItem(qiemian);
		        }
            }
            else
            {
                qiemian = null;
                lei = null;
                ding = null;
                cailiaobiao = null;
                
            }
        }

        protected override void UpdateFigures()
        {
            base.UpdateFigures();

            // Each figure is skipped when DocumentChanged has not set it.
            if (qiemian != null)
	        {
		        qiemian.盖外直径 = D-tc*2;
		        qiemian.中心孔直径 = InnerDia;
		        qiemian.曲率半径 = SR;
		        qiemian.肋间距 = arcspace;
		        qiemian.肋高 = Hrib;
                qiemian.Update();
	        }
	        if ( lei != null )
	        {
		        lei.搭接量 = RepLen;
		        lei.盖外直径 = D-tc*2;
		        lei.瓜皮板个数 = ntop;
		        lei.肋高 = Hrib;
		        lei.肋间距 = arcspace;
		        lei.曲率半径 = SR;
		        lei.中心孔直径 = InnerDia;
                lei.Update();
	        }
	        if (ding != null)
	        {
		        ding.瓜皮板个数 = ntop;
                ding.Update();
	        }
	        // 材料表
	        if( cailiaobiao != null)
	        {
		        zongzhongliang = 0;
		        cailiaobiao.材料组.Clear();
		        材料表.材料 c1 = new 材料表.材料();
		        c1.图号 = "";
		        c1.名称 = "罐顶板  厚度=" + th.ToString();
		        c1.数量 = ntop.ToString();
		        c1.所用材料 = dbcl;
		        double pi=Math.PI;
		        // Each term is a width times a height over two. The width is the circumference
		        // share per plate plus the overlap RepLen, and the height is
		        // SR·tan(asin(radius/SR)). The center-hole term is subtracted from the outer-rim
		        // term.
		        double dan = ( 2.0*pi*(D / 2- tc) / ntop + RepLen)*(SR*Math.Tan(Math.Asin((D/2-tc)/SR)))/2.0 -
			        SR*Math.Tan(Math.Asin(InnerDia/ 2.0/SR)) * ( pi*InnerDia/ ntop + RepLen) / 2;
		        dan = dan * th * 0.00000785;
		        // "#0" rounds the shown weight to a whole number, while zongzhongliang adds the
		        // unrounded value.
		        c1.单重 = dan.ToString("#0");
		        c1.总重 = (dan * ntop).ToString("#0");
		        zongzhongliang += dan * ntop;
		        c1.备注 = "";
		        cailiaobiao.材料组.Add(c1);
		        c1 = new 材料表.材料();
		        c1.图号 = "";
		        c1.名称 = "中心顶板  厚度=" + th.ToString();
		        c1.数量 = "1";
		        c1.所用材料 = dbcl;
		        // Area of a disk of diameter InnerDia + 100. With the default 2000 the radius is
		        // 1050 and the area is about 3,463,606, before thickness and factor are applied.
		        dan = pi * (InnerDia+100.0) / 2.0 * (InnerDia+100.0) / 2.0;
		        dan = dan * th * 0.00000785;
		        // 单重 is left empty here; the table hides 单重 anyway for a row whose 数量 is 1.
		        c1.单重 = "";
		        c1.总重 = dan.ToString("#0");
		        zongzhongliang += dan;
		        c1.备注 = "";
		        cailiaobiao.材料组.Add(c1);

		        if (顶形式 == "拱顶" && 是否带肋)
		        {
			        // o is the angle of one rib spacing on radius SR. r is the angular span from
			        // the center hole, less twice Hrib, out to the outer edge, so n counts rib
			        // rings. With n = 3.4 the loop runs for i = 1, 2 and 3.
			        double dk=0,totalc=0,o=arcspace / SR,r = Math.Asin((D/2-tc)/SR) - Math.Asin(InnerDia/2.0/SR-Hrib*2.0/SR);
			        double n = r/o;
			        for (int i=1;i<n;i++)
			        {
				        double len=2.0*pi*(SR*Math.Sin(Math.Asin(InnerDia/2.0/SR)+i*arcspace/SR))/ntop;
				        // dk is set only at the first ring whose per-plate arc, minus the overlap,
				        // exceeds the spacing. With ntop 30, RepLen 60 and arcspace 1100, that is
				        // a ring circumference above 34,800.
				        if ( dk.Equals(0.0) && (len - RepLen > arcspace))
				        {
					        dk = SR*Math.Tan(Math.Asin(InnerDia/2.0/SR)+i*arcspace/SR);
				        }
				        totalc += len*ntop;
			        }
			        totalc += 2.0*pi*(D/2-tc);
			        // Since tan(atan(x)) is x, aa equals D/2 - tc and bb equals InnerDia/2, and
			        // (aa - bb)·ntop adds one radial length per plate.
			        double aa = SR*Math.Tan(Math.Atan((D / 2 - tc) / SR));
			        double bb = SR*Math.Tan(Math.Atan(InnerDia / 2 / SR));
			        totalc +=(aa-bb)*ntop;
			        if(!dk.Equals(0.0))
			        {
				        totalc += (aa-dk)*ntop ;
			        }
			        c1 = new 材料表.材料();
			        c1.图号 = "";
			        c1.名称 = "加强筋   ";
			        c1.数量 = "全部";
			        c1.所用材料 = flei.CaiLiao;
			        double m;
                    // A Guige that does not parse as a number counts as 1.
                    if (!double.TryParse(flei.Guige, out m))
                        m = 1;
			        dan = totalc;
			        dan *= 0.00000785*m*Hrib;
			        c1.单重 = "";
			        c1.总重 = dan.ToString("#0");
			        zongzhongliang += dan;
			        c1.备注 = "";
			        cailiaobiao.材料组.Add(c1);
			        c1 = new 材料表.材料();
			        c1.图号 = "";
			        c1.名称 = "连接板  " + flianjieban.Guige;
			        // The count is ntop times the whole rib rings, plus 5; with ntop 30 and n =
			        // 3.4 that gives 95.
			        c1.数量 =((ntop*Math.Floor(n) + 5.0)).ToString("#0");
			        c1.所用材料 = flianjieban.CaiLiao;
			        dan = 160.0*Hrib;
			        dan *= th*0.00000785;
			        c1.单重 =dan.ToString("#0.000");
			        c1.总重 = (dan*(ntop*Math.Floor(n)+5.0)).ToString("#0.0");
			        // Parsing the one-decimal 总重 string back makes the running total add the
			        // rounded figure.
			        zongzhongliang += Double.Parse(c1.总重);
			        c1.备注 = "";
			        cailiaobiao.材料组.Add(c1);
		        }
                cailiaobiao.Update();
	        }
        }
        protected override void UpdateHandleData()
        {
	        base.UpdateHandleData();
	        calYT.参数值.Add("dtop=" + InnerDia.ToString());
	        calYT.参数值.Add("overlap=" + RepLen.ToString());
	        calYT.参数值.Add("Hrib=" + Hrib.ToString());
	        calYT.参数值.Add("ntop=" + ntop.ToString());
             // thrib follows the same parse-or-1 rule as the rib weight in UpdateFigures.
             double m;
            if (!double.TryParse(flei.Guige, out m))
                m= 1;
	        calYT.参数值.Add("thrib=" + m.ToString());
        }
    }

}
