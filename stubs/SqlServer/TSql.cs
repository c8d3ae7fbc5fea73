// Stand-in for Microsoft SQL Server (see README): splits a T-SQL batch into statements and rewrites
// the T-SQL that the program sends into SQLite: TOP n (also nested), date literals, @@IDENTITY,
// + on text, TRUNCATE TABLE, IF … ELSE, SELECT … INTO, syscolumns/object_id and
// IDENTITY columns in CREATE TABLE. ISNUMERIC, REPLICATE and LEN are SQLite functions (Engine.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    enum K { Word, Quoted, Str, Num, Param, Var, Op, Space, LParen, RParen, Comma, Semi }

    class Tok
    {
        public K Kind;
        public string Text;
        public Tok(K kind, string text) { Kind = kind; Text = text; }
        public bool Is(string word) { return Kind == K.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
        public override string ToString() { return Text; }
    }

    /// <summary>One statement for SQLite, or an IF with its branches.</summary>
    class Step
    {
        public string Sql;              // the statement for SQLite
        public ushort CurCmd;           // 0xC1 select, 0xC3 insert, 0xC4 delete, 0xC5 update; 0: no row count
        public List<string> Params = new List<string>();
        public Step Condition;          // IF: Sql of Condition is an expression; Then/Else the branches
        public Step Then, Else;
        public string IntoTable;        // SELECT … INTO: Sql is the select
        public string Truncate;         // TRUNCATE TABLE: the table
    }

    static class TSql
    {
        static readonly string[] StatementWords = { "select", "insert", "update", "delete", "truncate", "create", "drop", "alter", "set", "if", "begin" };
        static readonly string[] TextFunctions = { "replicate" };
        /// <summary>A date as the program writes one ('2025-1-5 00:00:00'): compared as the stored text of a date.</summary>
        static readonly Regex DateLiteral = new Regex(@"^'\d{4}[-/]\d{1,2}[-/]\d{1,2}( \d{1,2}:\d{1,2}(:\d{1,2}(\.\d{1,3})?)?)?'$");
        const string SysColumns = "(SELECT lower(m.name) AS id, c.name AS name FROM sqlite_master m JOIN pragma_table_info(m.name) c WHERE m.type = 'table')";

        public static List<Tok> Tokenize(string s)
        {
            List<Tok> toks = new List<Tok>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    toks.Add(new Tok(K.Space, " "));
                }
                else if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    toks.Add(new Tok(K.Space, " "));
                }
                else if (c == '\'')
                {
                    i++;
                    while (i < s.Length && !(s[i] == '\'' && (i + 1 >= s.Length || s[i + 1] != '\''))) i += s[i] == '\'' ? 2 : 1;
                    i++;
                    toks.Add(new Tok(K.Str, s.Substring(start, Math.Min(i, s.Length) - start)));
                }
                else if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    i++;
                    while (i < s.Length && !(s[i] == close && (i + 1 >= s.Length || s[i + 1] != close))) i += s[i] == close ? 2 : 1;
                    i++;
                    toks.Add(new Tok(K.Quoted, s.Substring(start, Math.Min(i, s.Length) - start)));
                }
                else if (c == '@')
                {
                    i++;
                    if (i < s.Length && s[i] == '@') i++;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                    string text = s.Substring(start, i - start);
                    toks.Add(new Tok(text.StartsWith("@@") ? K.Var : K.Param, text));
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                    toks.Add(new Tok(K.Word, s.Substring(start, i - start)));
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
                    toks.Add(new Tok(K.Num, s.Substring(start, i - start)));
                }
                else
                {
                    i++;
                    K kind = c == '(' ? K.LParen : c == ')' ? K.RParen : c == ',' ? K.Comma : c == ';' ? K.Semi : K.Op;
                    if (kind == K.Op && i < s.Length && "<>=!|".IndexOf(c) >= 0 && "<>=|".IndexOf(s[i]) >= 0) i++;
                    toks.Add(new Tok(kind, s.Substring(start, i - start)));
                }
            }
            return toks;
        }

        public static List<Step> Parse(string batch)
        {
            List<Tok> toks = Tokenize(batch);
            List<Step> steps = new List<Step>();
            int i = 0;
            Step step;
            while ((step = ParseStatement(toks, ref i)) != null) steps.Add(step);
            return steps;
        }

        static void SkipSpace(List<Tok> toks, ref int i)
        {
            while (i < toks.Count && (toks[i].Kind == K.Space || toks[i].Kind == K.Semi)) i++;
        }

        static Step ParseStatement(List<Tok> toks, ref int i)
        {
            SkipSpace(toks, ref i);
            if (i >= toks.Count) return null;
            if (toks[i].Is("if"))
            {
                int start = ++i, depth = 0;
                while (i < toks.Count && !(depth == 0 && toks[i].Kind == K.Word && StatementWords.Contains(toks[i].Text.ToLowerInvariant())))
                {
                    if (toks[i].Kind == K.LParen) depth++;
                    if (toks[i].Kind == K.RParen) depth--;
                    i++;
                }
                Step ifStep = new Step { Condition = Convert(toks.GetRange(start, i - start)) };
                ifStep.Then = ParseStatement(toks, ref i);
                int j = i;
                while (j < toks.Count && toks[j].Kind == K.Space) j++;
                if (j < toks.Count && toks[j].Is("else"))
                {
                    i = j + 1;
                    ifStep.Else = ParseStatement(toks, ref i);
                }
                return ifStep;
            }
            int first = i, level = 0, cases = 0;
            for (; i < toks.Count; i++)
            {
                Tok t = toks[i];
                if (t.Kind == K.LParen) level++;
                else if (t.Kind == K.RParen) level--;
                else if (t.Is("case")) cases++;
                else if (t.Is("end")) cases--;
                else if (level == 0 && (t.Kind == K.Semi || (cases == 0 && t.Is("else")))) break;
            }
            return Convert(toks.GetRange(first, i - first));
        }

        /// <summary>Rewrites one statement (or an IF condition) for SQLite.</summary>
        static Step Convert(List<Tok> toks)
        {
            Step step = new Step();
            Tok head = toks.FirstOrDefault(t => t.Kind != K.Space);
            string verb = head == null || head.Kind != K.Word ? "" : head.Text.ToLowerInvariant();
            switch (verb)
            {
                case "select": step.CurCmd = 0xC1; break;
                case "insert": step.CurCmd = 0xC3; break;
                case "delete": step.CurCmd = 0xC4; break;
                case "update": step.CurCmd = 0xC5; break;
                case "truncate":
                    {
                        Tok table = toks.Last(t => t.Kind == K.Word || t.Kind == K.Quoted);
                        step.Truncate = Unquote(table.Text);
                        // TRUNCATE TABLE goes to SQLite as a plain DELETE FROM, whereas SQL
                        // Server's TRUNCATE TABLE also resets the IDENTITY seed; this statement
                        // alone does not do that.
                        step.Sql = "DELETE FROM " + table.Text;
                        return step;
                    }
            }
            // + becomes || only next to a string literal or a REPLICATE call, so column + column
            // stays SQLite addition, which turns text into numbers, where SQL Server would join
            // the strings. Date literals become 'yyyy-MM-dd HH:mm:ss.fff' text and are compared as
            // text rather than converted to datetime.
            for (int i = 0; i < toks.Count; i++)
            {
                Tok t = toks[i];
                // last_insert_rowid() gives 0 when the connection has inserted nothing, where SQL
                // Server's @@IDENTITY gives NULL.
                if (t.Kind == K.Var && t.Text.Equals("@@identity", StringComparison.OrdinalIgnoreCase))
                    toks[i] = new Tok(K.Word, "last_insert_rowid()");
                else if (t.Is("syscolumns"))
                    toks[i] = new Tok(K.Word, SysColumns);
                else if (t.Is("object_id") && Next(toks, i) > 0 && toks[Next(toks, i)].Kind == K.LParen)
                {
                    // object_id here yields the lowered table name rather than an integer id, and
                    // syscolumns.id holds that same lowered name, so the two match each other but
                    // not SQL Server's numeric ids.
                    toks[i] = new Tok(K.Word, "lower");
                    int arg = Next(toks, Next(toks, i));
                    if (arg > 0 && toks[arg].Kind == K.Str)
                    {
                        string name = toks[arg].Text.Trim('\'');
                        toks[arg] = new Tok(K.Str, "'" + Unquote(name.Substring(name.LastIndexOf('.') + 1)) + "'");
                    }
                }
                else if (t.Kind == K.Op && t.Text == "+" && (IsText(toks, Prev(toks, i), true) || IsText(toks, Next(toks, i), false)))
                    toks[i] = new Tok(K.Op, "||");
                else if (t.Kind == K.Str && DateLiteral.IsMatch(t.Text))
                    toks[i] = new Tok(K.Str, DateTime.Parse(t.Text.Trim('\''), CultureInfo.InvariantCulture).ToString("\\'yyyy-MM-dd HH:mm:ss.fff\\'", CultureInfo.InvariantCulture));
                else if (t.Kind == K.Param && !step.Params.Contains(t.Text, StringComparer.OrdinalIgnoreCase))
                    step.Params.Add(t.Text);
            }
            if (verb == "select" && (step.IntoTable = CutInto(toks)) != null) step.CurCmd = 0xC3;
            if (verb == "create") Identity(toks);
            Top(toks);
            step.Sql = string.Concat(toks.Select(t => t.Text)).Trim();
            return step;
        }

        static int Next(List<Tok> toks, int i)
        {
            if (i < 0) return -1;
            for (i++; i < toks.Count; i++) if (toks[i].Kind != K.Space) return i;
            return -1;
        }

        static int Prev(List<Tok> toks, int i)
        {
            for (i--; i >= 0; i--) if (toks[i].Kind != K.Space) return i;
            return -1;
        }

        /// <summary>A string literal, or a call of a text function, on this side of a +.</summary>
        static bool IsText(List<Tok> toks, int i, bool left)
        {
            if (i < 0) return false;
            if (toks[i].Kind == K.Str) return true;
            if (!left)
                return toks[i].Kind == K.Word && TextFunctions.Contains(toks[i].Text.ToLowerInvariant());
            if (toks[i].Kind != K.RParen) return false;
            int depth = 0;
            for (; i >= 0; i--)
            {
                if (toks[i].Kind == K.RParen) depth++;
                if (toks[i].Kind == K.LParen && --depth == 0) break;
            }
            int name = Prev(toks, i);
            return name >= 0 && toks[name].Kind == K.Word && TextFunctions.Contains(toks[name].Text.ToLowerInvariant());
        }

        static string Unquote(string name)
        {
            return name.Trim('[', ']', '"');
        }

        /// <summary>SELECT … INTO t FROM …: takes "INTO t" out and returns t.</summary>
        static string CutInto(List<Tok> toks)
        {
            int depth = 0;
            for (int i = 0; i < toks.Count; i++)
            {
                if (toks[i].Kind == K.LParen) depth++;
                if (toks[i].Kind == K.RParen) depth--;
                if (depth == 0 && toks[i].Is("from")) return null;
                if (depth == 0 && toks[i].Is("into"))
                {
                    int name = Next(toks, i);
                    string table = Unquote(toks[name].Text);
                    toks.RemoveRange(i, name - i + 1);
                    return table;
                }
            }
            return null;
        }

        /// <summary>TOP n after SELECT becomes LIMIT n at the end of that SELECT.</summary>
        static void Top(List<Tok> toks)
        {
            for (int s = toks.Count - 1; s >= 0; s--)
            {
                if (!toks[s].Is("select")) continue;
                int t = Next(toks, s);
                if (t < 0 || !toks[t].Is("top")) continue;
                int n = Next(toks, t);
                string count = toks[n].Text;
                toks.RemoveRange(t, n - t + 1);
                int depth = 0, end = s + 1;
                for (; end < toks.Count; end++)
                {
                    if (toks[end].Kind == K.LParen) depth++;
                    if (toks[end].Kind == K.RParen && --depth < 0) break;
                    if (depth == 0 && toks[end].Kind == K.Semi) break;
                }
                toks.Insert(end, new Tok(K.Word, " LIMIT " + count + " "));
            }
        }

        /// <summary>CREATE TABLE: "int IDENTITY(1,1) PRIMARY KEY", as the schema writes its keys, becomes "INTEGER PRIMARY KEY AUTOINCREMENT".</summary>
        static void Identity(List<Tok> toks)
        {
            for (int i = 0; i < toks.Count; i++)
            {
                if (!toks[i].Is("identity")) continue;
                // The seed and increment of IDENTITY(seed, increment) are dropped: SQLite
                // AUTOINCREMENT starts at 1 and steps by one, so IDENTITY(100,10) gives 1, 2, 3
                // here instead of 100, 110, 120.
                toks[Prev(toks, i)] = new Tok(K.Word, "INTEGER");
                int end = toks.FindIndex(i, t => t.Kind == K.RParen);
                toks.Insert(Next(toks, Next(toks, end)) + 1, new Tok(K.Word, " AUTOINCREMENT"));
                toks.RemoveRange(i, end - i + 1);
            }
        }
    }
}
