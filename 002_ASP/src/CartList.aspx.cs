/*
 * Renders the mini shopping cart as script. Session "Cart_List" holds goods and "sCart_List" holds
 * points items. Each is a string of records separated by '#' whose fields are separated by '|'.
 * Field 0 is the id, 1 the quantity, 2 the price, 4 the image and 5 the title. Both lists are
 * turned into HTML blocks and written with document.write. The record count is then appended to
 * the #PublicCartCount element.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// 购物清单
/// </summary>
public partial class tool_CartList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string listAll = ""; //初始化购物车列表
            int strNumber = 0; //初始化购物车数量
            bool Cart_List_Have = false; //初始化购物车是否有内容,默认没有.

            //如果商品购物车有内容.
            if (Session["Cart_List"].ToString() + "a" != "a")
            {
                // The flag is set per list, so either list alone is enough to suppress the
                // empty-cart message.
                Cart_List_Have = true; //购物车有内容

                // For example, "12|2|99.00|x|a.jpg|Pen" yields id 12, quantity 2, price 99.00,
                // image a.jpg and title Pen.
                string[] Cart_List_Arr = Session["Cart_List"].ToString().Split('#'); //得到购物车数组
                string[] Cart_List_Str = { "", "", "", "", "" };

                // The count is the number of records, not the sum of quantities: two records with
                // quantity 3 each count as 2.
                strNumber = Cart_List_Arr.Length; //将商品的购物车数量累加
                for (int i = 0; i < Cart_List_Arr.Length; i++)
                {
                    // Split replaces the initial array, and since index 5 is read, any record with
                    // fewer than six fields throws IndexOutOfRangeException.
                    Cart_List_Str = Cart_List_Arr[i].Split('|');
                    // Goods link to their page through STR.goURL with "products", and their delete
                    // link goes to Operation.aspx with the record id.
                    listAll = listAll + "<div class=\"cart_pro\"><div class=\"cart_pro_img\"><a href=\"" + STR.goURL("products", Cart_List_Str[0]) + "\" target=\"_blank\"><img src=\"" + Cart_List_Str[4] + "\" /></a></div>";
                    listAll = listAll + "<div class=\"cart_pro_c\"><div class=\"cart_pro_t\">" + Cart_List_Str[5] + "</div><div><label class=\"cart_pro_p\">￥<span class=\"orange\"><span class=\"price\">" + Cart_List_Str[2] + "</span></span>X<span class=\"orange\">" + Cart_List_Str[1] + "</span></label><label class=\"cart_del\"><span class=\"red\"><a href=\"/cart/Operation.aspx?Type=1&Id=" + Cart_List_Str[0] + "\" class=\"del\">删除</a></span></label><del></del></div></div><div class=\"clear\"></div></div>";
                }
            }
            //如果积分购物车有内容
            if (Session["sCart_List"].ToString() + "a" != "a")
            {
                Cart_List_Have = true; //购物车有内容

                string[] Cart_List_Arr = Session["sCart_List"].ToString().Split('#'); //得到购物车数组
                string[] Cart_List_Str = { "", "", "", "", "" };

                // Points items add to the same count, so the badge shows goods and points records
                // together.
                strNumber = strNumber + Cart_List_Arr.Length; //将商品的购物车数量累加
                for (int i = 0; i < Cart_List_Arr.Length; i++)
                {
                    Cart_List_Str = Cart_List_Arr[i].Split('|');                   
                    // Points items use STR.goURL with "score", show the price labelled as points,
                    // and delete through sOperation.aspx.
                    listAll = listAll + "<div class=\"cart_pro\"><div class=\"cart_pro_img\"><a href=\"" + STR.goURL("score", Cart_List_Str[0]) + "\" target=\"_blank\"><img src=\"" + Cart_List_Str[4] + "\" /></a></div>";
                    listAll = listAll + "<div class=\"cart_pro_c\"><div class=\"cart_pro_t\">" + Cart_List_Str[5] + "</div><div><label class=\"cart_pro_p\">积分<span class=\"orange\"><span class=\"price\">" + Cart_List_Str[2] + "</span></span>X<span class=\"orange\">" + Cart_List_Str[1] + "</span></label><label class=\"cart_del\"><span class=\"red\"><a href=\"/cart/sOperation.aspx?Type=1&Id=" + Cart_List_Str[0] + "\" class=\"del\">删除</a></span></label><del></del></div></div><div class=\"clear\"></div></div>";
                }
            }

            //如果购物车没有东西,则提示
            if (Cart_List_Have == false)
            {
                // This replaces the list only when both session strings were empty, in which case
                // strNumber stays 0.
                listAll = "<div class=\"no_cart\">您的购物车中暂无商品，赶快选择心爱的商品吧！</div>";
            }

            //如果列表有内容,则输出
            // The list sits in a single-quoted script string, so it goes through JsString.
            Response.Write("document.write('" + PowerCheck.JsString(listAll) + "');" + "jQuery('#PublicCartCount').append('" + strNumber + "');");
        }
    }
}
