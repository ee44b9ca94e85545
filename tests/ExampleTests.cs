/*
 * Opens 示例窗体 and checks that it holds one 接管设置 control. It also checks that its title shows the 罐顶
 * total weight rounded to a whole number, and that the weight is above zero.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace 大储出图.Tests
{
    public class ExampleTests
    {
        [Fact]
        public void ExampleFormShowsTheRoofWithItsWeight()
        {
            // The using block disposes the shown form when the test ends.
            using (示例窗体 form = new 示例窗体())
            {
                form.Show();
                Assert.Single(form.Controls.OfType<接管设置>());
                Assert.Equal("大储罐顶  总重 " + form.罐顶.获取总重.ToString("#0") + " kg", form.Text);
                Assert.True(form.罐顶.获取总重 > 0);
            }
        }
    }
}
