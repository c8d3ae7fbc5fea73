// Part of the System.Data.OleDb stand-in (see OleDb.cs): turns the Jet SQL that the callers send into SQLite.
// Parameters bind by position, as Jet binds them: each new @name (or a bare name in a VALUES list, which Jet
// also takes for a parameter, as MachinesDal.Add's WIFIDHCP) takes the next value; a name used again reuses its
// value. TOP n (also nested) becomes LIMIT n at the end of its SELECT, #date# a date text, & concatenation ||,
// val(x) CAST(x AS REAL), and COUNTER in CREATE TABLE the INTEGER key that SQLite numbers itself.
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        private static readonly Regex Token = new Regex(@"'(?:[^']|'')*'|\[[^\]]*\]|#[^#']*#|@\w+|\w+|\s+|.", RegexOptions.Singleline);

        internal static string Mark(int i) { return "@__p" + i; }

        internal static string DateText(DateTime d) { return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }

        internal static string Rewrite(string sql, out int marks)
        {
            List<string> t = new List<string>();
            foreach (Match m in Token.Matches(sql ?? "")) t.Add(m.Value);
            marks = 0;
            Dictionary<string, int> names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            int depth = 0, valuesDepth = -1;
            int first = Next(t, 0);
            bool ddl = first < t.Count && t[first].Equals("create", StringComparison.OrdinalIgnoreCase);
            for (int i = 0; i < t.Count; i++)
            {
                string s = t[i];
                if (s.Length == 0) continue;
                char c = s[0];
                if (c == '(') depth++;
                else if (c == ')') { if (depth == valuesDepth) valuesDepth = -1; depth--; }
                else if (c == '&') t[i] = "||";
                else if (c == '@') t[i] = Param(s, names, ref marks);
                else if (c == '#')
                {
                    DateTime d;
                    if (DateTime.TryParse(s.Trim('#'), CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) t[i] = "'" + DateText(d) + "'";
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    string w = s.ToLowerInvariant();
                    int next = Next(t, i + 1);
                    bool call = next < t.Count && t[next] == "(";
                    if (w == "values" && call) valuesDepth = depth + 1;
                    else if (depth == valuesDepth && !call && w != "null" && w != "true" && w != "false") t[i] = Param(s, names, ref marks);
                    else if (w == "val" && call) { t[i] = "CAST"; t.Insert(Close(t, next), " AS REAL"); }
                    else if (w == "counter" && ddl) t[i] = "INTEGER";
                    else if (w == "select") Top(t, i);
                }
            }
            return string.Concat(t);
        }

        private static string Param(string name, Dictionary<string, int> names, ref int marks)
        {
            int mark;
            if (!names.TryGetValue(name.TrimStart('@'), out mark))
            {
                mark = marks++;
                names[name.TrimStart('@')] = mark;
            }
            return Mark(mark);
        }

        /// <summary>SELECT [DISTINCT] TOP n ...: drops TOP n and ends that SELECT with LIMIT n.</summary>
        private static void Top(List<string> t, int select)
        {
            int i = Next(t, select + 1);
            if (i < t.Count && (t[i].Equals("distinct", StringComparison.OrdinalIgnoreCase) || t[i].Equals("all", StringComparison.OrdinalIgnoreCase)))
                i = Next(t, i + 1);
            int n = Next(t, i + 1);
            int count;
            if (i >= t.Count || !t[i].Equals("top", StringComparison.OrdinalIgnoreCase) || n >= t.Count || !int.TryParse(t[n], out count)) return;
            t[i] = t[n] = "";
            int end = n + 1;
            for (int depth = 0; end < t.Count; end++)
            {
                if (t[end] == "(") depth++;
                else if (t[end] == ")" && depth-- == 0) break;
                else if (depth == 0 && (t[end] == ";" || t[end].Equals("union", StringComparison.OrdinalIgnoreCase))) break;
            }
            t.Insert(end, " LIMIT " + count + " ");
        }

        private static int Next(List<string> t, int i)
        {
            while (i < t.Count && (t[i].Length == 0 || char.IsWhiteSpace(t[i][0]))) i++;
            return i;
        }

        private static int Close(List<string> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i] == "(") depth++;
                else if (t[i] == ")" && --depth == 0) return i;
            }
            return t.Count;
        }
    }
}
