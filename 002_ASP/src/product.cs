/*
 * Renders the product category menu as HTML and formats a unit price. ReadProductList loops over
 * top-level categories (upid 0) and embeds each one's child links from smallProductList; both
 * levels are sorted by sort, then by id.
 */
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

/// <summary>
///product 的摘要说明
/// </summary>
public class product
{
	public product()
	{
	}

    //产品分类
    public static string ReadProductList()
    {
        string t = "";
        //一级分类
        foreach (DataRow a in DB.GetTable("select id,name from cpc where 1=1 and upid=0 order by sort asc,id asc").Rows)
        {
            t = t + "<div class=\"nav_items\"><div class=\"nav_items_t\"><a href=\"" + STR.goURL(a["id"].ToString(), "0", "0") + "\">" + a["name"].ToString() + "</a></div><div class=\"nav_items_c\">";
            //二级分类
            t = t + smallProductList(a["id"].ToString());
            t = t + "</div><div class=\"clear\"></div></div>";
        }
        return t;
    }

    //产品二分类
    public static string smallProductList(string id)
    {
        string t = "";
        long upid;
        // A non-numeric id returns an empty string without running a query.
        if (!long.TryParse(id, out upid))
        {
            return t;
        }
        //二级分类
        foreach (DataRow a in DB.GetTable("select id,name from cpc where upid=" + upid.ToString() + " order by sort asc,id asc").Rows)
        {
            t = t + "<label><a href=\"" + STR.goURL(id, a["id"].ToString(), "0") + "\">" + a["name"].ToString() + "</a></label>";
        }
        return t;
    }
    
    //取单价相关
    public static string jinjia(string ke, string jg)
    {
        double a = double.Parse(ke);
        double b = double.Parse(jg);
        // Scales the price to 500 units of ke; for ke 250 and jg 10, c is 2 and the text is
        // "20元/500克".
        double c = 500 / a;
        b = b * c;
        return b.ToString() + "元/500克";
    }
}
