/*
 * Adds one score-priced product to the separate sCART cart and redirects to sConfirmation.aspx.
 * The price is the product's scores column, with no userZk scaling and no packaging surcharge.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class product_sbuy : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!(Page.IsPostBack))
        {
            string ms = "0";
            string Url = STR.StrToInt(Request.QueryString.Get("url"));
            string logo = "";
            string mc = "";
            //点击“放入购物车”的时候会进入到这里，如果是多个的话，productId和qty都是隐藏的输入框变量
            if (STR.ContactKey(Request.QueryString.AllKeys, "productId") && STR.ContactKey(Request.QueryString.AllKeys, "qty"))
            {
                string itemID = STR.StrToInt(Request.QueryString.Get("productId"));
                string qty = STR.StrToInt(Request.QueryString.Get("qty"));
                string s_bz = Request.QueryString.Get("s_bz");
                if (s_bz + "a" == "a")
                {
                    s_bz = "0,随机包装";
                }
                DataTable myTable;
                // Only a product with s_ck "1" and score "1" is found. With no row, ms stays "0"
                // and the error text ends the response.
                myTable = DB.GetTable("select scores,s_logo,s_mc from cp where s_ck='1' and score='1' and id=" + itemID);

                foreach (DataRow row in myTable.Rows)
                {
                    ms = row["scores"].ToString();
                    logo = STR.FirstLogo(row["s_logo"].ToString(),"78_62/");
                    mc = row["s_mc"].ToString();
                }
                if (!ms.Equals("0"))
                {
                    // Only the label part of the "surcharge,label" value is kept. The packaging is
                    // not checked against product options here, and the seventh cart field is
                    // always "0".
                    string[] sBzZj = s_bz.Split(',');
                    string sbzr = "0";
                    s_bz = sBzZj[1];
                    sCART.CartAdd(itemID, qty, ms, s_bz, logo, mc, sbzr);
                    //如果是点击结算，则进入订单信息写操作
                    Response.Redirect("sConfirmation.aspx", true);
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
