using System.Collections.Generic;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace 数据结构
{
    /// <summary>
    /// A template drawing whose labels are computed: HDataSet links figures of Document to
    /// VBScript expressions over the template's parameters and the product's 参数值.
    /// </summary>
    public class 扩充哑图
    {
        CalculateExpress calculator = new CalculateExpress();
        List<string> canshuzhi = new List<string>();
        可计算哑图数据 hDataSet = new 可计算哑图数据();

        public vdDocument Document { get; set; }

        /// <summary>VBScript assignments such as R0=7000 or clxh="Q235".</summary>
        public List<string> 参数值
        {
            get { return canshuzhi; }
        }

        public 可计算哑图数据 HDataSet
        {
            get { return hDataSet; }
        }

        /// <summary>
        /// Registers the section areas, so that JieMianji("规格") gives them after the next
        /// Update. Null means no materials.
        /// </summary>
        public void AddJieMianji(DBDataDataSet db)
        {
            calculator.ClearCaiLiao();
            if (db == null)
                return;
            foreach (DBDataDataSet.工字钢Row row in db.工字钢.Rows)
                calculator.AddCaiLiaoJieMianJi(row.规格, row.截面积);
            foreach (DBDataDataSet.角钢Row row in db.角钢.Rows)
                calculator.AddCaiLiaoJieMianJi(row.规格, row.截面积);
        }

        /// <summary>
        /// Sets the template's defaults, then 参数值, and writes each linked expression's result
        /// into its text or dimension. A figure whose expression fails keeps its text.
        /// </summary>
        public void Update()
        {
            calculator.Reset();
            foreach (可计算哑图数据.ParamsTableRow row in hDataSet.ParamsTable.Rows)
            {
                double number;
                string value = row.ParamValue;
                if (!double.TryParse(value, out number))
                    value = "\"" + value.Replace("\"", "\"\"") + "\"";
                calculator.SetVar(row.ParamName + "=" + value);
            }
            foreach (string line in canshuzhi)
                calculator.SetVar(line);
            if (Document == null)
                return;
            foreach (可计算哑图数据.HandleTableRow row in hDataSet.HandleTable.Rows)
            {
                object result;
                vdFigure figure = Document.FindFromHandle(row.Handle);
                if (figure == null || !calculator.CalExpress(row.Express, out result))
                    continue;
                if (figure is vdText)
                    (figure as vdText).TextString = result.ToString();
                else if (figure is vdDimension)
                    (figure as vdDimension).dimText = result.ToString();
            }
        }
    }
}
