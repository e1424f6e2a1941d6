/*
 * Shows the session cart for checkout and turns it into a stored order. On the first load,
 * Page_Load fills the address list from the user's saved addresses and calls ShowCartList.
 * ShowCartList renders one HTML row per cart entry into Pays and puts the freight and total
 * summary into zMoney. On submit, btn_ok_Click1 takes a saved or newly typed address and may
 * register an account when the session user id is "0". It then writes the order header, one row
 * per cart entry and the stock changes, and finally empties Session["Cart_List"] and
 * Session["Cart_No"]. Both methods read the same '#'-separated entries with '|'-separated fields,
 * so they compute the total the same way.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class Product_CartConfirmation : System.Web.UI.Page
{
    public string Pays;
    public string zMoney;
    /// <summary>
    /// Inline CSS value for the new-address block. It is "display:none" once any saved address
    /// exists and "display:block" when there is none.
    /// </summary>
    public string sidz;
    public string cmbProvince;
    public string cmbCity;
    public string cmbArea;
    /// <summary>
    /// Doubles every single quote so the value can sit inside a '...' SQL literal. A null value is
    /// returned unchanged, and concatenating it adds nothing to the query.
    /// </summary>
    private static string SqlStr(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // The appended "a" makes the test true only when the cart string is empty or null. The
        // script then sends the top window to the parent folder, and Response.End stops the page.
        if (Session["Cart_List"].ToString() + "a" == "a") {
            Response.Write("<script language='javascript'>alert('您的购物车内无商品存在。');top.location.href='../';</script>");
            Response.End();
        }
        if (!IsPostBack && (Session["Cart_List"].ToString() + "a" != "a"))
        {            
            int i = 0;
            DataTable myTable;
            // Each saved address row of the current user becomes one radio item whose value is the
            // row id. A row with state "1" is preselected.
            myTable = DB.GetTable("select * from udz where uid=" + Session["user_id"].ToString());
            foreach (DataRow row in myTable.Rows)
            {
                udz1.Items.Add(row["dq1"].ToString() + row["dq2"].ToString() + row["dq3"].ToString() + " " + row["address"].ToString() + "(收货人：" + row["name"].ToString() + " 电话：" + row["tel"].ToString() + " 邮编：" + row["code"].ToString() + ")");
                this.udz1.Items[i].Value = row["id"].ToString();
                if (row["state"].ToString() == "1")
                {
                    this.udz1.Items[i].Selected = true;
                }
                i++;
                // Set inside the loop, so it only becomes "display:none" when at least one saved
                // address was read.
                this.sidz = "display:none";
            }
            // The last item, with value "0", stands for a new address typed into the form. With
            // two saved addresses it sits at index 2, which is the i reached after the loop.
            this.udz1.Items.Add("其它收货地址");
            this.udz1.Items[i].Value = "0";
            // With no saved address, the "0" item is at index 0, so it is selected and the
            // new-address block is shown.
            if (this.sidz + "a" == "a")
            {
                this.udz1.Items[0].Selected = true;
                this.sidz = "display:block";
            }
            udz1.Attributes.Add("onclick", "select()");
            btn_ok.Attributes.Add("onclick", "return check_form();");
            ShowCartList();
        }
    }
    /// <summary>
    /// Freight is added once per entry whose product has s_Fre other than "0", not once per unit.
    /// Example with freight 8 in Application["yunfei"]: entries 10 x 3 with s_Fre "1" and 5 x 2
    /// with s_Fre "0" give jszf 8 and Money 8 + 30 + 10 = 48.
    /// </summary>
    private void ShowCartList()
    {
        string CartList = Session["Cart_List"].ToString();
        double jszf = 0;
        // Called before Session["Cart_No"] is read for the summary built below.
        CART.OrderNoCreate(1);
        string[] Cart_List = CartList.Split('#');
        string[] CartStr = { "", "", "", "", "", "", "", "", "" };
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
                SqlDataReader dr = DB.ExecuteReader("select * from cp where id=" + CartStr[0]+"");
                // Only an entry whose product row still exists gets a table row and freight. The
                // reader is closed in either case.
                if (dr.Read())
                {
                    SubTotal += "<tr><td><a href='" + STR.goURL("products", CartStr[0]) + "'><img width='80' height='60' src='" + CartStr[4] + "' /></a></td>";
                    SubTotal += "<td><a href='" + STR.goURL("products", CartStr[0]) + "'>" + CartStr[5] + "</a><br>" + CartStr[3] + "</td>";
                    // The struck-through price comes from the product row. The charged price, the
                    // count and field 6 come from the cart entry.
                    SubTotal += "<td><span class='cgray'><strike>￥" + STR.JG(dr["s_jg"].ToString(),1) + "</strike></span></td>";
                    SubTotal += "<td><span class='green'>￥" + STR.JG(CartStr[2],1) + "</span></td>";
                    SubTotal += "<td class='Cart_I4'>" + CartStr[1] + "</td>";
                    double xj = double.Parse(CartStr[2]) * double.Parse(CartStr[1]);
                    SubTotal += "<td><span>" + CartStr[6] + "</span></td>";
                    SubTotal += "<td><span class='green'>￥" + STR.JG(xj.ToString(),1) + "</span></td></tr>";
                    if (dr["s_Fre"].ToString() != "0")
                    {
                        jszf += double.Parse(Application["yunfei"].ToString());
                        Money += double.Parse(Application["yunfei"].ToString());
                    }                    
                }
                dr.Close();
                // Added even when no product row was found. It uses int.Parse, so the count field
                // must be whole-number text.
                Money = Money + double.Parse(CartStr[2]) * int.Parse(CartStr[1]);

            }                       
            Pays = SubTotal;
            zMoney = "<p>订购单号：" + Session["Cart_No"].ToString() + "</p><p>+ 运费：￥" + jszf + "元</p><p class=\"all\"><span class=\"corg fb\">订单总计：￥" + Money.ToString() + "元 </span></p>";

        }
    }
    /// <summary>
    /// Collects the delivery details into personInfo: 0 name, 1 full address, 2 tel, 3 phone, 4
    /// code, 5 invoice flag and 6 remark. The order is saved only when name and address are present
    /// and at least one of tel and phone is given. Otherwise only the closing alert is written and
    /// nothing is stored.
    /// </summary>
    protected void btn_ok_Click1(object sender, EventArgs e)
    {
        string[] personInfo = { "", "", "", "", "", "", "" };
        string strUdz = udz1.SelectedValue;        
        if (strUdz == "0")
        {
            string cmbProvince = Request.Form["cmbProvince"];
            string cmbCity = Request.Form["cmbCity"];
            string cmbArea = Request.Form["cmbArea"];
            string saddress = STR.GetStr(OADDRESS.Text, 80);
            personInfo[0] = STR.GetStr(ONAME.Text, 8);
            // The stored address joins the three posted region values and the street text with no
            // separator. Saved addresses are rebuilt the same way in the other branch.
            personInfo[1] = cmbProvince + cmbCity + cmbArea + saddress;
            personInfo[2] = STR.GetStr(OTEL.Text, 13);
            personInfo[3] = STR.GetStr(OPHONE.Text, 13);
            personInfo[4] = STR.GetStr(OCODE.Text, 6);
            // A visitor whose session user id is "0" and who gave a phone value gets an account
            // named by that value, with the MD5 hash of the same value as password. This happens
            // only if that username does not exist yet; otherwise the session id stays "0" and the
            // order is stored under it.
            if (Session["user_id"].ToString() == "0" && personInfo[3] + "a" != "a")
            {
                string pas = FormsAuthentication.HashPasswordForStoringInConfigFile(personInfo[3], "MD5").ToLower();
                if (DB.GetTable("select id from U where username='" + SqlStr(personInfo[3]) + "'").Rows.Count == 0)
                {
                    string strsql = "insert into U([username],[password],state,ip,ul,name,tel,phone,dq1,dq2,dq3,address,code) values('" + SqlStr(personInfo[3]) + "','" + pas + "','1','" + SqlStr(STR.GetClientIP()) + "',1,";
                    strsql += "'" + SqlStr(personInfo[0]) + "','" + SqlStr(personInfo[2]) + "','" + SqlStr(personInfo[3]) + "','" + SqlStr(cmbProvince) + "','" + SqlStr(cmbCity) + "','" + SqlStr(cmbArea) + "','" + SqlStr(saddress) + "','" + SqlStr(personInfo[4]) + "')";                    
                    DB.ExecuteSql(strsql);
                    // The new id is read back by username, so this relies on usernames being
                    // unique, which the check above keeps for this insert.
                    Session["user_id"] = DB.Readzid("select id from U where username=@username", "id", new SqlParameter("@username", personInfo[3]));
                    Session["user_name"] = personInfo[0];
                    strsql = "insert into udz(uid,name,phone,tel,address,dq1,dq2,dq3,code) values(";
                    strsql += Session["user_id"].ToString() + ",'" + SqlStr(personInfo[0]) + "','" + SqlStr(personInfo[3]) + "','" + SqlStr(personInfo[2]) + "','" + SqlStr(saddress) + "','" + SqlStr(cmbProvince) + "','" + SqlStr(cmbCity) + "','" + SqlStr(cmbArea) + "','" + SqlStr(personInfo[4]) + "')";
                    DB.ExecuteSql(strsql);
                    // The cookie lasts 1000 days. It carries the new id passed through
                    // PowerCheck.CookieValue, plus the display name.
                    HttpCookie u_cookie = new HttpCookie("shop_user_id");
                    u_cookie.Expires = System.DateTime.Now.AddDays(1000);
                    u_cookie["userid"] = PowerCheck.CookieValue(Session["user_id"].ToString());
                    u_cookie["username"] = Session["user_name"].ToString();
                    Response.Cookies.Add(u_cookie);
                }
            }
            //自动用户处理

        }
        else {            
            int udzId;
            // A non-numeric or unknown address id leaves personInfo empty, and the completeness
            // check below then rejects the order.
            if (int.TryParse(strUdz, out udzId))
            {
                foreach (DataRow row in DB.GetTable("select * from udz where Id=" + udzId.ToString()).Rows) {
                    personInfo[0] = row["name"].ToString();
                    personInfo[1] = row["dq1"].ToString() + row["dq2"].ToString() + row["dq3"].ToString() + row["address"].ToString();
                    personInfo[2] = row["tel"].ToString();
                    personInfo[3] = row["phone"].ToString();
                    personInfo[4] = row["code"].ToString();
                }
            }
        }
        if (fpiao.Checked)
        {
            personInfo[5] = "1";
        }
        else {
            personInfo[5] = "0";
        }
        // The remark keeps this fixed text unless the remark box holds something.
        personInfo[6] = "无备注";
        if (s_bz.Text + "a"!="a"){
            personInfo[6] = s_bz.Text;
        }
        if (!(personInfo[0] == "" || personInfo[1] == "")) {
            if (!(personInfo[2] == "" && personInfo[3] == ""))
            {
                //保存订单
                string Cart_No = Session["Cart_No"].ToString();
                string[] CartStr = { "", "", "", "", "", "", "" };
                string strsql = "";
                string[] Cart_List = Session["Cart_List"].ToString().Split('#');
                double jine = 0;
                double zjf = 0;
                // Recomputes the total the same way ShowCartList displays it: with freight 8,
                // entries 10 x 3 with freight and 5 x 2 without give jine 48. zjf adds field 6 of
                // each entry once, without multiplying it by the count.
                for (int i = 0; i < Cart_List.Length; i++)
                {
                    string list = Cart_List[i];
                    CartStr = list.Split('|');
                    //string id, string count, string price, string bz, string logo, string mc
                    jine += double.Parse(CartStr[1]) * double.Parse(CartStr[2]);
                    zjf += double.Parse(CartStr[6]);
                    if (DB.Readzid("select s_Fre from cp where 1=1 and id=" + CartStr[0], "s_Fre") != "0")
                    {
                        jine += double.Parse(Application["yunfei"].ToString());
                    }
                }
                // The header starts with state "000", a fixed shipping text and OYf 0. The payment
                // column takes the chosen uzffs value, which succeed.aspx later compares against
                // its cash-on-delivery text.
                strsql = "insert into cpo(Ono,uid,Payment,Ship,state,Moneys,Oname,Oaddress,Otel,Ophone,Ocode,Invoice,OYf,BZ,OScore,otype) values('" + Cart_No + "'," + Session["user_id"].ToString() + ",'" + SqlStr(uzffs.SelectedValue) + "','卖家配送','000'," + jine.ToString() + ",";
                strsql += "'" + SqlStr(personInfo[0]) + "','" + SqlStr(personInfo[1]) + "','" + SqlStr(personInfo[2]) + "','" + SqlStr(personInfo[3]) + "','" + SqlStr(personInfo[4]) + "','" + personInfo[5] + "',0,'" + SqlStr(personInfo[6]) + "'," + zjf.ToString() + ",'0')";
                DB.ExecuteSql(strsql);
                // The order id is looked up by order number, so Session["Cart_No"] must be unique
                // among stored orders for the line rows to attach to the right header.
                string Oid = DB.Readzid("select id from cpo where ono=@ono", "id", new SqlParameter("@ono", Cart_No));
                // One line row per cart entry, holding product id, name, count, price and
                // packaging label.
                for (int i = 0; i < Cart_List.Length; i++)
                {
                    string list = Cart_List[i];
                    CartStr = list.Split('|');
                    //string id, string count, string price, string bz, string logo, string mc ,string logo
                    strsql = "insert into cpos(OId,PId,PName,PSl,PJg,Pbz,uid) values(";
                    strsql += Oid + "," + CartStr[0] + ",'" + SqlStr(CartStr[5]) + "'," + CartStr[1] + "," + CartStr[2] + ",'" + SqlStr(CartStr[3]) + "'," + Session["user_id"].ToString() + ")";
                    DB.ExecuteSql(strsql);
                }
                // Stock moves in one statement for every product in this order. s_sl drops and
                // s_buy rises by the summed quantity, so two entries of the same product with 2
                // and 3 units move both columns by 5.
                DB.ExecuteSql("update cp set s_sl=s_sl-(select sum(psl) from cpos where oid=" + Oid + " and pid=cp.id),s_buy=s_buy+(select sum(psl) from cpos where oid=" + Oid + " and pid=cp.id) where id in (select pid from cpos where oid="+Oid+")");
                // With the cart and order number cleared, a reload of this page hits the
                // empty-cart redirect instead of storing the order a second time.
                Session["Cart_List"] = "";
                Session["Cart_No"] = "";
                Response.Write("<script language='javascript'>top.location.href='succeed.aspx?Id=" + Oid + "';</script>");
                // Skips the incomplete-address alert written below.
                return;
            }
        }
        Response.Write("<script language='javascript'>alert('收货地址资料不完整，请再检查一次。');</script>");
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.TextBox OADDRESS;
    protected global::System.Web.UI.WebControls.TextBox OCODE;
    protected global::System.Web.UI.WebControls.TextBox ONAME;
    protected global::System.Web.UI.WebControls.TextBox OPHONE;
    protected global::System.Web.UI.WebControls.TextBox OTEL;
    protected global::System.Web.UI.WebControls.Button btn_ok;
    protected global::System.Web.UI.WebControls.CheckBox fpiao;
    protected global::System.Web.UI.WebControls.TextBox s_bz;
    /// <summary>
    /// Holds the saved addresses plus the "0" new-address item; its selected value picks the branch
    /// taken in btn_ok_Click1.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButtonList udz1;
    protected global::System.Web.UI.WebControls.RadioButtonList uzffs;
    #endregion
}
