/*
 * Draws a 大储罐顶切面 and checks that its lines and labels follow 曲率半径 and 肋间距. By default it has 12
 * lines and an SR16800 label. After Update with 肋间距 2200 and 曲率半径 20000, it has 6 lines, an
 * SR20000 label and a larger arc.
 */
using System.Linq;
using VectorDraw.Professional.vdFigures;
using Xunit;
using 自定义实体;

namespace 大储出图.Tests
{
    public class SectionTests
    {
        [Fact]
        public void SectionFollowsRadiusAndRibSpacing()
        {
            大储罐顶切面 section = Helpers.Drawn(new 大储罐顶切面(), Helpers.DocWithLayers());
            Assert.Equal(12, section.Figures.OfType<vdLine>().Count());
            Assert.Contains("SR16800", Helpers.Texts(section));
            Assert.Contains("Φ15320", Helpers.Texts(section));
            Assert.Contains("Φ2000", Helpers.Texts(section));
            double radius = section.Figures.OfType<vdArc>().First().Radius;

            section.肋间距 = 2200;
            section.曲率半径 = 20000;
            section.Update();
            Assert.Equal(6, section.Figures.OfType<vdLine>().Count());
            Assert.Contains("SR20000", Helpers.Texts(section));
            Assert.True(section.Figures.OfType<vdArc>().First().Radius > radius);
        }
    }
}
