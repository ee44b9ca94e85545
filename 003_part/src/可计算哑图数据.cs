/*
 * Defines a typed DataSet of two keyed tables: template parameters by name, and drawing figures by
 * their long handle. Each table overrides GetRowType and NewRowFromBuilder so its rows are the
 * nested row classes. Those row classes expose read-only properties that cast the stored column
 * values. ParamsTable adds FindByParamName for lookup through its key.
 */
using System;
using System.Data;

namespace 数据结构
{
    /// <summary>
    /// A template's data, kept beside the drawing as a .ytd file (ReadXml/WriteXml). ParamsTable
    /// holds the template's parameters with their defaults; HandleTable links a figure of the
    /// drawing, by its handle, to the expression that gives its text.
    /// </summary>
    public class 可计算哑图数据 : DataSet
    {
        public 可计算哑图数据()
        {
            DataSetName = "可计算哑图数据";
            ParamsTable = new ParamsTableDataTable();
            HandleTable = new HandleTableDataTable();
            Tables.Add(ParamsTable);
            Tables.Add(HandleTable);
        }

        public ParamsTableDataTable ParamsTable { get; private set; }
        public HandleTableDataTable HandleTable { get; private set; }

        public class ParamsTableDataTable : DataTable
        {
            public ParamsTableDataTable() : base("ParamsTable")
            {
                DataColumn key = Columns.Add("ParamName", typeof(string));
                Columns.Add("ParamValue", typeof(string));
                // ParamDesc has no typed accessor, so it is read through the row indexer.
                Columns.Add("ParamDesc", typeof(string));
                // The DataSet leaves CaseSensitive false, so FindByParamName("d") also finds a row
                // named "D", and two names that differ only in case break the key.
                PrimaryKey = new DataColumn[] { key };
            }
            public ParamsTableRow FindByParamName(string ParamName)
            {
                // Rows.Find gives null when no row has that name, and the cast passes the null
                // through.
                return (ParamsTableRow)Rows.Find(ParamName);
            }
            protected override Type GetRowType()
            {
                return typeof(ParamsTableRow);
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ParamsTableRow(builder);
            }
        }

        public class ParamsTableRow : DataRow
        {
            internal ParamsTableRow(DataRowBuilder builder) : base(builder) { }
            public string ParamName { get { return (string)this["ParamName"]; } }
            public string ParamValue { get { return (string)this["ParamValue"]; } }
        }

        public class HandleTableDataTable : DataTable
        {
            public HandleTableDataTable() : base("HandleTable")
            {
                // Handle is a long, the same type as a figure's Handle, and the key allows one
                // expression per figure.
                DataColumn key = Columns.Add("Handle", typeof(long));
                Columns.Add("Express", typeof(string));
                PrimaryKey = new DataColumn[] { key };
            }
            protected override Type GetRowType()
            {
                return typeof(HandleTableRow);
            }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new HandleTableRow(builder);
            }
        }

        public class HandleTableRow : DataRow
        {
            internal HandleTableRow(DataRowBuilder builder) : base(builder) { }
            public long Handle { get { return (long)this["Handle"]; } }
            /// <summary>
            /// These casts throw on DBNull, so each row needs both columns filled.
            /// </summary>
            public string Express { get { return (string)this["Express"]; } }
        }
    }
}
