/*
 * Checks the dongle calls with no dongle present: CheckDog and xyDogClass report fixed error
 * texts, while product queries still return numbers.
 */
using Xunit;
using 数据结构;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace 大储出图.Tests
{
    public class DongleTests
    {
        [Fact]
        public void CheckDogRefusesWithTheLibrarysText()
        {
            string error = "";
            Assert.False(CommonOperation.CheckDog(ref error));
            Assert.Equal("未找到加密狗", error);
        }

        [Fact]
        public void XyDogAnswersNoProductId()
        {
            foreach (int id in new[] { 2, 0, 65535 })
                Assert.Equal("加密狗无效！", new xyDogClass(id).CheckVaild());
            xyDogClass dog = new xyDogClass();
            // Only the low 16 bits of the returned number are compared.
            Assert.Equal(2, long.Parse(dog.GetProductFunct()) & 0xFFFF);
            Assert.Equal(2, long.Parse(dog.GetProductModule()) & 0xFFFF);
            dog.ExitApplication();
        }
    }
}
