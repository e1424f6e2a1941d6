/*
 * Admin edit form for one member row in table u, picked by the Id query value. On the first load
 * it fills the level dropdown from ul and copies the member's fields into the controls; the region
 * values go into public fields for the markup. On save it gathers the inputs into a string array,
 * updates the row when username and email are both non-empty, and replaces the password only when
 * asked. Both outcomes end in a message pointing to the member list.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web.UI.WebControls;

public partial class admin_shop_uedit : System.Web.UI.Page
{
    public string cmbProvince;
    public string cmbCity;
    public string cmbArea;

    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            // The levels are loaded before the member row, so the saved level can be matched to an
            // item below.
            foreach (DataRow dr in DB.GetTable("select id,name from ul where 1=1").Rows)
            {
                ul.Items.Add(new ListItem(dr["name"].ToString(), dr["id"].ToString()));
            }
            // Without an Id key the page writes an error text and ends the response.
            if (Request.QueryString.Count > 0 && STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                // The password box is hidden with an inline style; the ToText and StrToInt calls
                // on the values are the same on both paths.
                password.Style.Add("display", "none");
                lab_id.Text = STR.StrToInt(Request.QueryString["Id"]);
                foreach (DataRow dr in DB.GetTable("select * from u where id=" + lab_id.Text).Rows)
                {
                    username.Text = dr["username"].ToString();
                    email.Text = STR.ToText(dr["email"].ToString());
                    addtime.Text = dr["addtime"].ToString();
                    logintime.Text = dr["logintime"].ToString();
                    hits.Text = dr["hits"].ToString();
                    ip.Text = dr["ip"].ToString();
                    name.Text = dr["name"].ToString().Trim();
                    Money1.Text = dr["Money1"].ToString();
                    score.Text = dr["score"].ToString();
                    tel2.Text = dr["tel"].ToString();
                    phone.Text = dr["phone"].ToString();
                    address.Text = dr["address"].ToString();
                    code.Text = dr["code"].ToString();
                    // A stored sex equal to the first-item value selects the first item, and any
                    // other value, empty included, selects the second.
                    if (dr["sex"].ToString() == "男")
                    {
                        sex.Items[0].Selected = true;
                    }
                    else
                    {
                        sex.Items[1].Selected = true;
                    }
                    if (dr["state"].ToString() == "1")
                    {
                        state.Checked = true;
                    }
                    // Selects the first level whose value equals the trimmed stored ul; if none
                    // match, the default selection stays.
                    for (int i = 0; i < ul.Items.Count; i++)
                    {
                        if (ul.Items[i].Value == dr["ul"].ToString().Trim())
                        {
                            ul.Items[i].Selected = true;
                            break;
                        }
                    }
                    // These public fields reach the markup so the region pickers can show the
                    // saved values.
                    cmbProvince = dr["dq1"].ToString();
                    cmbCity = dr["dq2"].ToString();
                    cmbArea = dr["dq3"].ToString();
                }
            }
            else
            {
                Response.Write("URL参数出错");
                Response.End();
            }
        }
    }
    protected void btn_ok_Click(object sender, EventArgs e)
    {
        // Every slot starts empty; the fixed indexes below map inputs to columns in the update.
        string[] str = {"","","","","","","","","","","","","","","","","","",""};
        str[0] = STR.GetStr(username.Text, 32);
        str[1] = STR.GetText(email.Text);
        if (state.Checked)
        {
            str[3] = "1";
        }
        else
        {
            str[3] = "0";
        }
        str[4] = STR.GetStr(name.Text, 8);
        str[5] = sex.SelectedValue;
        str[6] = STR.GetStr(tel2.Text, 20);
        str[7] = STR.GetStr(phone.Text, 12);
        // The region values come from raw form fields, not server controls; adding "" turns a
        // missing field into an empty string before the apostrophes are doubled.
        str[8] = (Request.Form["cmbProvince"] + "").Replace("'", "''");
        str[9] = (Request.Form["cmbCity"] + "").Replace("'", "''");
        str[10] = (Request.Form["cmbArea"] + "").Replace("'", "''");
        str[11] = STR.GetStr(address.Text, 80);
        str[12] = STR.GetStr(code.Text, 6);
        str[13] = password.Text.Trim();
        // Money and score pass through STR.StrToFloat and STR.StrToInt and go into the SQL
        // unquoted.
        str[14] = STR.StrToFloat(Money1.Text);
        str[15] = STR.StrToInt(score.Text);
        // Appending "a" treats null and empty alike, so both username and email must have text for
        // the update to run.
        if (str[0] + "a" != "a" && str[1] + "a" != "a")
        {
            string sql = "update u set username='" + str[0] + "',email='" + str[1] + "',state='" + str[3] + "',ul='" + ul.SelectedValue + "',money1=" + str[14] + ",score=" + str[15];
            sql += ",[name]='" + str[4] + "',sex='" + str[5] + "',tel='" + str[6] + "',phone='" + str[7] + "',dq1='" + str[8] + "',dq2='" + str[9] + "',dq3='" + str[10] + "',address='" + str[11] + "',code='" + str[12] + "' where id=" + lab_id.Text;
            DB.ExecuteSql(sql);
            // The password is replaced only when the checkbox is ticked and the box has text; it
            // is stored as the lowercase MD5 hex hash made by FormsAuthentication.
            if (class1_chk.Checked && str[13] + "a" != "a")
            {
                str[13] = FormsAuthentication.HashPasswordForStoringInConfigFile(str[13], "MD5").ToLower();
                DB.ExecuteSql("update u set [password]='" + str[13] + "' where id=" + lab_id.Text);
            }
            // Success and failure both call PowerCheck.Msg with the same title and target page,
            // only the message differs.
            PowerCheck.Msg("该名会员的详细资料修改成功!", "管理会员", "umanage.aspx", this.Page);
        }
        else
        {
            PowerCheck.Msg("请填写完整!", "管理会员", "umanage.aspx", this.Page);
        }
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.Label lab_id;
    protected global::System.Web.UI.WebControls.TextBox username;
    protected global::System.Web.UI.WebControls.TextBox password;
    protected global::System.Web.UI.WebControls.CheckBox class1_chk;
    protected global::System.Web.UI.WebControls.TextBox email;
    protected global::System.Web.UI.WebControls.CheckBox state;
    protected global::System.Web.UI.WebControls.DropDownList ul;
    protected global::System.Web.UI.WebControls.TextBox Money1;
    protected global::System.Web.UI.WebControls.TextBox score;
    protected global::System.Web.UI.WebControls.TextBox name;
    protected global::System.Web.UI.WebControls.RadioButtonList sex;
    protected global::System.Web.UI.WebControls.TextBox tel2;
    protected global::System.Web.UI.WebControls.TextBox phone;
    protected global::System.Web.UI.WebControls.TextBox address;
    protected global::System.Web.UI.WebControls.TextBox code;
    protected global::System.Web.UI.WebControls.Label addtime;
    protected global::System.Web.UI.WebControls.Label logintime;
    protected global::System.Web.UI.WebControls.Label hits;
    protected global::System.Web.UI.WebControls.Label ip;
    #endregion
}
