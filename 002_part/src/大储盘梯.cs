/*
 * Holds the numeric parameters of a 盘梯 part, with defaults, and exposes each one through a
 * property. UpdateHandleData appends them to calYT.参数值 as name=value strings, then adds the
 * entries of clxh with their values in quotes. DocumentChanged fills clxh from rows of
 * calYT.HDataSet.ParamsTable, so those entries appear in the parameter list only after it has run.
 */
using System;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Serialize;

namespace 自定义实体
{
	[Serializable()]
    public class 大储盘梯: 数据结构.OPClass
    {
	    double h1=9000;
	    double t1 = 10.0;
	    double tn = 5.0;
	    double b = 650.0;
	    double ntc = 200.0;
	    double l = 820.0;
	    double jhz = 4.0;
	    double jhy = 5.0;
	    double pta = 710.0;
	    double ln = 250.0;

	    /// <summary>
	    /// Parameter name mapped to value; filled by DocumentChanged and returned by 材料型号.
	    /// </summary>
	    System.Collections.Hashtable clxh = new System.Collections.Hashtable();

	    public 大储盘梯()
	    {
	    }

	    protected override void UpdateHandleData()
	    {
	        base.UpdateHandleData();
	        calYT.参数值.Add("h1=" + h1.ToString());
	        calYT.参数值.Add("t1=" + t1.ToString());
	        calYT.参数值.Add("tn=" + tn.ToString());
	        calYT.参数值.Add("b=" + b.ToString());
	        // The value of ntc is written under the name tc, not ntc.
	        calYT.参数值.Add("tc=" + ntc.ToString());
	        calYT.参数值.Add("l=" + l.ToString());
	        calYT.参数值.Add("jhz=" + jhz.ToString());
	        calYT.参数值.Add("jhy=" + jhy.ToString());
	        calYT.参数值.Add("pta=" + pta.ToString());
	        calYT.参数值.Add("ln=" + ln.ToString());
            foreach (System.Collections.DictionaryEntry d in clxh)
            {
                // Values are quoted: a key abcxh with value X is written as abcxh="X".
                calYT.参数值.Add(d.Key.ToString() + "=\"" + d.Value.ToString() + "\"");
            }
        }

        protected override void DocumentChanged()
        {
            base.DocumentChanged();

            // LIKE filter: ParamDesc starts with 材料表 and ParamName ends with xh.
            String s = "ParamDesc like '材料表%' and ParamName like '%xh'";
            System.Data.DataView dv = new System.Data.DataView(calYT.HDataSet.ParamsTable, s, "", System.Data.DataViewRowState.CurrentRows);
            
            foreach (System.Data.DataRowView drv in dv)
            {
                数据结构.可计算哑图数据.ParamsTableRow pr = drv.Row as 数据结构.可计算哑图数据.ParamsTableRow;
                // A name already in the table is skipped, so its first value is kept and later
                // table values do not overwrite it.
                if (!clxh.Contains(pr.ParamName))
                {
                    clxh[pr.ParamName] = pr.ParamValue;
                    // Dropping the last two characters removes the xh suffix the filter matched,
                    // so abcxh looks up abc, and that row's value is stored under abc too.
                    pr = calYT.HDataSet.ParamsTable.FindByParamName(pr.ParamName.Substring(0, pr.ParamName.Length - 2));
                    clxh[pr.ParamName] = pr.ParamValue;
                }
            }
	    }

        public double 罐壁总高
        {
            set { h1 = value; }
            get { return h1; }
        }

        public double 第一带壁厚
        {
	        set {t1 = value;}
	        get	{ return t1;	}
        }

        public double 最顶层壁厚
        {
            set { tn = value; }
            get { return tn; }
        }

        public double 盘梯宽度
        {
		    set { b = value; }
		    get { return b; }
	    }
	    
	    public double 盘梯与罐壁的距离
        {
		    set { ntc = value; }
		    get { return ntc; }
	    }
	    
	    public double 端部至壁内表面
        {
		    set { l = value; }
		    get { return l; }
	    }
	    
	    public double 左图件号
        {
		    set { jhz = value; }
		    get { return jhz; }
	    }
	    
	    public double 右图件号
        {
		    set { jhy = value; }
		    get { return jhy; }
	    }
	    
	    public double 罐顶平台宽度
        {
		    set { pta = value; }
		    get { return pta; }
	    }

	    public double 踏步间距
        {
		    set { ln = value; }
		    get { return ln; }
	    }
	    
	    public System.Collections.Hashtable 材料型号
        {
		    get { return clxh; }
	    }

    }
}
