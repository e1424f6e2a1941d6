/*
 * Renders the shopping cart held in Session["Cart_List"] as table rows (Pays) and a totals line
 * (zMoney) for the page markup. Items are separated by '#', and each item is a '|' list: id,
 * count, price, note, image, name, then a seventh field shown as is. Each id is looked up in cp,
 * and items no longer found are left out of both the rows and the total. A product whose s_Fre is
 * not "0" adds the Application["yunfei"] fee once per cart line, not per unit.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class shop_cart_Default1 : System.Web.UI.Page
{
    /// <summary>
    /// Public so the page markup can write them out; both stay null when the cart has items but
    /// none are found in cp.
    /// </summary>
    public string Pays;
    public string zMoney;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!(Page.IsPostBack))
        {
            // A missing session entry throws here; the "+a" comparison is true only for a
            // non-empty cart string.
            if (Session["Cart_List"].ToString() + "a" != "a")
            {
                ShowCartList();
            }
            else
            {
                Pays = "<tr><td colspan='8'>您的购物车为空。<a href='/'>马上去找产品吧!</a></td></tr>";
            }
        }
    }
    private void ShowCartList()
    {
        string CartList = Session["Cart_List"].ToString();
        double jszf = 0;
        string[] Cart_List = CartList.Split('#');
        // These defaults are replaced by each Split; every item needs at least seven fields or
        // index 6 throws.
        string[] CartStr = { "", "", "", "", "", "", "","", "", "", "" };
        string SubTotal = "";
        double Money = 0;
        if (CartList.Length > 0)
        {
            Money = 0;
            for (int i = 0; i < Cart_List.Length; i++)
            {
                string list = Cart_List[i];
                CartStr = list.Split('|');
                //string id, string count, string price, string bz, string logo, string mc
                SqlDataReader dr = DB.ExecuteReader("select s_jg,s_Fre from cp where id=" + CartStr[0] + "");
                if (dr.Read())
                {
                    SubTotal += "<tr><td><a href='" + STR.goURL("products", CartStr[0]) + "'><img width='80' height='60' src='" + CartStr[4] + "' /></a></td>";
                    SubTotal += "<td><a href='" + STR.goURL("products", CartStr[0]) + "'>" + CartStr[5] + "</a><br>" + CartStr[3] + "</td>";
                    // The struck-out price comes from the database, and the cart's own price is
                    // shown next to it.
                    SubTotal += "<td><span class='cgray'><strike>￥" + STR.JG(dr["s_jg"].ToString(),1) + "</strike></span></td>";
                    SubTotal += "<td><span class='green'>￥" + STR.JG(CartStr[2],1) + "</span></td>";
                    SubTotal += "<td class='Cart_I4'><input id='sl" + CartStr[0] + "' type='Text' value='" + CartStr[1] + "' class='num' /><input type='button' onclick=\"javascript:AddCommodity('" + CartStr[0] + "','sl" + CartStr[0] + "');\" value='更改' /></td>";
                    SubTotal += "<td><span>"+ CartStr[6]+"</span></td>";
                    // Line subtotal, for example price 12.5 times count 2 gives 25, shown as
                    // "25.0".
                    double xj = double.Parse(CartStr[2]) * double.Parse(CartStr[1]);
                    SubTotal += "<td><span class='green'>￥" + STR.JG(xj.ToString(),1) + "</span></td>";
                    SubTotal += "<td><label class='red'><a href=\"javascript:RemoveCommodity('" + CartStr[0] + "');\">删除</a></label></td></tr>";

                    if (dr["s_Fre"].ToString() != "0")
                    {
                        jszf += double.Parse(Application["yunfei"].ToString());
                        Money += double.Parse(Application["yunfei"].ToString());
                    }  
                    Money = Money + double.Parse(CartStr[2]) * int.Parse(CartStr[1]);
                }
                // Closing the reader also closes its connection, which was opened with
                // CloseConnection.
                dr.Close();
            }
            Pays = SubTotal;
            // Money is written as raw double text, not through JG.
            zMoney = "<label class='orange'>运费("+jszf+")</label><label>商品总金额: <span class='green'>￥" + Money.ToString() + "</span></label>";

        }
    }

}
