// Part of the SQL Server stand-in: T-SQL rewritten for SQLite, statements run on SQLite, and the
// small interpreter for the stored procedures of PROCEDURE.sql.
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;

/// <summary>What one statement gave: the rows of a query, or the rows-affected count.</summary>
class Result
{
    public string[] Names, Types;
    public int[] Scales;
    public List<object[]> Rows = new();
    public int Count = -1;
    public ushort Cmd;
}

enum K { Space, Word, Quoted, Str, Num, Op, Raw }

class Tok
{
    public K K;
    public string T, V; // T: the SQLite text; V: the value of a string or quoted name
    public Tok(K k, string t, string v = null) { K = k; T = t; V = v ?? t; }
    public static Tok Str(string v) => new(K.Str, "'" + v.Replace("'", "''") + "'", v);
    public bool Is(string w) => K == K.Word && T.Equals(w, StringComparison.OrdinalIgnoreCase);
    public string Name => K is K.Word or K.Quoted ? V.ToLowerInvariant() : null;
}

class Db : IDisposable
{
    const string Now = "(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))";
    readonly SqliteConnection conn;
    Dictionary<string, string> cols; // column name -> kind (int, bigint, bit, float, money, decimal, datetime, nvarchar)
    Dictionary<string, int> scales;  // decimal column name -> scale
    long version = -1;               // schema_version the two above were read at

    public Db(string path)
    {
        conn = new SqliteConnection("Data Source=" + path);
        conn.Open();
        conn.CreateFunction("tsql_dt", (object x) => x is string s ? TryDate(s, out var d) ? DateText(d)
            : throw new Exception("Conversion failed when converting date and/or time from character string.") : x);
        Exec("PRAGMA journal_mode=WAL");
    }

    public void Dispose() => conn.Dispose();

    void Exec(string sql, string p = null)
    {
        using var c = conn.CreateCommand();
        c.CommandText = sql;
        if (p != null) c.Parameters.AddWithValue("@p", p);
        c.ExecuteNonQuery();
    }

    public static string DateText(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

    public static bool TryDate(object v, out DateTime d)
    {
        d = new DateTime(1900, 1, 1);
        return v is string s && (s.Trim() == "" || DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d));
    }

    public static double ToNum(object v) => v switch
    {
        long l => l,
        double f => f,
        string s => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0,
        _ => Convert.ToDouble(v, CultureInfo.InvariantCulture),
    };

    public static string Kind(string type)
    {
        type = type.ToLowerInvariant();
        return type.Contains("bigint") ? "bigint" : type.Contains("int") ? "int" : type.Contains("bit") ? "bit"
            : type.Contains("money") ? "money" : type.Contains("decimal") || type.Contains("numeric") ? "decimal"
            : type.Contains("float") || type.Contains("real") || type.Contains("double") ? "float"
            : type.Contains("date") || type.Contains("time") ? "datetime" : "nvarchar";
    }

    /// <summary>Runs a batch statement by statement; each statement's result goes to emit.</summary>
    public void Run(string sql, Dictionary<string, object> pars, Action<Result> emit)
    {
        var l = Lex(sql);
        int f = Next(l, -1), g = Next(l, f);
        // The procedure text is stored as written and only interpreted later by Call, so its
        // syntax errors surface at run time, whereas SQL Server checks the body when the procedure
        // is created. ALTER here writes with REPLACE and so also creates a procedure that does not
        // exist, where SQL Server's ALTER PROCEDURE fails.
        if (g < l.Count && (l[f].Is("create") || l[f].Is("alter")) && (l[g].Is("proc") || l[g].Is("procedure")))
        {
            int n = Next(l, g);
            if (Next(l, n) < l.Count && l[Next(l, n)].T == ".") n = Next(l, Next(l, n));
            Exec("CREATE TABLE IF NOT EXISTS __procs(name TEXT PRIMARY KEY COLLATE NOCASE, src TEXT)");
            using var c = conn.CreateCommand();
            c.CommandText = (l[f].Is("create") ? "INSERT" : "REPLACE") + " INTO __procs VALUES(@n, @s)";
            c.Parameters.AddWithValue("@n", l[n].V);
            c.Parameters.AddWithValue("@s", sql);
            c.ExecuteNonQuery();
            emit(new Result());
            return;
        }
        foreach (var st in Split(l))
        {
            int a = Next(st, -1);
            string w = st[a].T.ToUpperInvariant();
            // Skipping these means options such as NOCOUNT or IDENTITY_INSERT change nothing here,
            // while SQL Server applies them to the session.
            if (w == "GO" || w == "SET" && !At(st, Next(st, a)).T.StartsWith("@")) continue; // SET options: no-ops
            using var c = conn.CreateCommand();
            c.CommandText = Rewrite(st);
            if (pars != null) foreach (var p in pars) c.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
            var res = new Result();
            using (var r = c.ExecuteReader())
            {
                if (r.FieldCount > 0) Read(r, res);
                else if (w is "INSERT" or "UPDATE" or "DELETE")
                {
                    res.Count = r.RecordsAffected;
                    res.Cmd = (ushort)(w == "INSERT" ? 0xC3 : w == "UPDATE" ? 0xC5 : 0xC4);
                }
            }
            if (w == "CREATE" && At(st, Next(st, a)).Is("table")) DateTriggers(st[Next(st, Next(st, a))].V);
            emit(res);
        }
    }

