/*
 * Adds one regular product to the cart from query values, then either redirects to default.aspx or
 * closes the window, depending on url. The price is the product's base or alternative price,
 * scaled by CART.userZk, plus the surcharge of a packaging option the product itself lists.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class product_buy : System.Web.UI.Page
{
    protected double[] userUl;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!(Page.IsPostBack))
        {
            //添加购物车
            string ms = "0";  //默认市场价
            string Url = STR.StrToInt(Request.QueryString.Get("url"));
            string logo = "";
            string mc = "";
            if (STR.ContactKey(Request.QueryString.AllKeys, "productId") && STR.ContactKey(Request.QueryString.AllKeys, "qty"))
            {
                userUl = CART.userZk();
                string itemID = STR.StrToInt(Request.QueryString.Get("productId"));
                string qty = STR.StrToInt(Request.QueryString.Get("qty"));
                string s_bz = Request.QueryString.Get("s_bz");
                if (s_bz + "a" == "a")
                {
                    s_bz = "0,随机包装";
                }
                DataTable myTable;
                // Only a product with s_ck "1" and score "0" is found. With no row, ms stays "0"
                // and the error text ends the response.
                myTable = DB.GetTable("select ms,msPrice,s_jg,s_logo,s_mc,kzvalue from cp where s_ck='1' and score='0' and id=" + itemID);
                //如果参数中传递了ID就使用指定产品ID
                foreach (DataRow row in myTable.Rows)
                {
                    // A product whose ms column is "0" is charged its s_jg price; any other value
                    // means msPrice.
                    if (row["ms"].ToString()=="0"){
                         ms = row["s_jg"].ToString();
                    }
                    else
                    {
                        ms = row["msPrice"].ToString();
                    }
                    logo = STR.FirstLogo(row["s_logo"].ToString(), "78_62/");
                    mc = row["s_mc"].ToString();
                    //包装须是该商品自己的选项之一，价格不由客户端定
                    if (Array.IndexOf(row["kzvalue"].ToString().Split('|'), s_bz) < 0)
                    {
                        s_bz = "0,随机包装";
                    }
                }
                if (!ms.Equals("0"))
                {
                    string[] sBzZj = s_bz.Split(',');
                    // s_bz has the form "surcharge,label". For example, price 100, userUl[0] 0.95
                    // and surcharge 5 give 100; only the label is kept as packaging text.
                    ms = (double.Parse(ms) * userUl[0] + double.Parse(sBzZj[0])).ToString();
                    s_bz = sBzZj[1];

                    string s = STR.JG((double.Parse(ms) * userUl[1]).ToString(), 0);
                    CART.CartAdd(itemID, qty, ms, s_bz, logo, mc, s);
                    //点击购买时传递0值进行购物车跳转更好用户浏览信息，点击添加购物车则传递1值防止页面跳转
                    if (Url == "0")
                    {
                        // Reached when url is "0"; any other url value closes the window instead.
                        Response.Redirect("default.aspx", true);
                    }
                    else
                    {
                        Response.Write("<script>window.close();</script>");
                    }
                }
                else
                {
                    Response.Write("错误的订单生成!");
                    Response.End();
                }
            }
        }//End Page.IsPostBack
    }
}
