/*
 * Loads product templates from .vdml files into a form's drawing through LoadDoc, then updates the
 * products and checks the drawing they produce. Labels are found by entity handles saved in the
 * templates, so these tests rely on those handles staying fixed. Other cases check the companion
 * entities and material bill a roof adds, the layer and text style settings, the material types
 * taken from the stair template, reopening a drawing after binary serialization, and how 扩充哑图
 * treats broken expressions and unknown materials.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using Xunit;
using 数据结构;
using 自定义实体;
using static 大储出图.Tests.Helpers;

namespace 大储出图.Tests
{
    public class TemplateTests
    {
        static DBDataDataSet Db()
        {
            DBDataDataSet db = new DBDataDataSet();
            // The data set is read from DBData.xml in the test program's startup folder.
            db.ReadXml(Application.StartupPath + @"\DBData.xml");
            return db;
        }

        static vdDocument Document(Form form)
        {
            // Takes the form's first control, so the form must hold the drawing control at index
            // 0.
            return ((VectorDraw.Professional.Control.VectorDrawBaseControl)form.Controls[0]).ActiveDocument;
        }

        /// <summary>Loads the product's template into a form's drawing, as a caller does.</summary>
        static vdDocument Loaded(OPClass product, string template)
        {
            Form form = FormWithDrawing();
            // Here the form is set first and the template loaded after it; the reverse order is
            // checked further down.
            product.窗体 = form;
            product.LoadDoc(DataPath(template));
            return Document(form);
        }

        [Fact]
        public void RoofLabelsFollowItsValues()
        {
            大储罐顶 roof = new 大储罐顶();
            roof.DataDB = Db();
            vdDocument doc = Loaded(roof, "大储罐顶.vdml");
            roof.Update();
            vdText diameter = (vdText)doc.FindFromHandle(6);
            Assert.Equal("罐内直径 14000", diameter.TextString);
            Assert.Equal("SR16800", ((vdDimension)doc.FindFromHandle(8)).dimText);

            roof.罐内直径 = 15000;
            roof.Update();
            // The same text entity is rewritten in place, so the reference taken before the change
            // shows the new diameter.
            Assert.Equal("罐内直径 15000", diameter.TextString);
        }

        [Fact]
        public void RoofCreatesItsCompanionsAndWeighsItsBill()
        {
            大储罐顶 roof = new 大储罐顶();
            // The entity collection is taken before Update, which adds the companions and the bill
            // to it.
            var entities = Loaded(roof, "大储罐顶.vdml").ActionLayout.Entities;
            roof.Update();
            Assert.Single(entities.OfType<大储罐顶瓜皮板>());
            Assert.Single(entities.OfType<大储罐顶肋>());
            Assert.Single(entities.OfType<大储罐顶切面>());
            材料表 bill = entities.OfType<材料表>().Single();
            Assert.Equal(4, bill.材料组.Count);
            Assert.NotEmpty(bill.Figures);
            double sum = bill.材料组.Sum(c => double.Parse(c.总重));
            // The total may differ from the sum of the rows' 总重 by up to 2 either way. For
            // example, rows summing to 1000.4 allow a total from 998.4 to 1002.4.
            Assert.InRange(roof.获取总重, sum - 2, sum + 2);
            Assert.True(roof.获取总重 > 0);
        }

        [Fact]
        public void TemplateTakesTheSettingsOfTheCfgFiles()
        {
            vdDocument doc = Loaded(new 大储罐顶(), "大储罐顶.vdml");
            var dims = doc.Layers.FindName("标注");
            Assert.Equal(System.Drawing.Color.Lime.ToArgb(), dims.PenColor.SystemColor.ToArgb());
            Assert.Equal(18, (int)dims.LineWeight);
            Assert.Equal("CONTINUOUS", dims.LineType.Name);
            var chinese = doc.TextStyles.FindName("中文");
            Assert.Equal("simsun.ttf", chinese.FontFile);
            Assert.Equal(3.5, chinese.Height);
            Assert.Equal(0.8, chinese.WidthFactor);
        }

        [Fact]
        public void StairTakesTheTemplatesMaterialTypes()
        {
            大储盘梯 stair = new 大储盘梯();
            stair.DataDB = Db();
            vdDocument doc = Loaded(stair, "大储盘梯.vdml");
            stair.Update();
            // 材料型号 is keyed by the short parameter names that the template defines.
            Assert.Equal("I20a", stair.材料型号["lzxh"]);
            Assert.Equal("Q235", stair.材料型号["lz"]);
            Assert.Equal("L75x6", stair.材料型号["fsxh"]);
            Assert.Equal("立柱截面积 35.578", ((vdText)doc.FindFromHandle(7)).TextString);
            Assert.Equal("650", ((vdDimension)doc.FindFromHandle(8)).dimText);

            stair.罐壁总高 = 12000;
            stair.Update();
            Assert.Equal("罐壁总高 12000", ((vdText)doc.FindFromHandle(6)).TextString);
        }

        [Fact]
        public void DrawingLoadedBeforeTheFormOpensWhenTheFormIsSet()
        {
            大储罐顶 roof = new 大储罐顶();
            roof.LoadDoc(DataPath("大储罐顶.vdml"));
            Form form = FormWithDrawing();
            roof.窗体 = form;
            // Setting 窗体 after LoadDoc still places the drawing in the form.
            Assert.NotNull(Document(form).FindFromHandle(6));

            // A product read back from a stream reopens its drawing when given a form.
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            var stream = new System.IO.MemoryStream();
            formatter.Serialize(stream, roof);
            stream.Position = 0;
            大储罐顶 read = (大储罐顶)formatter.Deserialize(stream);
            form = FormWithDrawing();
            read.窗体 = form;
            Assert.NotNull(Document(form).FindFromHandle(6));
        }

        [Fact]
        public void FailedExpressionsAndMissingMaterialsLeaveTheirRules()
        {
            vdDocument doc = new vdDocument();
            vdText text = new vdText { TextString = "as drawn" };
            vdText area = new vdText();
            doc.ActionLayout.Entities.AddItem(text);
            doc.ActionLayout.Entities.AddItem(area);
            扩充哑图 yt = new 扩充哑图 { Document = doc };
            yt.HDataSet.ParamsTable.Rows.Add("clxh", "I20a", "材料表 型号");
            yt.HDataSet.ParamsTable.Rows.Add("h", "3", "");
            // HandleTable maps an entity handle to an expression over the ParamsTable names.
            // "h*(2" does not parse, so that text keeps its drawn string.
            yt.HDataSet.HandleTable.Rows.Add(text.Handle, "h*(2");
            yt.HDataSet.HandleTable.Rows.Add(area.Handle, "JieMianji(clxh) + h");
            yt.AddJieMianji(null);
            yt.Update();
            Assert.Equal("as drawn", text.TextString);
            // With no data set, the result is h alone, 3, so JieMianji(clxh) contributes nothing.
            Assert.Equal("3", area.TextString);

            yt.AddJieMianji(Db());
            // 参数值 overrides h to 1. With the data set, I20a gives 35.578, so the label reads
            // 35.578 + 1 = 36.578.
            yt.参数值.Add("h=1");
            yt.Update();
            Assert.Equal("36.578", area.TextString);
        }
    }
}