    void Read(SqliteDataReader r, Result res)
    {
        int n = r.FieldCount;
        res.Names = new string[n];
        res.Types = new string[n];
        res.Scales = new int[n];
        var decl = new string[n];
        for (int i = 0; i < n; i++) res.Names[i] = r.GetName(i);
        while (r.Read())
        {
            var row = new object[n];
            for (int i = 0; i < n; i++)
            {
                row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                if (decl[i] == null && row[i] != null) decl[i] = r.GetDataTypeName(i);
            }
            res.Rows.Add(row);
        }
        for (int i = 0; i < n; i++)
        {
            if (decl[i] == null) try { decl[i] = r.GetDataTypeName(i); } catch { decl[i] = "TEXT"; }
            string k = Kind(decl[i]);
            if (decl[i] is "INTEGER" or "REAL" or "TEXT" or "BLOB") // no declared type: typed from the values
                foreach (var row in res.Rows)
                    if (row[i] is string or byte[]) k = "nvarchar";
                    else if (row[i] is double && k != "nvarchar") k = "float";
                    else if (row[i] is long v && k == "int" && (v > int.MaxValue || v < int.MinValue)) k = "bigint";
            res.Types[i] = k;
            if (k == "decimal") { Schema(); res.Scales[i] = scales.GetValueOrDefault(res.Names[i].ToLowerInvariant(), 2); }
        }
        res.Count = res.Rows.Count;
        res.Cmd = 0xC1;
    }

    /// <summary>Datetime columns keep one sortable text form whatever was written to them.</summary>
    void DateTriggers(string table)
    {
        var dates = new List<string>();
        using (var c = conn.CreateCommand())
        {
            c.CommandText = "SELECT name, type FROM pragma_table_info(@p)";
            c.Parameters.AddWithValue("@p", table);
            using var r = c.ExecuteReader();
            while (r.Read()) if (Kind(r.GetString(1)) == "datetime") dates.Add("\"" + r.GetString(0) + "\"");
        }
        if (dates.Count == 0) return;
        string t = "\"" + table + "\"", set = string.Join(",", dates.Select(d => d + "=tsql_dt(" + d + ")"));
        Exec("CREATE TRIGGER \"__dti_" + table + "\" AFTER INSERT ON " + t + " BEGIN UPDATE " + t + " SET " + set + " WHERE rowid=NEW.rowid; END");
        Exec("CREATE TRIGGER \"__dtu_" + table + "\" AFTER UPDATE OF " + string.Join(",", dates) + " ON " + t + " BEGIN UPDATE " + t + " SET " + set + " WHERE rowid=NEW.rowid; END");
    }

