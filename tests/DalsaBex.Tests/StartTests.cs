using System.Linq;
using Xunit;
using static DalsaBex.Tests.Ui;

namespace DalsaBex.Tests
{
    public class StartTests
    {
        [Fact]
        public void ExampleBoardIsFoundAndAnswersThePartCodeRequest()
        {
            Start("18EFFF05 FF 00 01 02 40 01 02 03", "wait 18EF05F9 05", "18EFF905 05 00 BC 61 4F");
            Run(() =>
            {
                Assert.True(Pump(3000, () => Traffic().Length >= 3 && Shown(Main.CANFormPntr, "NoErrorsLabel")));
                Assert.Equal(new[] { "18EFFF05 8 FF 00 01 02 40 01 02 03", "18EF05F9 1 05", "18EFF905 5 05 00 BC 61 4F" }, Traffic().Take(3));
                Assert.True(Shown(Main.CANFormPntr, "InterfaceOKLabel"));
                Assert.True(Shown(Main.CANFormPntr, "NoErrorsLabel"));
                Assert.Equal("1234-5679[5]", DynaClass.FormArray[5].Text);
            });
        }
    }
}
