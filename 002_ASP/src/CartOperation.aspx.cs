/*
 * Applies one cart change chosen by the Type query value and then sends the browser back to
 * default.aspx. Type "1" removes the entry for Id, "2" passes psl to CART.CartCountAdd, and "3"
 * empties Session["Cart_List"] and Session["Cart_No"].
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
 public partial class Product_CartOperation : System.Web.UI.Page
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Needs at least two query keys, including Type and Id, or it only redirects. A Type other
        // than "1", "2" or "3" changes nothing and writes no redirect at all.
        if (Request.QueryString.Count > 1 && STR.ContactKey(Request.QueryString.AllKeys, "Type") && STR.ContactKey(Request.QueryString.AllKeys, "Id"))
        {
            string Id = STR.StrToInt(Request.QueryString["Id"]);
            switch (Request.QueryString["Type"])
            {
                //移除产品
                case "1":
                    CART.CartDel(Id);
                    Response.Write("<script language='javascript'>location.href='default.aspx';</script>");
                    break;
                //更改产品数量
                case "2":
                    string psl = STR.StrToInt(Request.QueryString["psl"]);
                    CART.CartCountAdd(Id, psl);
                    Response.Write("<script language='javascript'>location.href='default.aspx';</script>");
                    break;
                //清除购物车
                case "3":
                    Session["Cart_List"] = "";
                    Session["Cart_No"] = "";
                    Response.Write("<script language='javascript'>location.href='default.aspx';</script>");
                    break;
            }
        }
        else
        {
            Response.Write("<script language='javascript'>location.href='default.aspx';</script>");
        }
    }
}
