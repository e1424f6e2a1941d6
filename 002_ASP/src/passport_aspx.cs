/*
 * Pages of a shop's member area: the order list and order detail with payment from the account
 * balance, the login form and its credential check, profile and password editing, delivery address
 * editing, a list of items from completed orders, and customer feedback. Every page except the two
 * login pages first calls PowerCheck.LoginOrRedirect with Session["user_id"], which join_usercheck
 * sets after a matching password, so a sign-in must come before any other page is used. Each page
 * fills its controls only on the first GET and handles changes in button or pager postbacks.
 * Orders carry a three-character state code that moves through "000", "100", "110" and "111", and
 * both the list labels and the detail page branch on it. Most SQL is built by joining the session
 * user id into the text, so each query only sees rows of the signed-in user.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Data.SqlClient;
using Wuqi.Webdiyer;

/// <summary>
/// Paged list of the signed-in user's orders, newest first, shown in a Repeater or replaced by a
/// "no data" row.
/// </summary>
public class passport_order : System.Web.UI.Page
{
    protected control_header Header1;
    protected control_passport_left Passport_left1;
    protected Repeater data1;
    protected HtmlTableRow nodata1;
    protected AspNetPager Pager1;
    protected control_footer Footer1;

    protected void Page_Load(object sender, EventArgs e)
    {
        
        // Session["user_id"] must already hold a value, because ToString is called on it directly
        // before the login check runs.
        PowerCheck.LoginOrRedirect(Session["user_id"].ToString(), this.Page);
        
        if (!IsPostBack)
        { ProcedurePage(); }
    }

    

    //设定分页过程

    private void ProcedurePage()
    {
        //设置总记录数
        Pager1.RecordCount = DB.Query("select * from cpo where uid=" + Session["user_id"].ToString()).Tables[0].Rows.Count;
        // With no orders the method shows the nodata1 row, hides the repeater and returns before
        // running the page query.
        if (Pager1.RecordCount <= 0) { nodata1.Visible = true; data1.Visible = false; return; }

        // Orders are sorted by id descending so the first page holds the most recent orders.
        string strWhere = "select * from cpo where  uid=" + Session["user_id"].ToString() + " order by id desc";
        SqlDataAdapter adapter = new SqlDataAdapter(strWhere, DB.connectionString);
        DataSet ds = new DataSet();

        // The fill skips PageSize * (CurrentPageIndex - 1) rows and keeps at most PageSize rows;
        // with PageSize 10 and page index 3 it skips 20 rows and loads rows 21 to 30.
        adapter.Fill(ds, Pager1.PageSize * (Pager1.CurrentPageIndex - 1), Pager1.PageSize, "cpo");

        
        // Binding to the named table "cpo" matches the table name passed to Fill above.
        data1.DataSource = ds.Tables["cpo"];
        data1.DataBind();
        nodata1.Visible=false;
        data1.Visible = true;
    }

    /// <summary>
    /// Pager postbacks land here: the new index is stored first so ProcedurePage computes its
    /// offset from the requested page.
    /// </summary>
    protected void Pager1_PageChanging(Object src, PageChangingEventArgs e)
    {
        //页码改变时发生
        Pager1.CurrentPageIndex = e.NewPageIndex;
        ProcedurePage();
    }

    /// <summary>
    /// Turns an order state code into a display label for the list; "110" yields the
    /// awaiting-receipt label, and any code outside the four cases returns an empty string.
    /// </summary>
    public string STATE(string state)
    {
        string redT = "";
        switch (state)
        {
            case "000":
                redT = "待支付";
                break;
            case "100":
                redT = "待发货";
                break;
            case "110":
                redT = "待收货";
                break;
            case "111":
                redT = "已完成";
                break;
        }
        return redT;
    }
}

/// <summary>
/// Detail page for one order of the signed-in user, showing the buyer, delivery data, timestamps,
/// shipping info and line items, with buttons to pay from the balance or confirm receipt.
/// </summary>
public class passport_orders : System.Web.UI.Page
{
    /// <summary>
    /// Shipping summary text, public so the page can read it when rendering; set to the
    /// not-yet-shipped text for states "000" and "100".
    /// </summary>
    public string fh_list;
    protected control_header Header1;
    protected control_passport_left Passport_left1;
    protected Label ono;
    protected Label lab_id;
    protected Label buyer;
    protected Label name;
    protected Label address1;
    protected Label code;
    protected Label tel;
    protected Label phone;
    protected Label payment;
    protected Label bz;
    protected Label time1;
    protected Label time2;
    protected Label time3;
    protected Label time4;
    protected Label state;
    protected Button btn_state1;
    protected Button btn_state2;
    protected Button btn_state3;
    protected DataGrid RichData1;
    protected Label ship;
    protected Label ships;
    protected Label moneys;
    protected HtmlForm form1;
    protected control_footer Footer1;

    protected void Page_Load(object sender, System.EventArgs e)
    {
     
        PowerCheck.LoginOrRedirect(Session["user_id"].ToString(), this.Page);
        
        Session["user_menu_id"] = "menu2";
        if (!IsPostBack)
        {
            // The page only proceeds when the query string contains the key "Id"; otherwise the
            // branch below ends the response with nothing rendered.
            if (Request.QueryString.Count > 0 && STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                // The normalised Id is kept in lab_id so the postback handlers below can reuse it
                // after the query string is no longer read.
                lab_id.Text = STR.StrToInt(Request.QueryString["Id"]);

                // Filtering on both Id and uid means an order id that belongs to another user
                // returns no rows.
                DataTable orderTable = DB.GetTable("select * from cpo where Id=" + lab_id.Text + " and uid=" + Session["user_id"].ToString());
                // No matching row ends the response, so the loop below never runs on a foreign or
                // missing order.
                if (orderTable.Rows.Count == 0)
                { Response.End(); }

                foreach (DataRow row in orderTable.Rows)
                {
                    ono.Text = row["ono"].ToString();
                    name.Text = row["oname"].ToString();
                    tel.Text = row["otel"].ToString();
                    phone.Text = row["ophone"].ToString();
                    code.Text = row["ocode"].ToString();
                    payment.Text = row["Payment"].ToString();
                    bz.Text = row["bz"].ToString();
                    time1.Text = "下单时间：" + row["time1"].ToString();
                    address1.Text = row["oaddress"].ToString();
                    state.Text = row["state"].ToString();
                    moneys.Text = row["moneys"].ToString();

                    // The stored amount is parsed as a decimal and rounded to two places for
                    // display, so 12.3456 shows as 12.35; a non-numeric value would make
                    // Decimal.Parse throw.
                    decimal b = Math.Round(Decimal.Parse(moneys.Text), 2);
                    moneys.Text = b.ToString();
                    buyer.Text = row["uid"].ToString();
                    ship.Text = row["ship"].ToString();
                    ships.Text = row["oyf"].ToString();

                    // Only states past "100" have shipping data, so the carrier, tracking number
                    // and handler fields are read from the row just then.
                    if (row["state"].ToString() != "000" && row["state"].ToString() != "100")
                    {
                        fh_list = "发货时间：" + row["fh_sj"].ToString() + " ";
                        fh_list = fh_list + "物流名称：" + row["fh_name"].ToString() + " ";
                        fh_list = fh_list + "物流单号：" + row["fh_no"].ToString() + " ";
                        fh_list = fh_list + "处理客服：" + row["fh_kf"].ToString();
                    }
                    else
                    {
                        fh_list = "尚未发货";
                    }



                    // The length test keeps codes of any other length unchanged in the label; the
                    // switch then replaces the code with a longer description.
                    if (state.Text.Length == 3)
                    {
                        switch (state.Text)
                        {
                            case "000":
                                state.Text = "买家未付款";
                                // Unpaid orders are the only case that shows the pay button
                                // (btn_state1) and btn_state2.
                                btn_state1.Visible = true;
                                btn_state2.Visible = true;
                                break;
                            case "100":
                                state.Text = "买家已付款，商家未发货";
                                time2.Text = "付款时间：" + row["time2"].ToString();
                                break;
                            case "110":
                                state.Text = "买家已付款，商家已发货，等待买家确认";
                                time2.Text = "付款时间：" + row["time2"].ToString();
                                time3.Text = "发货时间：" + row["time3"].ToString();
                                // The confirm-receipt button (btn_state3) appears only for shipped
                                // orders awaiting confirmation, state "110".
                                btn_state3.Visible = true;
                                break;
                            case "111":
                                state.Text = "买家已付款，商家已发货，交易完成";
                                time2.Text = "付款时间：" + row["time2"].ToString();
                                time3.Text = "发货时间：" + row["time3"].ToString();
                                time4.Text = "收货时间：" + row["time4"].ToString();
                                break;
                        }
                    }
                }

                // buyer.Text held the uid from the row; it is replaced here by that user's
                // username.
                buyer.Text = DB.Readzid("select username from u where id=" + buyer.Text, "username");

                // Line items come from cpos for this order, with moneys computed per row as psl *
                // pjg, so 3 units at 20 show 60.
                RichData1.DataSource = DB.Query("select OId,pid,pname,psl,pjg,(psl*pjg) as moneys,pbz from cpos where OId=" + lab_id.Text).Tables[0].DefaultView;
                RichData1.DataBind();

                // The client-side confirm returns false when the user cancels, which stops the pay
                // postback before it reaches Button1_Click.
                btn_state1.Attributes.Add("onclick", "return confirm('您确认要把帐户上的金额用来购买此订单吗？如果余额不够请及时充值！')");
            }
            else
            {
                Response.End();
            }
        }
    }

    /// <summary>
    /// Sends the user to the cart success page for this order id, taken from lab_id as kept from
    /// the first load.
    /// </summary>
    protected void Button2_Click(object sender, System.EventArgs e)
    {
        Response.Redirect("../cart/succeed.aspx?Id=" + lab_id.Text);
    }

    //确定收货
    protected void Button3_Click(object sender, System.EventArgs e)
    {
        // Confirming receipt is handled on orderok.aspx; this handler only passes the order id
        // along.
        Response.Redirect("orderok.aspx?Id=" + lab_id.Text);
    }

    //订单状态,改为"已支付"

    protected void Button1_Click(object sender, System.EventArgs e)
    {
        // CS slots: 0 OScore, 1 uid, 2 state, 3 Time1, 4 Moneys, filled in that order from the
        // select below.
        string[] CS = new string[5]; CS[0] = ""; CS[1] = ""; CS[2] = ""; CS[3] = ""; CS[4] = "";

        DataSet ds = new DataSet();
        // The order is reloaded from the database at click time rather than trusting the labels,
        // so the state and amount checked below are current.
        ds = DB.Query("select uid,state,Time1,Moneys,OScore from cpo where id=" + lab_id.Text);

        // Column positions follow the select list: index 0 is uid, 1 state, 2 Time1, 3 Moneys, 4
        // OScore.
        if (ds.Tables[0].Rows.Count > 0)
        {
            CS[1] = ds.Tables[0].Rows[0][0].ToString();
            CS[2] = ds.Tables[0].Rows[0][1].ToString();
            CS[3] = ds.Tables[0].Rows[0][2].ToString();
            CS[4] = ds.Tables[0].Rows[0][3].ToString();
            CS[0] = STR.StrToInt(ds.Tables[0].Rows[0][4].ToString());
        }
        else
        { Response.End(); }

        ds.Dispose();

        // Payment goes ahead only when the order's uid equals the session user; any other user
        // gets an ended, empty response.
        if (CS[1] == Session["user_id"].ToString())
        {
            // Only an unpaid order ("000") can be paid; any other state shows the expired alert
            // instead.
            if (CS[2] == "000")
            {
                // The user's current balance is read fresh and compared with the order total as
                // doubles.
                double u_m = double.Parse(DB.Readzid("select money1 from u where id=" + CS[1], "money1"));//用户已有余额
                double moneys = double.Parse(CS[4]);//总金额

                // A balance equal to the total is enough, so 50 against 50 pays.
                if (u_m >= moneys)//如果用户余额够
                {
                    // d is the total rounded up to a whole number, so 12.3 gives 13 and 12.0 stays
                    // 12.
                    double d = double.Parse(moneys.ToString());
                    if (d - (int)d > 0)
                    {
                        d = (int)d + 1;
                    }

                    //只有把订单由未付改为已付的那一次请求才扣余额
                    if (DB.ExecuteSql("update cpo set Payment='站内支付',state='100',time2=getdate() where ono='" + ono.Text + "' and state='000'") == 1)
                    {
                        // The balance is reduced by the exact order total, not by the rounded
                        // value d.
                        DB.ExecuteSql("update u set Money1=Money1-" + moneys.ToString() + " where Id=" + CS[1]);
                    }

                    // The script alerts and reloads orders.aspx for the same id; Response.End
                    // stops the rest of the page from rendering.
                    Response.Write("<script>alert('支付成功，请耐心等待商家发货。');location.href='orders.aspx?Id=" + lab_id.Text + "';</script>");
                    Response.End();
                }
                else
                {
                    // With too little balance nothing is changed in the database; the user is told
                    // to top up and sent back to the order.
                    Response.Write("<script>alert('您的帐号余额不足以完成本次交易，请充值后再试。');location.href='orders.aspx?Id=" + lab_id.Text + "';</script>");
                    Response.End();
                }
            }
            else
            {
                // This alert is written without ending the response, so the page still renders
                // after the script.
                Response.Write("<script>alert('此单已经过期。')</script>");
            }
        }
        else
        {
            // A mismatched owner gets no message, only an ended response.
            Response.End();
        }
    }
}

/// <summary>
/// Login form page; it only captures where the user should go after signing in.
/// </summary>
public class passport_login : System.Web.UI.Page
{
    protected control_header Header1;
    protected control_footer Footer1;
    /// <summary>
    /// Return target read from the query string, public so the page can read it when rendering;
    /// empty when no "redirect" key is present.
    /// </summary>
    public string redirect;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // ContactKey is checked first because reading a missing key would give null instead of
            // the empty string used as the default.
            if (STR.ContactKey(Request.QueryString.AllKeys, "redirect") == true)
            { redirect = Request.QueryString["redirect"]; }
            else
            { redirect = ""; }
        }
    }

}



/// <summary>
/// Profile page: loads the signed-in user's row from u into the form and saves edits back with a
/// parameterised update.
/// </summary>
public class passport_userinfo : System.Web.UI.Page
{
    protected control_header Header1;
    protected control_passport_left Passport_left1;
    protected TextBox name;
    protected RadioButtonList sex;
    protected TextBox tel;
    protected TextBox phone;
    protected TextBox address;
    protected TextBox code;
    protected RegularExpressionValidator req6;
    protected Button btn_state1;
    protected HtmlForm form1;
    protected control_footer Footer1;

    /// <summary>
    /// Stored region values dq1, dq2 and dq3, public so the page can read them on first render; on
    /// save the values come from form fields of the same names.
    /// </summary>
    public string cmbProvince;
    public string cmbCity;
    public string cmbArea;
    
    protected void Page_Load(object sender, EventArgs e)
    {
          
        PowerCheck.LoginOrRedirect(Session["user_id"].ToString(), this.Page);

        if (!IsPostBack)
        {

            // Only the first load fills the boxes, so a postback keeps what the user typed instead
            // of overwriting it with stored values.
            foreach (DataRow row in DB.GetTable("select * from u where id=" + Session["user_id"].ToString()).Rows)
            {
                name.Text = row["name"].ToString().Trim();

                phone.Text = row["phone"].ToString();
                tel.Text = STR.ToText(row["tel"].ToString());
                address.Text = STR.ToText(row["address"].ToString());
                code.Text = row["code"].ToString();
                // Only the exact stored value "女" selects the second item; anything else, empty
                // included, selects the first.
                if (row["sex"].ToString() == "女")
                { sex.Items[1].Selected = true; }
                else
                { sex.Items[0].Selected = true; }

                cmbProvince = row["dq1"].ToString();
                cmbCity = row["dq2"].ToString();
                cmbArea = row["dq3"].ToString();
            }
        }
    }


    //修改账户信息过程

    protected void btn_state1_Click(object sender, System.EventArgs e)
    {
        // Only slots 4 to 13 are used: 4 to 12 hold field values and 13 holds the SQL text.
        string[] CS = new string[19]; CS[0] = ""; CS[1] = ""; CS[2] = ""; CS[3] = ""; CS[4] = ""; CS[5]=""; CS[6]=""; CS[7]=""; CS[8]=""; CS[9]="";
        CS[10] = ""; CS[11] = ""; CS[12] = ""; CS[13] = ""; CS[14] = ""; CS[15] = ""; CS[16] = ""; CS[17] = ""; CS[18] = "";
        
        CS[4] =STR.GetStr(name.Text,8);
        CS[5] = sex.SelectedValue;

        CS[6] =STR.GetStr(tel.Text,13);
        CS[7] =STR.GetStr(phone.Text,12);

        // Region fields are read from Request.Form by name, so a missing field gives null, which
        // the parameters below turn into an empty string.
        CS[8] = Request.Form["cmbProvince"]; 
        CS[9] = Request.Form["cmbCity"]; 
        CS[10] = Request.Form["cmbArea"];
        
        CS[11] = STR.GetStr(address.Text,80);
        CS[12] =STR.GetStr(code.Text,6);
        
        // User-typed values travel as parameters, while the row is chosen by the session user id
        // joined into the text.
        CS[13] = "update u set [name]=@name,sex=@sex,tel=@tel,phone=@phone,dq1=@dq1,dq2=@dq2,dq3=@dq3,address=@address,code=@code where id=" + Session["user_id"].ToString();

        using (SqlConnection conn = new SqlConnection(DB.connectionString))
        using (SqlCommand cmd = new SqlCommand(CS[13], conn))
        {
            // Each ?? "" keeps a null value from being passed as a parameter value.
            cmd.Parameters.AddWithValue("@name", CS[4] ?? "");
            cmd.Parameters.AddWithValue("@sex", CS[5] ?? "");
            cmd.Parameters.AddWithValue("@tel", CS[6] ?? "");
            cmd.Parameters.AddWithValue("@phone", CS[7] ?? "");
            cmd.Parameters.AddWithValue("@dq1", CS[8] ?? "");
            cmd.Parameters.AddWithValue("@dq2", CS[9] ?? "");
            cmd.Parameters.AddWithValue("@dq3", CS[10] ?? "");
            cmd.Parameters.AddWithValue("@address", CS[11] ?? "");
            cmd.Parameters.AddWithValue("@code", CS[12] ?? "");
            conn.Open();
            cmd.ExecuteNonQuery();
        }
        Response.Write("<script>alert('您的详细资料修改成功!');location.href='userinfo.aspx';</script>");
    }
}


/// <summary>
/// Password change page: checks the old password hash against the stored one before writing the new
/// hash.
/// </summary>
public class passport_password : System.Web.UI.Page
{
    protected control_header Header1;
    protected control_passport_left Passport_left1;
    protected TextBox PWD1;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox PWD2;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox PWD3;
    protected CompareValidator CompareValidator1;
    protected Button btn_state1;
    protected HtmlForm form1;
    protected control_footer Footer1;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        
        PowerCheck.LoginOrRedirect(Session["user_id"].ToString(), this.Page);
    }

    //修改会员密码
    protected void btn_state1_Click(object sender, System.EventArgs e)
    {
        // An empty old-password box does nothing: no query, no message.
        if (PWD1.Text.Trim() != "")
        {
            string sql = "";
        
            string[] CS = new string[3]; CS[0] = ""; CS[1] = ""; CS[2] = "";
            
            // Input is passed through STR.GetStr with 16, then hashed with MD5 and lower-cased,
            // the same lower-case form join_usercheck compares against.
            CS[0] = FormsAuthentication.HashPasswordForStoringInConfigFile(STR.GetStr(PWD1.Text,16), "MD5").ToLower();
            // The stored value is the hash saved for this user, so the comparison below is between
            // two lower-case hex strings.
            CS[1] = DB.Readzid("select [password] from u where id=" + Session["user_id"].ToString(), "password");
            CS[2] = FormsAuthentication.HashPasswordForStoringInConfigFile(STR.GetStr(PWD3.Text,16), "MD5").ToLower();

            // Only a matching old password leads to the update; PWD3's hash, not PWD2's, is what
            // gets stored.
            if (CS[0] == CS[1])
            {
                // The new value is a hex hash, so it contains only hex digits when placed in the
                // SQL text.
                sql = "update u set [password]='" + CS[2] + "' where id=" + Session["user_id"].ToString();
                DB.ExecuteSql(sql);
                Response.Write("<script language=javascript>alert('修改成功！');location.href='password.aspx';</script>");
            }
            else
            {
                Response.Write("<script language=javascript>alert('旧密码不正确！');location.href='password.aspx';</script>");
            }

        }
    }
}



/// <summary>
/// Add or edit page for one delivery address in udz; the id in lab_id decides between insert and
/// update.
/// </summary>
public class passport_addressedit : System.Web.UI.Page
{
    protected control_header Header1;
    protected control_passport_left Passport_left1;
    protected TextBox ONAME;
    protected TextBox OPHONE;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox OTEL;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox OADDRESS;
    protected TextBox OCODE;
    protected Button btn_state1;
    protected Label lab_id;
    protected HtmlForm form1;
    protected control_footer Footer1;

    public string cmbProvince;
    public string cmbCity;
    public string cmbArea;
    
    protected void Page_Load(object sender, EventArgs e)
    {

        PowerCheck.LoginOrRedirect(Session["user_id"].ToString(), this.Page);
        
        if (!IsPostBack)
        {
            // With an Id key the page loads that address if it belongs to the session user;
            // without one lab_id becomes "0", which marks a new address.
            if (STR.ContactKey(Request.QueryString.AllKeys, "Id") == true)
            {
                lab_id.Text = STR.StrToInt(Request.QueryString["Id"]);

                // The uid filter means an id owned by another user loads nothing and the boxes
                // stay empty.
                foreach (DataRow row in DB.GetTable("select * from udz where uid=" + Session["user_id"].ToString() + " and id=" + lab_id.Text).Rows)
                {
                    ONAME.Text = row["name"].ToString();
                    OPHONE.Text = row["phone"].ToString();
                    OTEL.Text = row["tel"].ToString();
                    OADDRESS.Text = row["address"].ToString();
                    OCODE.Text = row["code"].ToString();
                    cmbProvince = row["dq1"].ToString();
                    cmbCity = row["dq2"].ToString();
                    cmbArea = row["dq3"].ToString(); ;
                }
            }
            else { lab_id.Text = "0"; }


            // check_form runs in the browser first; a false result stops the postback.
            btn_state1.Attributes.Add("onclick","return check_form();");
            
        }
    }

    ////修改收货地址
    protected void btn_state1_Click(object sender, System.EventArgs e)
    {
        string[] CS = new string[7]; CS[0] = ""; CS[1] = ""; CS[2] = ""; CS[3] = ""; CS[4] = ""; CS[5] = ""; CS[6] = "";
        
        CS[0] = STR.GetStr(ONAME.Text,8);
        CS[1] = STR.GetStr(OPHONE.Text,12);
        CS[2] = STR.GetStr(OTEL.Text,20);
        CS[3] = STR.GetStr(OADDRESS.Text,80);

        CS[5] = STR.GetStr(OCODE.Text,6);

        string SELECT_PROVINCE = Request.Form["cmbProvince"];
        string SELECT_CITY = Request.Form["cmbCity"];
        string SELECT_AREA = Request.Form["cmbArea"];

        // "0" was set on first load when no Id came in, so it selects an insert here.
        if (lab_id.Text == "0")
        {
            // A new row takes its uid from the session, tying the address to the signed-in user.
            CS[6] = "insert into udz(uid,name,phone,tel,address,dq1,dq2,dq3,code) values(" + Session["user_id"].ToString() + ",@name,@phone,@tel,@address,@dq1,@dq2,@dq3,@code)";
        }
        else
        {
            // The update repeats the uid filter, so it can only change this user's own address
            // with the kept id.
            CS[6] = "update udz set name=@name,phone=@phone,tel=@tel,address=@address,dq1=@dq1,dq2=@dq2,dq3=@dq3,code=@code where uid=" + Session["user_id"].ToString() + " and id=" + lab_id.Text;
        }
        using (SqlConnection conn = new SqlConnection(DB.connectionString))
        using (SqlCommand cmd = new SqlCommand(CS[6], conn))
        {
            cmd.Parameters.AddWithValue("@name", CS[0] ?? "");
            cmd.Parameters.AddWithValue("@phone", CS[1] ?? "");
            cmd.Parameters.AddWithValue("@tel", CS[2] ?? "");
            cmd.Parameters.AddWithValue("@address", CS[3] ?? "");
            // Region values come straight from the posted form and default to empty strings when
            // missing.
            cmd.Parameters.AddWithValue("@dq1", SELECT_PROVINCE ?? "");
            cmd.Parameters.AddWithValue("@dq2", SELECT_CITY ?? "");
            cmd.Parameters.AddWithValue("@dq3", SELECT_AREA ?? "");
            cmd.Parameters.AddWithValue("@code", CS[5] ?? "");
            conn.Open();
            cmd.ExecuteNonQuery();
        }
        Response.Write("<script language=javascript>alert('编辑收货地址成功！');location.href='address.aspx';</script>");
        
    }


}



/// <summary>
/// Paged list of items bought in completed orders (state "111"), joined with product name and logo
/// for display.
/// </summary>
public class passport_pinlun : System.Web.UI.Page
{
    protected control_header Header1;
    protected control_passport_left Passport_left1;
    protected Repeater data1;
    protected HtmlTableRow nodata1;
    protected AspNetPager Pager1;
    protected control_footer Footer1;

    protected void Page_Load(object sender, EventArgs e)
    {
        
        PowerCheck.LoginOrRedirect(Session["user_id"].ToString(), this.Page);
        
        if (!IsPostBack)
        { ProcedurePage(); }
    }

    //设定分页过程

    private void ProcedurePage()
    {
        //设置总记录数
        Pager1.RecordCount = DB.Query("select cpos.id from cpo,cp,cpos where cpo.uid=" + Session["user_id"].ToString() + " and cpo.id=cpos.oid and cpos.pid=cp.id and cpo.state='111'").Tables[0].Rows.Count;
        // With no completed-order items the nodata1 row is shown and the page query is skipped.
        if (Pager1.RecordCount <= 0) { nodata1.Visible = true; data1.Visible = false; return; }

        // The three-way join links order to item by cpos.oid and item to product by cpos.pid;
        // newest items come first by cpos.id.
        string strWhere = "select cpos.*,cp.s_mc,cp.s_logo from cpo,cp,cpos where cpo.uid=" + Session["user_id"].ToString() + " and cpo.id=cpos.oid and cpos.pid=cp.id and cpo.state='111' order by cpos.id desc";
        SqlDataAdapter adapter = new SqlDataAdapter(strWhere, DB.connectionString);
        DataSet ds = new DataSet();

        // Same offset rule as the order list: page index 1 starts at row 0, index 2 at PageSize.
        adapter.Fill(ds, Pager1.PageSize * (Pager1.CurrentPageIndex - 1), Pager1.PageSize, "us");


        data1.DataSource = ds.Tables["us"];
        data1.DataBind();
        nodata1.Visible = false;
        data1.Visible = true;
    }

    protected void Pager1_PageChanging(Object src, PageChangingEventArgs e)
    {
        //页码改变时发生
        Pager1.CurrentPageIndex = e.NewPageIndex;
        ProcedurePage();
    }

}



/// <summary>
/// Receives the posted login form, checks the username and password hash, then sets the session and
/// a cookie and redirects.
/// </summary>
public class join_usercheck : System.Web.UI.Page
{

    protected void Page_Load(object sender, System.EventArgs e)
    {



        if (!IsPostBack)
        {
            // Username and password are read from the posted fields username11 and password11.
            string name11 = STR.GetText(Request.Form["username11"]);
            // A missing password field is hashed as an empty string so
            // HashPasswordForStoringInConfigFile never receives null.
            string pass11 = FormsAuthentication.HashPasswordForStoringInConfigFile(Request.Form["password11"] ?? "", "MD5").ToLower();

            // Appending "a" makes both null and empty strings equal "a", so this rejects either
            // case in one comparison.
            if (name11 + "a" != "a" && pass11 + "a" != "a")
            {
                string fg11 = "0";
                string od11 = "";
                string od12 = "";
                SqlDataAdapter adapter = new SqlDataAdapter("select id,username,password from U where username=@username", DB.connectionString);
                adapter.SelectCommand.Parameters.AddWithValue("@username", name11);
                DataTable userTable = new DataTable();
                adapter.Fill(userTable);
                // The username is matched through a parameter; if several rows match, the last one
                // wins because each loop pass overwrites the values.
                foreach (DataRow row1 in userTable.Rows)
                {
                    fg11 = row1["id"].ToString();
                    od11 = row1["username"].ToString();
                    od12 = row1["password"].ToString();
                }

                // od12 stays empty when no row matched, which leads to the wrong-username message.
                if (od12 + "a" != "a")
                {
                    // The stored value is compared as-is with the lower-case MD5 hex of the typed
                    // password.
                    if (od12 == pass11)
                    {
                        Session["user_id"] = fg11;
                        Session["user_name"] = od11;
                        HttpCookie cookie = new HttpCookie("shop_user_id");
                        // The cookie lifetime in days comes from the posted "sku" field; "7" keeps
                        // it for seven days.
                        cookie.Expires = DateTime.Now.AddDays(int.Parse(STR.StrToInt(Request.Form["sku"])));
                        // The cookie carries two subkeys: userid, passed through
                        // PowerCheck.CookieValue, and username.
                        cookie["userid"] = PowerCheck.CookieValue(Session["user_id"].ToString());
                        cookie["username"] = Session["user_name"].ToString();
                        Response.Cookies.Add(cookie);

                        // Return target posted back from the login form, where it came from the
                        // redirect field of passport_login.
                        string redirect1 = Request.Form["redirect"];


                        //只回到本站的页面
                        if (redirect1 + "a" == "a" || !(redirect1.StartsWith("/") || redirect1.StartsWith("../")) || redirect1.StartsWith("//") || redirect1.StartsWith("/\\"))
                        { redirect1 = "default.aspx"; }

                        // Passing true ends the response, so nothing after this call runs on
                        // success.
                        Response.Redirect(redirect1, true);
                    }
                    else
                    {
                        // A wrong password alerts and sends the user back to login.aspx.
                        Response.Write("<script language='javascript'>alert('密码不正确。');location.href='login.aspx';</script>");
                        Response.End();
                    }
                }
                else
                {
                    // An unknown username gets its own message, different from the wrong-password
                    // one.
                    Response.Write("<script language='javascript'>alert('用户名错误。');location.href='login.aspx';</script>");
                    Response.End();
                }
            }
            else
            {
                // A request without both fields filled is answered with a short plain-text message
                // and no redirect.
                Response.Write("非法链接。");
                Response.End();
            }
        }
    }

}



/// <summary>
/// Feedback page: lists the signed-in user's earlier feedback with paging and stores new feedback
/// from the form.
/// </summary>
public class passport_feedback : System.Web.UI.Page
{
    protected control_header Header1;
    protected control_passport_left Passport_left1;
    protected TextBox title;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected RadioButtonList stype;
    protected TextBox details;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox email;
    protected Button btn_state1;
    protected Repeater Data1;
    protected AspNetPager Pager1;
    protected HtmlForm form1;
    protected control_footer Footer1;
    
    protected void Page_Load(object sender, System.EventArgs e)
    {
        
        PowerCheck.LoginOrRedirect(Session["user_id"].ToString(), this.Page);

        if (!IsPostBack)
        { ProcedurePage(0); }
    }


    //设定分页过程

    private void ProcedurePage(int PageIndex)
    {
        //设置总记录数
        Pager1.RecordCount = DB.Query("select * from fb where 1=1 and uid="+Session["user_id"].ToString()).Tables[0].Rows.Count;

        // Rows are filtered only by the session user id; the "1=1" leaves room for further
        // and-clauses.
        string strWhere = "select * from fb where 1=1 and uid=" + Session["user_id"].ToString();
        SqlDataAdapter adapter = new SqlDataAdapter(strWhere, DB.connectionString);
        DataSet ds = new DataSet();

        // Rows are cut to the current page the same way as the other lists: PageSize *
        // (CurrentPageIndex - 1) skipped, PageSize kept.
        adapter.Fill(ds, Pager1.PageSize * (Pager1.CurrentPageIndex - 1), Pager1.PageSize, "feekback");

        Data1.DataSource = ds.Tables["feekback"];
        Data1.DataBind();

    }

    protected void Pager1_PageChanging(Object src, PageChangingEventArgs e)
    {
        //页码改变时发生
        Pager1.CurrentPageIndex = e.NewPageIndex;
        // The index argument is one less than CurrentPageIndex, while the query offset is computed
        // from CurrentPageIndex.
        ProcedurePage(Pager1.CurrentPageIndex - 1);
    }

    /// <summary>
    /// Builds the query string for an entry's delete link; Value is the MD5 hex of the session user
    /// id, in the upper-case form HashPasswordForStoringInConfigFile returns.
    /// </summary>
    public string ReturnDel(string id)
    {
        string da1;
        da1 = Session["user_id"].ToString();
        da1 = FormsAuthentication.HashPasswordForStoringInConfigFile(da1, "MD5");
        // For id "5" the result starts "?Lx=Feedback&Id=5&Value=" followed by the hash.
        return "?Lx=Feedback&Id=" + id + "&Value=" + da1;
    }

    protected void btn_state1_Click(object sender, System.EventArgs e)
    {
        // Page.IsValid reflects the page validators; when they fail, only an alert asking for
        // complete input is written.
        if (Page.IsValid)
        {
            string[] CS = new string[4];
            CS[0] = ""; 
            CS[1] = "";
            CS[2] = "";
            CS[3] = "";
            
            CS[0] = STR.GetStr(title.Text,50);
            CS[1] = STR.GetText(details.Text);
            CS[2] = STR.GetText(email.Text);
            // The feedback type is read from the RadioButtonList's Text, meaning the selected
            // item's value.
            CS[3] = STR.GetText(stype.Text);
            
            string sql;
            // The uid comes from the session; the text fields and client IP go in as parameters.
            sql = "insert into fb(uid,s_mc,s_details,email,ip,s_lb) values(" + Session["user_id"].ToString() + ",@s_mc,@s_details,@email,@ip,@s_lb)";

            using (SqlConnection conn = new SqlConnection(DB.connectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("@s_mc", CS[0] ?? "");
                cmd.Parameters.AddWithValue("@s_details", CS[1] ?? "");
                cmd.Parameters.AddWithValue("@email", CS[2] ?? "");
                // STR.GetClientIP supplies the stored IP, with an empty string used if it returns
                // null.
                cmd.Parameters.AddWithValue("@ip", STR.GetClientIP() ?? "");
                cmd.Parameters.AddWithValue("@s_lb", CS[3] ?? "");
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            Response.Write("<script>alert('谢谢您的反馈，请等待管理员的回复!');location.href='feedback.aspx';</script>");
        }
        else {Response.Write("<script>alert('请填写完整!');</script>"); }

    }
}
