/*
 * Saves a 材料表 with three rows to a temporary vdml file and reopens it into a fresh vdDocument. It
 * then checks that rows, width, origin and layers come back, including fields that contain commas.
 */
using System.IO;
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using Xunit;
using 自定义实体;

namespace 大储出图.Tests
{
    public class DocumentTests
    {
        [Fact]
        public void BillRowsComeBackWhenTheDocumentIsOpenedAgain()
        {
            vdDocument doc = Helpers.DocWithLayers();
            材料表 bill = new 材料表 { 宽 = 140, Origin = new gPoint(5, 6) };
            bill.材料组.Add(new 材料表.材料("图1,罐顶板,30,Q235,120,3600,,"));
            bill.材料组.Add(new 材料表.材料(",连接板  8,155,Q235,0.603,93.5,,"));
            // Its 名称 and 备注 contain commas and a percent sign, and the checks below confirm they
            // survive saving.
            bill.材料组.Add(new 材料表.材料 { 名称 = "垫板 100,50%", 数量 = "2", 备注 = "见图1,2" });
            bill.SetUnRegisterDocument(doc);
            bill.setDocumentDefaults();
            doc.ActionLayout.Entities.AddItem(bill);
            string path = Path.Combine(Path.GetTempPath(), "bill-" + System.Guid.NewGuid() + ".vdml");
            doc.SaveAs(path);

            vdDocument opened = new vdDocument();
            opened.Open(path);
            // The temp file is removed as soon as it is opened, and everything after works on the
            // opened document.
            File.Delete(path);
            // The handle taken before saving finds the entity again in the reopened document.
            材料表 read = (材料表)opened.FindFromHandle(bill.Handle);
            Assert.Equal(bill.材料组.Select(c => c.ToString()), read.材料组.Select(c => c.ToString()));
            Assert.Equal("垫板 100,50%", read.材料组[2].名称);
            Assert.Equal("见图1,2", read.材料组[2].备注);
            Assert.Equal(140, read.宽);
            Assert.Equal(5, read.Origin.x);
            Assert.Equal(6, read.Origin.y);
            // The bill's layer must be the reopened document's own layer 0 object, not just a
            // layer with the same name.
            Assert.Same(opened.Layers.FindName("0"), read.Layer);
            Assert.NotNull(opened.Layers.FindName("粗实线"));
        }
    }
}