    void Schema()
    {
        using var c = conn.CreateCommand();
        c.CommandText = "PRAGMA schema_version";
        long v = (long)c.ExecuteScalar();
        if (v == version) return;
        version = v;
        cols = new();
        scales = new();
        c.CommandText = "SELECT p.name, p.type FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type='table'";
        using var r = c.ExecuteReader();
        while (r.Read())
        {
            string n = r.GetString(0).ToLowerInvariant(), t = r.GetString(1), k = Kind(t);
            cols[n] = cols.TryGetValue(n, out var o) && o == "nvarchar" ? o : k; // a name that is text in any table counts as text
            int comma = t.IndexOf(',');
            if (k == "decimal" && comma > 0) scales[n] = int.Parse(t[(comma + 1)..].TrimEnd(')', ' '));
        }
    }

    // ---- T-SQL to SQLite ----

    static List<Tok> Lex(string s)
    {
        var l = new List<Tok>();
        for (int i = 0, j; i < s.Length; i = j)
        {
            char c = s[i];
            j = i + 1;
            if (char.IsWhiteSpace(c)) { while (j < s.Length && char.IsWhiteSpace(s[j])) j++; l.Add(new(K.Space, s[i..j])); }
            else if (c == '-' && j < s.Length && s[j] == '-') { while (j < s.Length && s[j] != '\n') j++; l.Add(new(K.Space, " ")); }
            else if (c == '/' && j < s.Length && s[j] == '*') { j = s.IndexOf("*/", j); j = j < 0 ? s.Length : j + 2; l.Add(new(K.Space, " ")); }
            else if (c is '\'' or '[' or '"' || c is 'N' or 'n' && j < s.Length && s[j] == '\'')
            {
                if (c is 'N' or 'n') { c = '\''; j++; }
                char e = c == '[' ? ']' : c;
                var sb = new StringBuilder();
                for (; j < s.Length; j++)
                    if (s[j] != e) sb.Append(s[j]);
                    else if (j + 1 < s.Length && s[j + 1] == e) sb.Append(s[j++]);
                    else { j++; break; }
                string v = sb.ToString();
                l.Add(c == '\'' ? Tok.Str(v) : new Tok(K.Quoted, "\"" + v.Replace("\"", "\"\"") + "\"", v));
            }
            else if (char.IsDigit(c) || c == '.' && j < s.Length && char.IsDigit(s[j]))
            {
                while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '.')) j++;
                l.Add(new(K.Num, s[i..j]));
            }
            else if (char.IsLetter(c) || c is '_' or '@' or '#')
            {
                while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] is '_' or '@' or '#' or '$')) j++;
                l.Add(new(K.Word, s[i..j]));
            }
            else
            {
                if (j < s.Length && s.Substring(i, 2) is "<=" or ">=" or "<>" or "!=" or "||") j++;
                l.Add(new(K.Op, s[i..j]));
            }
        }
        return l;
    }

    static int Next(List<Tok> l, int i) { do i++; while (i < l.Count && l[i].K == K.Space); return i; }
    static int Prev(List<Tok> l, int i) { do i--; while (i >= 0 && l[i].K == K.Space); return i; }
    static Tok At(List<Tok> l, int i) => i >= 0 && i < l.Count ? l[i] : new(K.Space, "");
    static void Blank(List<Tok> l, int from, int to) { for (int i = from; i <= to; i++) l[i] = new(K.Space, " "); }

    static int Close(List<Tok> l, int open)
    {
        for (int d = 0, i = open; i < l.Count; i++)
            if (l[i].T == "(") d++;
            else if (l[i].T == ")" && --d == 0) return i;
        return l.Count - 1;
    }

    /// <summary>Splits a batch into statements at ';' and where a new statement begins without one.</summary>
    static List<List<Tok>> Split(List<Tok> l)
    {
        var all = new List<List<Tok>>();
        var cur = new List<Tok>();
        string first = null, prev = null;
        bool values = false;
        int depth = 0;
        foreach (var t in l)
        {
            string u = t.K == K.Word ? t.T.ToUpperInvariant() : null;
            bool split = depth == 0 && first != null && u switch
            {
                "CREATE" or "INSERT" or "DROP" or "ALTER" or "TRUNCATE" or "DECLARE" or "EXEC" or "EXECUTE" or "GO" => true,
                "DELETE" or "UPDATE" => prev is not ("ON" or "OF" or "FOR"),
                "SELECT" => (first != "INSERT" || values) && first != "WITH" && prev is not ("UNION" or "ALL" or "AS" or "EXCEPT" or "INTERSECT"),
                "SET" => first != "UPDATE",
                _ => false,
            };
            if (t.T == "(") depth++;
            else if (t.T == ")") depth--;
            if (split || depth == 0 && t.T == ";")
            {
                if (first != null) all.Add(cur);
                cur = new();
                first = prev = null;
                values = false;
                if (t.T == ";") continue;
            }
            cur.Add(t);
            if (t.K == K.Space) continue;
            first ??= u ?? "";
            prev = u ?? t.T;
            values |= u == "VALUES";
        }
        if (first != null) all.Add(cur);
        return all;
    }

    /// <summary>One T-SQL statement as SQLite text.</summary>
    string Rewrite(List<Tok> l)
    {
        Schema();
        for (int i = 0; i + 1 < l.Count; i++)
            if (l[i].Name == "dbo" && l[i + 1].T == ".") Blank(l, i, i + 1);
        int f = Next(l, -1);
        if (l[f].Is("create") && At(l, Next(l, f)).Is("table")) CreateTable(l);
        bool assign = false; // inside UPDATE ... SET, before WHERE
        for (int i = 0; i < l.Count; i++)
        {
            var t = l[i];
            int n = Next(l, i), p = Prev(l, i);
            bool call = n < l.Count && l[n].T == "(";
            if (t.Is("set") && l[f].Is("update")) assign = true;
            else if (t.Is("where")) assign = false;
            else if (call && t.Is("getdate")) { l[i] = new(K.Raw, Now); Blank(l, n, Close(l, n)); }
            else if (call && t.Is("isnull")) t.T = "ifnull";
            else if (call && t.Is("len")) t.T = "length";
            else if (call && t.Is("newid")) t.T = "random";
            else if (t.Is("top"))
            {
                int e = l[n].T == "(" ? Close(l, n) : n;
                string lim = string.Concat(l.Skip(n).Take(e - n + 1).Select(x => x.T));
                Blank(l, i, e);
                int k = e + 1;
                for (int d = 0; k < l.Count; k++)
                    if (l[k].T == "(") d++;
                    else if (l[k].T == ")" && d-- == 0) break;
                l.Insert(k, new(K.Raw, " LIMIT " + lim + " "));
            }
            else if (t.T == "+" && p >= 0 && n < l.Count && (l[p].K == K.Str && l[n].K != K.Num || l[n].K == K.Str && l[p].K != K.Num
                || Col(l[p]) == "nvarchar" && Col(l[n]) == "nvarchar"))
                t.T = "||";
            else if (t.K == K.Op && t.T is "=" or "<>" or "!=" or "<" or ">" or "<=" or ">=" && !assign && p >= 0 && n < l.Count)
            {
                Compare(l, p > 1 && l[p - 1].T == "." ? p - 2 : p, p, n);
                Compare(l, n, n + 2 < l.Count && l[n + 1].T == "." ? n + 2 : n, p);
            }
        }
        return string.Concat(l.Select(x => x.T));
    }

    string Col(Tok t) => t.Name != null && !t.V.StartsWith("@") && cols.TryGetValue(t.Name, out var k) ? k : null;

    /// <summary>A column compared with a literal, converted as SQL Server converts them.</summary>
    void Compare(List<Tok> l, int start, int c, int v)
    {
        string k = Col(l[c]);
        if (k == "nvarchar" && l[v].K == K.Num) { l[start].T = "(" + l[start].T; l[c].T += "+0)"; }
        else if (k == "datetime" && l[v].K == K.Str && TryDate(l[v].V, out var d)) l[v] = Tok.Str(DateText(d));
        else if (k != null && k != "nvarchar" && k != "datetime" && l[v].K == K.Str && l[v].V.Trim() == "") l[v] = new(K.Num, "0");
    }

    static void CreateTable(List<Tok> l)
    {
        int open = l.FindIndex(x => x.T == "("), close = Close(l, open);
        Blank(l, close + 1, l.Count - 1); // ON [PRIMARY] and the like
        var items = new List<(int, int)>();
        for (int i = open + 1, s = i, d = 0; i <= close; i++)
            if (l[i].T == "(") d++;
            else if (l[i].T == ")" && d-- == 0 || l[i].T == "," && d == 0) { items.Add((s, i - 1)); s = i + 1; }
        bool identity = items.Any(x => l.Skip(x.Item1).Take(x.Item2 - x.Item1 + 1).Any(t => t.Is("identity")));
        foreach (var (s, e) in items)
        {
            int a = Next(l, s - 1), b = Next(l, a);
            if (l[a].Is("constraint") || l[a].Is("primary"))
            {
                if (identity && l.Skip(s).Take(e - s + 1).Any(t => t.Is("primary"))) Blank(l, s - 1, e); // the identity column is the key
                continue;
            }
            for (int i = b; i <= e; i++)
                if (l[i].Is("clustered") || l[i].Is("nonclustered")) Blank(l, i, i);
                else if (l[i].Is("identity"))
                {
                    l[b].T = "INTEGER";
                    l[i] = new(K.Raw, "PRIMARY KEY AUTOINCREMENT");
                    if (l[Next(l, i)].T == "(") Blank(l, Next(l, i), Close(l, Next(l, i)));
                    for (int k = i + 1; k < e; k++) if (l[k].Is("primary") && l[Next(l, k)].Is("key")) Blank(l, k, Next(l, k));
                }
            if (l[b].K == K.Word && (l[b].T.Contains("char", StringComparison.OrdinalIgnoreCase) || l[b].T.Contains("text", StringComparison.OrdinalIgnoreCase)))
            {
                int c = Next(l, b);
                if (c <= e && l[c].T == "(") { c = Close(l, c); if (l.Skip(b).Take(c - b).Any(t => t.Is("max"))) Blank(l, Next(l, b), c); }
                else c = b;
                l[c].T += " COLLATE NOCASE";
            }
        }
    }

    // ---- stored procedures ----

    public void Call(string name, Dictionary<string, object> pars, Action<Result> emit)
    {
        name = name.Split('.').Last().Trim('[', ']');
        string src = null;
        try
        {
            using var c = conn.CreateCommand();
            c.CommandText = "SELECT src FROM __procs WHERE name=@p";
            c.Parameters.AddWithValue("@p", name);
            src = c.ExecuteScalar() as string;
        }
        catch (SqliteException) { }
        if (src == null) throw new Exception("Could not find stored procedure '" + name + "'.");
        var l = Lex(src).Where(t => t.K != K.Space).ToList();
        var vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        int i = 3;
        for (string last = null; i < l.Count && !l[i].Is("as"); i++) // @p type [(n)] [= default] [OUTPUT], ...
            if (l[i].T.StartsWith("@")) vars[last = l[i].T] = pars.TryGetValue(l[i].T, out var v) ? v : null;
            else if (l[i].T == "=" && !pars.ContainsKey(last)) vars[last] = l[i + 1].K == K.Num ? long.Parse(l[i + 1].T) : l[i + 1].V;
        new Proc { L = l, I = i + 1, V = vars, Db = this, Emit = emit }.Run();
    }

    class Proc
    {
        public List<Tok> L;
        public int I;
        public Dictionary<string, object> V;
        public Db Db;
        public Action<Result> Emit;
        static readonly string[] Starts = { "BEGIN", "END", "IF", "ELSE", "SET", "DECLARE", "EXEC", "EXECUTE", "RETURN", "SELECT" };

        public void Run() { while (I < L.Count) Stmt(true); }

        bool AtStart => I >= L.Count || L[I].T == ";" || L[I].K == K.Word && Starts.Contains(L[I].T.ToUpperInvariant());

        int Skip()
        {
            for (int d = 0; I < L.Count && (d > 0 || !AtStart); I++)
                if (L[I].T == "(") d++;
                else if (L[I].T == ")") d--;
            return I;
        }

        void Stmt(bool run)
        {
            string w = L[I++].T.ToUpperInvariant();
            int s = I;
            switch (w)
            {
                case ";": break;
                case "BEGIN": while (!L[I].Is("end")) Stmt(run); I++; break;
                case "IF":
                    bool c = run && Cond(s, Skip());
                    Stmt(run && c);
                    if (I < L.Count && L[I].Is("else")) { I++; Stmt(run && !c); }
                    break;
                case "DECLARE":
                    Skip();
                    if (run) for (int k = s; k < I; k++) if (L[k].T.StartsWith("@")) V[L[k].T] = null;
                    break;
                case "SET":
                    if (!L[s].T.StartsWith("@")) { Skip(); break; } // SET options
                    Skip();
                    if (run) V[L[s].T] = Eval(s + 2, I);
                    break;
                case "EXEC": case "EXECUTE":
                    Skip();
                    if (run && Eval(s, I) is string sql) Db.Run(sql, null, Emit);
                    break;
                case "RETURN": if (run) I = L.Count; else Skip(); break;
                // Only BEGIN, IF, DECLARE, SET, EXEC and RETURN run in a procedure body here.
                // SELECT, INSERT and every other statement throw, although SQL Server runs them;
                // SELECT is in Starts only so that it ends the statement before it.
                default: throw new Exception("stand-in: '" + w + "' is not supported in a procedure");
            }
        }

        bool Cond(int s, int e)
        {
            var a = Add(ref s, e);
            if (L[s].Is("is")) return (a == null) != L[s + 1].Is("not");
            string op = L[s++].T;
            var b = Add(ref s, e);
            if (a == null || b == null) return false;
            int c = a is string x && b is string y ? string.Compare(x.TrimEnd(), y.TrimEnd(), StringComparison.OrdinalIgnoreCase) : ToNum(a).CompareTo(ToNum(b));
            return op switch { "=" => c == 0, "<>" or "!=" => c != 0, "<" => c < 0, ">" => c > 0, "<=" => c <= 0, _ => c >= 0 };
        }

        object Eval(int s, int e) => Add(ref s, e);

        object Add(ref int p, int e)
        {
            var a = Mul(ref p, e);
            while (p < e && L[p].T is "+" or "-")
            {
                bool plus = L[p++].T == "+";
                var b = Mul(ref p, e);
                // When either side is a string, + concatenates, so '1' + 2 gives '12' here. SQL
                // Server instead converts the string to the number's type and gives 3.
                a = a == null || b == null ? null : plus && (a is string || b is string) ? Text(a) + Text(b) : plus ? Number(ToNum(a) + ToNum(b)) : Number(ToNum(a) - ToNum(b));
            }
            return a;
        }

        object Mul(ref int p, int e)
        {
            var a = Prim(ref p, e);
            while (p < e && L[p].T is "*" or "/")
            {
                bool times = L[p++].T == "*";
                var b = Prim(ref p, e);
                // Every quotient is truncated, so 7 / 2.0 gives 3 here where SQL Server gives 3.5.
                // Dividing by zero yields an infinite or NaN double instead of SQL Server's
                // divide-by-zero error.
                a = a == null || b == null ? null : Number(times ? ToNum(a) * ToNum(b) : Math.Truncate(ToNum(a) / ToNum(b)));
            }
            return a;
        }

        object Prim(ref int p, int e)
        {
            var t = L[p++];
            if (t.K == K.Str) return t.V;
            if (t.K == K.Num) return Number(double.Parse(t.T, CultureInfo.InvariantCulture));
            if (t.Is("null")) return null;
            if (t.T.StartsWith("@")) return V.TryGetValue(t.T, out var v) ? v : throw new Exception("Must declare the scalar variable \"" + t.T + "\".");
            if (t.T == "(") { var r = Add(ref p, e); p++; return r; }
            if (t.Is("cast"))
            {
                int open = p++;
                var x = Add(ref p, e);
                string type = L[p + 1].T; // CAST(x AS type)
                p = Close(L, open) + 1;
                return x == null ? null : Kind(type) == "nvarchar" ? Text(x) : Number(ToNum(x));
            }
            throw new Exception("stand-in: '" + t.T + "' is not supported in a procedure expression");
        }

        static object Number(double d) => d == Math.Floor(d) && Math.Abs(d) < 1e18 ? (long)d : d;
        static string Text(object o) => Convert.ToString(o, CultureInfo.InvariantCulture);
    }
}
