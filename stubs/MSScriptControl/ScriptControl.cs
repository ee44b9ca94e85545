// Stand-in for the MSScriptControl COM component (ScriptControl), which Mono cannot run. It is a
// small VBScript interpreter for what CalculateExpress hands it: functions, select case, top-level
// assignments, and arithmetic and string expressions with the built-ins Atn, Sqr, Sin, Cos, Tan,
// Abs and Int. Names are case-insensitive; any error throws.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MSScriptControl
{
    public interface ScriptControl
    {
        bool UseSafeSubset { get; set; }
        string Language { get; set; }
        void Reset();
        void AddCode(string Code);
        object Eval(string Expression);
    }

    public class ScriptControlClass : ScriptControl
    {
        class Function
        {
            public string[] Args;
            public List<string> Body = new List<string>();
        }

        readonly Dictionary<string, object> globals = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Function> functions = new Dictionary<string, Function>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Only stored here. In the real control it limits scripts to objects marked safe for
        /// scripting.
        /// </summary>
        public bool UseSafeSubset { get; set; }
        /// <summary>
        /// Only stored and never read, so the stub always interprets its VBScript subset. The real
        /// control loads whichever engine Language names, such as JScript.
        /// </summary>
        public string Language { get; set; }

        /// <summary>Drops all code and variables.</summary>
        public void Reset()
        {
            globals.Clear();
            functions.Clear();
        }

        /// <summary>Adds functions and runs top-level statements at once.</summary>
        public void AddCode(string Code)
        {
            List<string> lines = SplitLines(Code);
            List<string> topLevel = new List<string>();
            for (int i = 0; i < lines.Count; i++)
            {
                if (StartsWith(lines[i], "function") == null)
                {
                    topLevel.Add(lines[i]);
                    continue;
                }
                string decl = lines[i].Substring("function".Length).Trim();
                int open = decl.IndexOf('(');
                string name = (open < 0 ? decl : decl.Substring(0, open)).Trim();
                Function f = new Function { Args = new string[0] };
                if (open >= 0)
                {
                    string args = decl.Substring(open + 1).TrimEnd();
                    if (!args.EndsWith(")"))
                        throw new FormatException("Expected ) in: " + lines[i]);
                    args = args.Substring(0, args.Length - 1).Trim();
                    if (args != "")
                        f.Args = Array.ConvertAll(args.Split(','), a => a.Trim());
                }
                for (i++; i < lines.Count && StartsWith(lines[i], "end", "function") == null; i++)
                    f.Body.Add(lines[i]);
                if (i == lines.Count)
                    throw new FormatException("Expected end function: " + name);
                functions[name] = f;
            }
            Run(topLevel, 0, topLevel.Count, globals, null);
        }

        public object Eval(string Expression)
        {
            // Every number comes back as a double. The real control returns VBScript's own
            // subtypes, such as an Integer for 1+2. A comparison such as 1=1 gives a Boolean
            // there, but a FormatException here.
            return new Parser(this, Expression, globals, null).ParseAll();
        }

        static List<string> SplitLines(string code)
        {
            List<string> lines = new List<string>();
            foreach (string l in code.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                if (l.Trim() != "")
                    lines.Add(l.Trim());
            }
            return lines;
        }

        /// <summary>The line's words when it starts with the given keywords, else null.</summary>
        static string[] StartsWith(string line, params string[] keywords)
        {
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < keywords.Length)
                return null;
            for (int i = 0; i < keywords.Length; i++)
            {
                if (!string.Equals(words[i], keywords[i], StringComparison.OrdinalIgnoreCase))
                    return null;
            }
            return words;
        }

        /// <summary>Runs the statements lines[from..to): assignments and select case blocks.</summary>
        void Run(List<string> lines, int from, int to, Dictionary<string, object> locals, Function current)
        {
            for (int i = from; i < to; i++)
            {
                string line = lines[i];
                if (StartsWith(line, "select", "case") != null)
                {
                    int end = FindEnd(lines, i, to);
                    object selector = Evaluate(line.Substring(line.IndexOf("case", StringComparison.OrdinalIgnoreCase) + 4), locals);
                    RunCase(lines, i + 1, end, selector, locals, current);
                    i = end;
                    continue;
                }
                int eq = line.IndexOf('=');
                string name = eq < 0 ? "" : line.Substring(0, eq).Trim();
                if (!IsName(name))
                    throw new FormatException("Statement not understood: " + line);
                object value = Evaluate(line.Substring(eq + 1), locals);
                if (current != null && !globals.ContainsKey(name))
                    locals[name] = value;
                else
                    globals[name] = value;
            }
        }

        /// <summary>The index of the end select that closes the select case at lines[start].</summary>
        static int FindEnd(List<string> lines, int start, int to)
        {
            int depth = 0;
            for (int i = start; i < to; i++)
            {
                if (StartsWith(lines[i], "select", "case") != null)
                    depth++;
                else if (StartsWith(lines[i], "end", "select") != null && --depth == 0)
                    return i;
            }
            throw new FormatException("Expected end select");
        }

        /// <summary>Runs the first case whose value equals the selector, or case else.</summary>
        void RunCase(List<string> lines, int from, int to, object selector, Dictionary<string, object> locals, Function current)
        {
            int bodyStart = -1;
            for (int i = from; i <= to; i++)
            {
                bool nested = i < to && StartsWith(lines[i], "select", "case") != null;
                bool isCase = i < to && !nested && StartsWith(lines[i], "case") != null;
                if (bodyStart >= 0 && (isCase || i == to))
                {
                    Run(lines, bodyStart, i, locals, current);
                    return;
                }
                if (nested)
                {
                    i = FindEnd(lines, i, to);
                    continue;
                }
                if (!isCase)
                    continue;
                string values = lines[i].Substring(4).Trim();
                if (StartsWith(lines[i], "case", "else") != null)
                {
                    bodyStart = i + 1;
                    continue;
                }
                foreach (object v in new Parser(this, values, globals, locals).ParseList())
                {
                    if (Equal(selector, v))
                        bodyStart = i + 1;
                }
            }
        }

        static bool Equal(object a, object b)
        {
            if (a is string && b is string)
                return (string)a == (string)b;
            return ToNumber(a) == ToNumber(b);
        }

        static bool IsName(string s)
        {
            if (s.Length == 0 || !(char.IsLetter(s[0]) || s[0] == '_'))
                return false;
            foreach (char c in s)
            {
                if (!(char.IsLetterOrDigit(c) || c == '_'))
                    return false;
            }
            return true;
        }

        object Evaluate(string expression, Dictionary<string, object> locals)
        {
            return new Parser(this, expression, globals, locals).ParseAll();
        }

        static double ToNumber(object v)
        {
            if (v is double)
                return (double)v;
            return double.Parse((string)v, CultureInfo.InvariantCulture);
        }

        static string ToText(object v)
        {
            return v is string ? (string)v : ((double)v).ToString(CultureInfo.InvariantCulture);
        }

        object Call(string name, List<object> args)
        {
            Function f;
            if (functions.TryGetValue(name, out f))
            {
                if (args.Count != f.Args.Length)
                    throw new ArgumentException("Wrong number of arguments: " + name);
                Dictionary<string, object> locals = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < args.Count; i++)
                    locals[f.Args[i]] = args[i];
                // The result starts at 0.0, so a function that never assigns its name returns 0
                // here, where VBScript would return Empty.
                locals[name] = 0.0;
                Run(f.Body, 0, f.Body.Count, locals, f);
                return locals[name];
            }
            if (args.Count != 1)
                throw new ArgumentException("Unknown function: " + name);
            double x = ToNumber(args[0]);
            switch (name.ToLowerInvariant())
            {
                case "atn": return Math.Atan(x);
                case "sqr":
                    if (x < 0)
                        throw new ArgumentException("Sqr of a negative number");
                    return Math.Sqrt(x);
                case "sin": return Math.Sin(x);
                case "cos": return Math.Cos(x);
                case "tan": return Math.Tan(x);
                case "abs": return Math.Abs(x);
                case "int": return Math.Floor(x);
            }
            throw new ArgumentException("Unknown function: " + name);
        }

        /// <summary>
        /// Recursive descent over VBScript's operators, loosest first: &amp;, + -, * /, unary -,
        /// ^, then numbers, strings, names, calls and parentheses.
        /// </summary>
        class Parser
        {
            readonly ScriptControlClass owner;
            readonly string s;
            readonly Dictionary<string, object> globals;
            readonly Dictionary<string, object> locals;
            int pos;

            public Parser(ScriptControlClass owner, string s, Dictionary<string, object> globals, Dictionary<string, object> locals)
            {
                this.owner = owner;
                this.s = s;
                this.globals = globals;
                this.locals = locals;
            }

            public object ParseAll()
            {
                object v = Concat();
                Expect('\0');
                return v;
            }

            public List<object> ParseList()
            {
                List<object> list = new List<object> { Concat() };
                while (Take(','))
                    list.Add(Concat());
                Expect('\0');
                return list;
            }

            char Peek()
            {
                while (pos < s.Length && char.IsWhiteSpace(s[pos]))
                    pos++;
                return pos < s.Length ? s[pos] : '\0';
            }

            bool Take(char c)
            {
                if (Peek() != c || c == '\0')
                    return false;
                pos++;
                return true;
            }

            void Expect(char c)
            {
                if (Peek() != c)
                    throw new FormatException("Expected '" + c + "' at " + pos + " in: " + s);
                if (c != '\0')
                    pos++;
            }

            object Concat()
            {
                object v = Sum();
                while (Take('&'))
                    v = ToText(v) + ToText(Sum());
                return v;
            }

            object Sum()
            {
                object v = Product();
                while (true)
                {
                    if (Take('+'))
                    {
                        object r = Product();
                        v = v is string && r is string ? (object)((string)v + (string)r) : ToNumber(v) + ToNumber(r);
                    }
                    else if (Take('-'))
                        v = ToNumber(v) - ToNumber(Product());
                    else
                        return v;
                }
            }

            /// <summary>
            /// Only * and / are handled. VBScript's \ and Mod end the expression here, and ParseAll
            /// then throws a FormatException.
            /// </summary>
            object Product()
            {
                object v = Unary();
                while (true)
                {
                    if (Take('*'))
                        v = ToNumber(v) * ToNumber(Unary());
                    else if (Take('/'))
                    {
                        double d = ToNumber(Unary());
                        if (d == 0)
                            throw new DivideByZeroException();
                        v = ToNumber(v) / d;
                    }
                    else
                        return v;
                }
            }

            object Unary()
            {
                if (Take('-'))
                    return -ToNumber(Unary());
                if (Take('+'))
                    return ToNumber(Unary());
                return Power();
            }

            object Power()
            {
                object v = Primary();
                while (Take('^'))
                {
                    // The exponent may carry its own sign, as in 2^-1.
                    double e = Take('-') ? -ToNumber(Primary()) : ToNumber(Primary());
                    v = Math.Pow(ToNumber(v), e);
                }
                return v;
            }

            object Primary()
            {
                char c = Peek();
                if (Take('('))
                {
                    object v = Concat();
                    Expect(')');
                    return v;
                }
                if (c == '"')
                    return ReadString();
                if (char.IsDigit(c) || c == '.')
                    return ReadNumber();
                if (char.IsLetter(c) || c == '_')
                {
                    int start = pos;
                    while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '_'))
                        pos++;
                    string name = s.Substring(start, pos - start);
                    if (Take('('))
                    {
                        List<object> args = new List<object>();
                        if (!Take(')'))
                        {
                            do args.Add(Concat()); while (Take(','));
                            Expect(')');
                        }
                        return owner.Call(name, args);
                    }
                    object v;
                    if (locals != null && locals.TryGetValue(name, out v))
                        return v;
                    if (globals.TryGetValue(name, out v))
                        return v;
                    if (owner.functions.ContainsKey(name))
                        return owner.Call(name, new List<object>());
                    // An unknown name throws here, whereas VBScript without Option Explicit reads
                    // it as Empty.
                    throw new ArgumentException("Unknown name: " + name);
                }
                throw new FormatException("Unexpected '" + c + "' at " + pos + " in: " + s);
            }

            string ReadString()
            {
                StringBuilder sb = new StringBuilder();
                pos++;
                while (true)
                {
                    if (pos >= s.Length)
                        throw new FormatException("Unterminated string in: " + s);
                    if (s[pos] == '"')
                    {
                        if (pos + 1 < s.Length && s[pos + 1] == '"')
                        {
                            sb.Append('"');
                            pos += 2;
                            continue;
                        }
                        pos++;
                        return sb.ToString();
                    }
                    sb.Append(s[pos++]);
                }
            }

            double ReadNumber()
            {
                int start = pos;
                while (pos < s.Length && (char.IsDigit(s[pos]) || s[pos] == '.'))
                    pos++;
                if (pos < s.Length && (s[pos] == 'e' || s[pos] == 'E'))
                {
                    pos++;
                    if (pos < s.Length && (s[pos] == '+' || s[pos] == '-'))
                        pos++;
                    while (pos < s.Length && char.IsDigit(s[pos]))
                        pos++;
                }
                return double.Parse(s.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
        }
    }
}
