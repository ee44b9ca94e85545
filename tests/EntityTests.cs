/*
 * Each custom entity from 自定义实体 is drawn with Helpers.Drawn, and the test then inspects its
 * Figures. The checks cover the texts and dimension texts produced, the counts of lines, arcs,
 * circles, hatched polylines and dimensions, and the layers or colours these figures use. A
 * document made with DocWithLayers carries the template's layers, while a bare vdDocument has
 * none, and several tests compare output under the two.
 */
using System;
using System.Drawing;
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using Xunit;
using 自定义实体;
using static 大储出图.Tests.Helpers;

namespace 大储出图.Tests
{
    public class EntityTests
    {
        /// <summary>
        /// Builds a 管口 from the given 符号, 位置, 距离 and 方位角, with 公称尺寸 defaulting to "100".
        /// </summary>
        static 管口 Nozzle(string fuhao, string weizhi, double juli, double fangweijiao, string size = "100")
        {
            return new 管口 { 符号 = fuhao, 位置 = weizhi, 距离 = juli, 方位角 = fangweijiao, 公称尺寸 = size };
        }

        [Fact]
        public void NozzleTableDrawsARowForEachNozzle()
        {
            管口表 table = new 管口表();
            // A 符号 of "N1;A" shows up as the separate texts N1 and A.
            table.管口组.Add(Nozzle("N1;A", "罐壁", 500, 90));
            table.管口组.Add(Nozzle("N2", "罐顶", 0, 0));
            vdDocument doc = DocWithLayers();
            Drawn(table, doc);
            Assert.Contains("管口表         LIST OF NOZZLE", Texts(table));
            Assert.Contains("N1", Texts(table));
            Assert.Contains("A", Texts(table));
            Assert.Contains("N2", Texts(table));
            Assert.Equal(9 * 4, table.Height);
            // With the template document, every figure of the table lands on the 文字 layer.
            Assert.All(table.Figures, f => Assert.Same(doc.Layers.FindName("文字"), f.Layer));
        }

        static 材料表 Bill(vdDocument doc)
        {
            材料表 bill = new 材料表();
            bill.材料组.Add(new 材料表.材料("图1,罐顶板,30,Q235,120,3600,,"));
            // The third field of this line has a trailing space.
            bill.材料组.Add(new 材料表.材料("图2,中心顶板,1 ,Q235,99,270,,"));
            return Drawn(bill, doc);
        }

        [Fact]
        public void BillDrawsItsRowsOnLayersOrInFixedColours()
        {
            // In a bare document the bill's lines come out red and its texts yellow; with
            // DocWithLayers the lines move to the 粗实线 layer.
            材料表 bill = Bill(new vdDocument());
            var texts = Texts(bill);
            Assert.Contains("罐顶板", texts);
            Assert.Contains("120", texts);
            // The fifth field is drawn for the first row (120) but not for the second (99), whose
            // sixth field 270 still appears.
            Assert.DoesNotContain("99", texts);
            Assert.Contains("270", texts);
            Assert.All(bill.Figures.OfType<vdLine>(), l => Assert.Equal(Color.Red, l.PenColor.SystemColor));
            Assert.All(bill.Figures.OfType<vdText>(), t => Assert.Equal(Color.Yellow, t.PenColor.SystemColor));

            vdDocument doc = DocWithLayers();
            bill = Bill(doc);
            Assert.All(bill.Figures.OfType<vdLine>(), l => Assert.Same(doc.Layers.FindName("粗实线"), l.Layer));
        }

        [Fact]
        public void RibsAreLabelledFromTheRealSphere()
        {
            // A default 大储罐顶肋 is drawn with no properties set, so the labels and 6 * 3 arcs
            // checked below come from its defaults.
            大储罐顶肋 ribs = Drawn(new 大储罐顶肋(), DocWithLayers());
            var texts = Texts(ribs);
            Assert.Contains("R2112", texts);
            Assert.Contains("499", texts);
            Assert.Contains("80", texts);
            Assert.Equal(6 * 3, ribs.Figures.OfType<vdArc>().Count());
        }

        [Fact]
        public void PanelsArePlacedAtTheOriginOnlyWithADocument()
        {
            大储罐顶瓜皮板 panels = new 大储罐顶瓜皮板 { 瓜皮板个数 = 12, Origin = new gPoint(10, 20) };
            // Update on an entity not yet in a document draws nothing; once Drawn adds it to one,
            // the 12 panels give 24 lines.
            panels.Update();
            Assert.Empty(panels.Figures);

            Drawn(panels, new vdDocument());
            Assert.Equal(24, panels.Figures.OfType<vdLine>().Count());
            // Every circle is centred on Origin (10, 20), and the first seam starts directly above
            // it at y = 20 + 14.3472, checked to 6 decimals.
            Assert.All(panels.Figures.OfType<vdCircle>(), c => Assert.Equal(new[] { 10.0, 20.0 }, new[] { c.Center.x, c.Center.y }));
            vdLine seam = panels.Figures.OfType<vdLine>().First();
            Assert.Equal(10, seam.StartPoint.x, 6);
            Assert.Equal(20 + 14.3472, seam.StartPoint.y, 6);
        }

