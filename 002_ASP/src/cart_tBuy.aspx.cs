/*
 * Adds every product of a package record to the cart from a posted form, then redirects to
 * Confirmation.aspx. The tc row named by productId holds parallel comma lists of product ids and
 * prices. Each listed product found in cp is added with the posted qty, a checked packaging choice
 * and a price scaled by the values from CART.userZk.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class cart_tbuy : System.Web.UI.Page
{
    protected double[] userUl;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!(Page.IsPostBack))
        {
            string Pid = "";
            string PJg = "";
            string PJgOne = "0";
            string logo = "";
            string mc = "";
            if (STR.ContactKey(Request.Form.AllKeys, "productId") && STR.ContactKey(Request.Form.AllKeys, "qty"))
            {
                userUl = CART.userZk();
                string itemID = STR.StrToInt(Request.Form.Get("productId"));
                string qty = STR.StrToInt(Request.Form.Get("qty"));
                DataTable myTable;
                // Only a tc row with state "1" counts. If none is found, Pid stays empty and the
                // error text ends the response.
                myTable = DB.GetTable("select * from tc where state='1' and id=" + itemID);
                foreach (DataRow row in myTable.Rows)
                {
                    Pid = row["pid"].ToString();
                    PJg = row["pjg"].ToString();
                }
                if (Pid + "a" != "a")
                {
                    string[] sJg = PJg.Split(',');
                    string[] sPid = Pid.Split(',');
                    myTable = DB.GetTable("select * from cp where id in (" + Pid + ")");
                    foreach (DataRow row in myTable.Rows)
                    {
                        string sbz = Request.Form.Get("bz" + row["id"].ToString());
                        //包装须是该商品自己的选项之一，价格不由客户端定
                        if (sbz + "a" == "a" || Array.IndexOf(row["kzvalue"].ToString().Split('|'), sbz) < 0)
                        {
                            sbz = "0,随机包装";
                        }
                        // The price is the pjg entry at the same position as this product in pid:
                        // with pid "3,7" and pjg "20,15", product 7 gets 15. A price of "0" means
                        // the product is not added.
                        PJgOne = sJg[Array.IndexOf(sPid, row["id"].ToString())];
                        logo = STR.FirstLogo(row["s_logo"].ToString(), "78_62/");
                        mc = row["s_mc"].ToString();
                        if (!PJgOne.Equals("0"))
                        {
                            string[] sBzZj = sbz.Split(',');
                            // With userUl[0] at 0.9 and a surcharge of 2, a price of 15 becomes
                            // 15.5. The seventh cart field is that price times userUl[1],
                            // formatted by STR.JG.
                            PJgOne = (double.Parse(PJgOne) * userUl[0] + double.Parse(sBzZj[0])).ToString();
                            sbz = sBzZj[1];

                            string s = STR.JG((double.Parse(PJgOne) * userUl[1]).ToString(), 0);
                            CART.CartAdd(row["id"].ToString(), qty, PJgOne, sbz, logo, mc, s);
                        }
                    }
                    Response.Redirect("Confirmation.aspx", true);
                }
                else
                {
                    Response.Write("错误的订单信息");
                    Response.End();
                }
            }
        }
    }
}
