/*
 * Holds two section-steel tables of the same shape, built from one generic base. Each table keeps
 * 规格 as its primary key and hands out rows of its own class. The constructor names the tables 工字钢
 * and 角钢 and adds both, so ReadXml can match rows by table name. FindBy规格 returns a typed row, or
 * null when no row has that 规格.
 */
using System;
using System.Data;

namespace 数据结构
{
    /// <summary>
    /// Section steel tables, read from DBData.xml with ReadXml: each row is a 规格 (the key) and
    /// its 截面积 in cm².
    /// </summary>
    public class DBDataDataSet : DataSet
    {
        public DBDataDataSet()
        {
            DataSetName = "DBDataDataSet";
            工字钢 = new 工字钢DataTable();
            角钢 = new 角钢DataTable();
            Tables.Add(工字钢);
            Tables.Add(角钢);
        }

        public 工字钢DataTable 工字钢 { get; private set; }
        public 角钢DataTable 角钢 { get; private set; }

        public abstract class 型钢DataTable<TRow> : DataTable where TRow : 型钢Row
        {
            protected 型钢DataTable(string name) : base(name)
            {
                DataColumn key = Columns.Add("规格", typeof(string));
                Columns.Add("截面积", typeof(double));
                // The key lets Rows.Find work and rejects a repeated 规格. Because CaseSensitive is
                // false by default, keys that differ only in letter case also clash.
                PrimaryKey = new DataColumn[] { key };
            }
            public TRow FindBy规格(string 规格)
            {
                return (TRow)Rows.Find(规格);
            }
            /// <summary>
            /// GetRowType and each subclass's NewRowFromBuilder must name the same row class, or
            /// the cast in FindBy规格 fails.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(TRow);
            }
        }

        public class 型钢Row : DataRow
        {
            internal 型钢Row(DataRowBuilder builder) : base(builder) { }
            public string 规格 { get { return (string)this["规格"]; } }
            /// <summary>
            /// Casting throws on a row whose 截面积 is DBNull.
            /// </summary>
            public double 截面积 { get { return (double)this["截面积"]; } }
        }

        public class 工字钢DataTable : 型钢DataTable<工字钢Row>
        {
            public 工字钢DataTable() : base("工字钢") { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new 工字钢Row(builder);
            }
        }

        public class 工字钢Row : 型钢Row
        {
            internal 工字钢Row(DataRowBuilder builder) : base(builder) { }
        }

        public class 角钢DataTable : 型钢DataTable<角钢Row>
        {
            public 角钢DataTable() : base("角钢") { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new 角钢Row(builder);
            }
        }

        public class 角钢Row : 型钢Row
        {
            internal 角钢Row(DataRowBuilder builder) : base(builder) { }
        }
    }
}
