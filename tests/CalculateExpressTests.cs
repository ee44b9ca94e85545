/*
 * Exercises CalculateExpress through CalExpress, SetVar, Reset, AddCaiLiaoJieMianJi and
 * ClearCaiLiao. The tests pin down operator precedence, case in variable names, string quoting,
 * which state survives Reset, and that a failing evaluation returns false.
 */
using Xunit;
using 数据结构;

namespace 大储出图.Tests
{
    public class CalculateExpressTests
    {
        /// <summary>
        /// Fails the test when CalExpress returns false, using the expression as the message, so
        /// each call below both checks success and yields the value.
        /// </summary>
        static object Eval(CalculateExpress calc, string expression)
        {
            object result;
            Assert.True(calc.CalExpress(expression, out result), expression);
            return result;
        }

        [Fact]
        public void HelpersAndVariablesEvaluate()
        {
            CalculateExpress calc = new CalculateExpress();
            // Compared to 9 decimal places, since the arcsine result carries rounding error.
            Assert.Equal(30.0, (double)Eval(calc, "arcsin(0.5)*180/pi"), 9);
            calc.SetVar("h=2");
            // Upper-case H finds the variable set as h, so lookup ignores case.
            Assert.Equal(6.0, Eval(calc, "H*3"));
            // Power binds tighter than unary minus: -2^2 is -4, then 7*(2+0) is 14, giving 10.
            Assert.Equal(10.0, Eval(calc, "-2^2+7*(h+0)"));
            // A doubled quote inside a string value stands for one quote, so clxh holds Q"235, and
            // & joins it with the number 2 as text.
            calc.SetVar("clxh=\"Q\"\"235\"");
            Assert.Equal("Q\"235-2", Eval(calc, "clxh & \"-\" & h"));
            calc.Reset();
            // Built-in functions still work after Reset: 3 + 0 + 1 - 1 gives 3.
            Assert.Equal(3.0, Eval(calc, "Int(Abs(-3.7)) + Sqr(0) + Cos(0) - 1"));
        }

        [Fact]
        public void JieMianjiKnowsTheMaterialsAddedBeforeTheLastReset()
        {
            CalculateExpress calc = new CalculateExpress();
            calc.AddCaiLiaoJieMianJi("I20a", 35.578);
            // A material added after the last Reset reads as 0 until Reset runs again; unknown
            // names also read 0.
            Assert.Equal(0.0, Eval(calc, "JieMianji(\"I20a\")"));
            calc.Reset();
            Assert.Equal(35.578, Eval(calc, "JieMianji(\"I20a\")"));
            Assert.Equal(0.0, Eval(calc, "JieMianji(\"I22a\")"));
            calc.ClearCaiLiao();
            calc.Reset();
            Assert.Equal(0.0, Eval(calc, "JieMianji(\"I20a\")"));

            // A machine that writes decimals with a comma gives the same area.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under a comma-decimal culture the stored area still comes back as 35.578, and the
            // finally block restores the thread's culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                calc.AddCaiLiaoJieMianJi("I20a", 35.578);
                calc.Reset();
                Assert.Equal(35.578, (double)Eval(calc, "JieMianji(\"I20a\")"));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void MalformedOrUnknownExpressionsFail()
        {
            CalculateExpress calc = new CalculateExpress();
            object result;
            // An unclosed bracket fails and still sets result to 0.0. Unknown variables and
            // functions also fail, and Reset drops variables set by SetVar.
            Assert.False(calc.CalExpress("2*(3", out result));
            Assert.Equal(0.0, result);
            Assert.False(calc.CalExpress("h*3", out result));
            Assert.False(calc.CalExpress("nofunc(1)", out result));
            calc.SetVar("h=2");
            calc.Reset();
            Assert.False(calc.CalExpress("h", out result));
        }
    }
}
