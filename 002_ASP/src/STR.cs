/*
 * String helpers used by the pages: tolerant number parsing, HTML encoding, truncation, price
 * formatting and building site links. The link builders read application state. When
 * Application["url"] is "1" they produce rewritten paths ending in "." plus Application["ext"];
 * otherwise they produce .aspx pages with query strings.
 */
using System;
using System.Web;

/// <summary>
/// 字符串与链接处理
/// </summary>
public class STR
{
    /// <summary>数字文本，非数字或空时为"0"</summary>
    public static string StrToInt(string s)
    {
        int n;
        // Surrounding whitespace is accepted, so " 7" gives "7", while "12abc" or null gives "0".
        return int.TryParse(s, out n) ? n.ToString() : "0";
    }

    public static string StrToFloat(string s)
    {
        double n;
        // The result is re-formatted in the current culture, so "3.50" comes back as "3.5".
        return double.TryParse(s, out n) ? n.ToString() : "0";
    }

    /// <summary>用户输入转为可存可显示的文本(HTML编码)</summary>
    public static string GetText(string s)
    {
        return HttpUtility.HtmlEncode(s);
    }

    /// <summary>GetText的反向，用于编辑框</summary>
    public static string ToText(string s)
    {
        return HttpUtility.HtmlDecode(s);
    }

    /// <summary>截取前len个字</summary>
    public static string GetStr(string s, int len)
    {
        // Null is returned unchanged, and so is any string no longer than len.
        return s != null && s.Length > len ? s.Substring(0, len) : s;
    }

    public static string LeftStr(string s, int len)
    {
        return GetStr(s, len);
    }

    /// <summary>价格格式，mode为小数位数</summary>
    public static string JG(string s, int mode)
    {
        double n;
        double.TryParse(s, out n);
        // A failed parse leaves n at 0, so "abc" with mode 1 gives "0.0"; "12.3" with mode 2 gives
        // "12.30".
        return n.ToString("F" + mode);
    }

    /// <summary>逗号分隔的图片列表中第一张图的地址，size如"78_62/"</summary>
    public static string FirstLogo(string logos, string size)
    {
        // For example, logos "a.jpg,b.jpg" with size "78_62/" gives
        // "../attached/image/78_62/a.jpg".
        return "../attached/image/" + size + logos.Split(',')[0];
    }

    public static string GetClientIP()
    {
        return HttpContext.Current.Request.UserHostAddress;
    }

    public static bool ContactKey(string[] keys, string key)
    {
        // The match ignores case, so a query key "id" satisfies a check for "Id".
        return Array.Exists(keys, k => string.Equals(k, key, StringComparison.OrdinalIgnoreCase));
    }

    private static bool Rewrite
    {
        get { return Convert.ToString(HttpContext.Current.Application["url"]) == "1"; }
    }

    private static string Ext
    {
        // If "ext" is not set, this is just ".".
        get { return "." + HttpContext.Current.Application["ext"]; }
    }

    /// <summary>单项页面链接：products、score、article、news、help、Packages、Integration、catalogsearch</summary>
    public static string goURL(string name, string id)
    {
        if (Rewrite)
        {
            // For example, ("news", "5") with ext "html" gives "/news/5.html".
            return "/" + name + "/" + id + Ext;
        }
        if (name == "products")
        {
            return "/product/details.aspx?Id=" + id;
        }
        // Only "score" is renamed, to "Score"; for example ("score", "5") gives
        // "/aspx/Score.aspx?Id=5".
        return "/aspx/" + (name == "score" ? "Score" : name) + ".aspx?Id=" + id;
    }

    /// <summary>分类页链接</summary>
    public static string goURL(string bigId, string smallId, string page)
    {
        if (Rewrite)
        {
            // For example, ("3", "7", "1") with ext "html" gives "/category/3_7_1.html".
            return "/category/" + bigId + "_" + smallId + "_" + page + Ext;
        }
        return "/aspx/category.aspx?bigId=" + bigId + "&smallId=" + smallId + "&page=" + page;
    }

    /// <summary>在链接后接上参数的分隔符</summary>
    public static string isURL(string url)
    {
        // "a.aspx" becomes "a.aspx?", and "a.aspx?x=1" becomes "a.aspx?x=1&".
        return url + (url.IndexOf('?') >= 0 ? "&" : "?");
    }
}