        [Fact]
        public void ShellCoursesAreDrawnBetweenTheScaleAndTheLastEntry()
        {
            大储罐壁分段 courses = new 大储罐壁分段();
            // Each entry is three fields split by semicolons; with only these two entries nothing
            // is drawn.
            courses.分带.AddRange(new[] { "16;16;Q235", "2000;12;Q235" });
            Drawn(courses, DocWithLayers());
            Assert.Empty(courses.Figures);

            courses.分带.AddRange(new[] { "2000;10;Q235", "0;0;Q235" });
            // Update is called again after two more entries are added. It yields four hatched
            // polylines, and the first and third differ in hatch angle.
            courses.Update();
            var texts = Texts(courses);
            Assert.Contains("12", texts);
            Assert.Contains("10", texts);
            Assert.Contains("2000", texts);
            Assert.Contains("2-2", texts);
            Assert.Contains("2-3", texts);
            var hatches = courses.Figures.OfType<vdPolyline>().Where(p => p.HatchProperties != null).ToList();
            Assert.Equal(4, hatches.Count);
            Assert.NotEqual(hatches[0].HatchProperties.HatchAngle, hatches[2].HatchProperties.HatchAngle);
        }

        [Fact]
        public void ShellDevelopmentNumbersItsBands()
        {
            大储罐壁展开 shell = new 大储罐壁展开();
            shell.分带.AddRange(new[] { "2000;10;Q235", "2000;8;Q235", "2000;6;Q235" });
            Drawn(shell, new vdDocument());
            var texts = Texts(shell);
            // Three 分带 entries give a 2-1 label with S=10 and 周长=44014, a 2-4 label, an L and
            // exactly two 1/3L marks.
            Assert.Contains("2-1  S=10  周长=44014", texts);
            Assert.Contains("2-4", texts);
            Assert.Contains("L", texts);
            Assert.Equal(2, texts.Count(t => t == "1/3L"));

            // Setting 内直径 alone, with no Update call, is enough for Figures to carry the new 周长
            // text.
            shell.内直径 = 20000;
            Assert.Contains("2-1  S=10  周长=62863", Texts(shell));
        }

        [Fact]
        public void TopViewGroupsNozzlesAtOneBearing()
        {
            大储装配管口顶视图 top = new 大储装配管口顶视图();
            top.管口组.Add(Nozzle("N1", "罐壁", 500, 90));
            top.管口组.Add(Nozzle("N2", "罐壁", 800, 90));
            top.管口组.Add(Nozzle("N3", "罐顶", 350, 45));
            top.管口组.Add(Nozzle("N4", "罐顶", 0, 0, "600"));
            top.管口组.Add(Nozzle("N5", "其他", 0, 0));
            Drawn(top, new vdDocument());
            var texts = Texts(top);
            // N1 and N2 share the 90° bearing but get one 90° label, and the 其他 nozzle N5 is left
            // out.
            Assert.Equal(1, texts.Count(t => t == "90°"));
            Assert.Contains("45°", texts);
            Assert.DoesNotContain("N5", texts);
            var circles = top.Figures.OfType<vdCircle>().Select(c => c.Radius).ToList();
            // Assert.Contains compares doubles exactly, so one radius must equal 92.83333 / 1400 *
            // 100 and another must equal 2.5.
            Assert.Contains(92.83333 / 1400 * 100, circles);
            Assert.Contains(2.5, circles);
        }

        [Fact]
        public void SideViewDrawsFirstBandNozzlesFacingTheViewer()
        {
            大储装配管口侧视图 side = new 大储装配管口侧视图();
            // N1 and N2 share 距离 50 and differ in bearing; only N1 at 180° is labelled, while N3
            // at 0° with 距离 500 is labelled too.
            side.管口组.Add(Nozzle("N1", "罐壁", 50, 180));
            side.管口组.Add(Nozzle("N2", "罐壁", 50, 0));
            side.管口组.Add(Nozzle("N3", "罐壁", 500, 0));
            side.管口组.Add(Nozzle("N4", "罐顶", 3500, 30));
            Drawn(side, DocWithLayers());
            var texts = Texts(side);
            Assert.Contains("N1", texts);
            Assert.DoesNotContain("N2", texts);
            Assert.Contains("N3", texts);
            Assert.Contains("N4", texts);
            Assert.Contains("3500", texts);
            // The side view holds exactly three dimensions, and 3500 appears among its texts or
            // dimension texts.
            Assert.Equal(3, side.Figures.OfType<vdDimension>().Count());
        }
    }
}
