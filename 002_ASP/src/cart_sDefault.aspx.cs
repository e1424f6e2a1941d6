/*
 * Renders the points-exchange cart from Session["sCart_List"], using the same '#' and '|' item
 * format as the regular cart. Table rows go into Pays and a points total into zMoney. Links point
 * to score pages, prices are shown as plain points with no currency sign, and no freight is ever
 * added. Each item id goes through STR.StrToInt before the cp lookup, so a non-numeric id queries
 * id 0.
 */
using System;
using System.Web.UI;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class shop_cart_sDefault1 : System.Web.UI.Page
{
    public string Pays;
    public string zMoney;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing session entry throws here; only an empty string shows the empty-cart row.
            if (Session["sCart_List"].ToString() != "")
            {
                ShowCartList();
            }
            else
            {
                // With rewriting off this links to "/aspx/Integration.aspx?Id=1".
                Pays = "<tr><td colspan='8'>您的购物车为空。<a href='" + STR.goURL("Integration", "1") + "'>马上去找可兑换的商品吧!</a></td></tr>";
            }
        }
    }
    private void ShowCartList()
    {
        string s = Session["sCart_List"].ToString();
        string[] cart = s.Split('#');
        string[] cou = { "", "", "", "", "", "", "", "", "", "", "" };
        string zfjg = "";
        double zzj = 0;
        double zj = 0;
        if (s.Length > 0)
        {
            zzj = 0;
            for (int i = 0; i < cart.Length; i++)
            {
                cou = cart[i].Split('|');
                SqlDataReader sdr = DB.ExecuteReader("select s_jg,s_Fre from cp where id=" + STR.StrToInt(cou[0]));
                if (sdr.Read())
                {
                    zfjg += "<tr><td><a href='" + STR.goURL("score", cou[0]) + "'><img width='80' height='60' src='" + cou[4] + "' /></a></td>";
                    zfjg += "<td><a href='" + STR.goURL("score", cou[0]) + "'>" + cou[5] + "</a><br>" + cou[3] + "</td>";
                    zfjg += "<td><span class='cgray'><strike>￥" + STR.JG(sdr["s_jg"].ToString(), 1) + "</strike></span></td>";
                    zfjg += "<td><span class='green'>" + cou[2] + "</span></td>";
                    zfjg += "<td class='Cart_I4'><input id='sl" + cou[0] + "' type='Text' value='" + cou[1] + "' class='num' /><input type='button' onclick=\"javascript:AddCommodity('" + cou[0] + "','sl" + cou[0] + "');\" value='更改' /></td>";
                    zfjg += "<td><span>" + cou[6] + "</span></td>";
                    // Line subtotal in points, for example 200 points times 3 gives 600, shown as
                    // "600.0".
                    zj = double.Parse(cou[2]) * double.Parse(cou[1]);
                    zfjg += "<td><span class='green'>" + STR.JG(zj.ToString(), 1) + "</span></td>";
                    zfjg += "<td><label class='red'><a href=\"javascript:RemoveCommodity('" + cou[0] + "');\">删除</a></label></td></tr>";
                    // Only items still in the database count towards the total.
                    zzj += (double.Parse(cou[2])) * int.Parse(cou[1]);
                }
                // Releases the connection together with the reader.
                sdr.Close();
              
            }
            Pays = zfjg;
            // For example, lines of 200×3 and 50×2 give a total of 700.
            zMoney = "<label class='orange'>免运费</label><label>商品总积分: <span class='green'>" + zzj.ToString() + "</span></label>";
        }
    }
    
}
