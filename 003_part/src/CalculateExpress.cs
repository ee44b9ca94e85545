/*
 * Evaluates VBScript expressions through a script control, after loading helper definitions: an
 * arcsin function, a pi variable and a JieMianji function that maps each registered string key to
 * its number. Callers register pairs with AddCaiLiaoJieMianJi and then call Reset so that the
 * generated function picks them up. SetVar adds further code, such as assignments, until the next
 * Reset discards it. CalExpress returns the evaluated value and reports any failure as false with
 * 0.0.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MSScriptControl;

namespace 数据结构
{
    public class CalculateExpress
    {
        private ScriptControl SC;
        private List<KeyValuePair<string, double>> cailiaoJiemianji = new List<KeyValuePair<string, double>>();
        public CalculateExpress()
        {
            SC = new ScriptControlClass();
            SC.UseSafeSubset = true;
            SC.Language = "VBScript";
            // The list is still empty here, so JieMianji starts out returning 0 for every key.
            this.Reset();
        }
        public void SetVar(string NameAndValue)
        {
            SC.AddCode(NameAndValue);
        }
        public void Reset()
        {
            SC.Reset();
            SC.AddCode("function arcsin(x) \r\n arcsin=Atn(X / Sqr(-X * X + 1)) \r\n end function");
            SC.AddCode("pi=4*atn(1) ");
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("function JieMianji(cailiao)");
            sb.AppendLine("select case cailiao");
            sb.AppendLine(" case \"\"");
            sb.AppendLine(" JieMianji = 0");
            // Cases are written in list order, and Select Case takes the first match, so the
            // first-added value wins for a duplicate key.
            foreach (KeyValuePair<string, double> item in cailiaoJiemianji)
            {
                // Quotes are doubled so the key stays inside its VBScript string literal, and line
                // breaks are dropped because each case must fit on one line.
                string key = (item.Key ?? "").Replace("\"", "\"\"").Replace("\r", "").Replace("\n", "");
                sb.AppendLine(" case \"" + key + "\"");
                // The invariant culture writes 1.5 as "1.5", never with a comma.
                sb.AppendLine(" JieMianji =" + item.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            sb.AppendLine(" case else");
            sb.AppendLine(" JieMianji = 0");
            sb.AppendLine("end select");
            sb.AppendLine("end function");
            SC.AddCode(sb.ToString());
        }
        public void ClearCaiLiao()
        {
            cailiaoJiemianji.Clear();
        }
        /// <summary>
        /// Takes effect only after the next Reset.
        /// </summary>
        public void AddCaiLiaoJieMianJi(string cl, double mj)
        {
            cailiaoJiemianji.Add(new KeyValuePair<string, double>(cl, mj));
        }
        public bool CalExpress(string Express, out object Result)
        {
            try
            {
                Result = SC.Eval(Express);
                if (!(Result is string))
                {
                    // Non-string results pass through their text and double.Parse; a value whose
                    // text isn't a number throws here and falls into the catch.
                    Result = double.Parse(Result.ToString());
                }
                return true;
            }
            catch
            {
                Result = 0.0;
                return false;
            }
        }
    }
}
