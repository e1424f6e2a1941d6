/*
 * Adds or edits one row of the link table. With an Id query value, Page_Load loads that row into
 * the form and sets LAB_STATE to "2". Without one, it picks defaults, sets LAB_STATE to "1" and
 * sets LAB_ID to "0". Both labels keep their text across the postback. btn_ok_Click inserts when
 * LAB_STATE is "1" and otherwise updates the row whose id LAB_ID holds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_system_ledit : System.Web.UI.Page
{
    public string p_EditState;
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            if (Request.QueryString.Count > 0 && STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                // The StrToInt result is kept as label text and later placed unquoted into the
                // update's where clause.
                LAB_ID.Text = STR.StrToInt(Request.QueryString["Id"]);

                foreach (DataRow dr in DB.GetTable("select * from link where id=" + LAB_ID.Text).Rows)
                {
                    MC.Text = dr["s_mc"].ToString();
                    LOGO.Text = STR.ToText(dr["s_logo"].ToString());
                    // p_EditState copies the logo path and becomes "0" when there is none.
                    p_EditState = LOGO.Text;
                    // Appending "a" turns both an empty string and null into "a", so this is the
                    // empty test: a LOGO of "" gives "a" == "a" and p_EditState "0".
                    if (p_EditState + "a" == "a")
                    {
                        p_EditState = "0";
                    }
                    DETAILS.Text = STR.ToText(dr["s_details"].ToString());
                    URL.Text = STR.ToText(dr["s_url"].ToString());
                    NAME.Text = dr["s_name"].ToString();

                    sort.Text = dr["sort"].ToString();

                    EMAIL.Text = dr["s_email"].ToString();
                    // Any stored value other than "0" selects the second item, so the list items
                    // must stay in this order; STATE and s_p1 follow the same rule.
                    if (dr["S_LB"].ToString() == "0")
                    {
                        LB.Items[0].Selected = true;
                    }
                    else
                    {
                        LB.Items[1].Selected = true;
                    }

                    if (dr["state"].ToString() == "0")
                    {
                        STATE.Items[0].Selected = true;
                    }
                    else
                    {
                        STATE.Items[1].Selected = true;
                    }

                    if (dr["s_p1"].ToString() == "0")
                    {
                        s_p1.Items[0].Selected = true;
                    }
                    else
                    {
                        s_p1.Items[1].Selected = true;
                    }
                }

                // "2" tells btn_ok_Click to update rather than insert.
                LAB_STATE.Text = "2";
            }
            else
            {
                // For a new entry the defaults are the first LB item, the second STATE item, the
                // first s_p1 item and id 0.
                p_EditState = "0";
                LB.Items[0].Selected = true;
                STATE.Items[1].Selected = true;
                s_p1.Items[0].Selected = true;
                LAB_STATE.Text = "1";
                LAB_ID.Text = "0";
            }
        
        }
    }
    protected void btn_ok_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            // Slots: 0 MC, 1 URL, 2 LOGO, 3 NAME, 4 EMAIL, 5 DETAILS, 6 sort.
            string[] strA = { "", "", "", "", "","","" };

            strA[0] = STR.GetStr(MC.Text,50);
            strA[1] = STR.GetText(URL.Text.Trim());
            strA[2] = STR.GetText(LOGO.Text.Trim());
            strA[3] = STR.GetStr(NAME.Text, 50);
            strA[4] = STR.GetText(EMAIL.Text.Trim());
            strA[5] = STR.GetText(DETAILS.Text.Trim());
            // sort is the only value written without quotes, so it must be numeric text.
            strA[6] = STR.StrToInt(sort.Text);

            // MC and URL are required. If either is empty nothing is written and a message is
            // shown instead.
            if (strA[0] + "a" != "a" && strA[1] + "a" != "a")
            {
                if (this.LAB_STATE.Text == "1")
                {
                    // The column and value lists must stay in the same order: s_lb, s_mc, s_url,
                    // s_logo, s_name, s_email, s_details, state, sort, s_p1.
                    DB.ExecuteSql("insert into link(s_lb,s_mc,s_url,s_logo,s_name,s_email,s_details,state,sort,s_p1) values('" + LB.SelectedValue + "','" + strA[0] + "','" + strA[1] + "','" + strA[2] + "','" + strA[3] + "','" + strA[4] + "','" + strA[5] + "','" + STATE.SelectedValue + "'," + strA[6] + ",'" + s_p1.SelectedValue + "')");
                    PowerCheck.Msg("添加友情链接成功!", "管理友情链接", "lmanage.aspx", this.Page);
                }
                else
                {
                    // Updates the row LAB_ID names; the radio lists' selected values are written
                    // as quoted text.
                    DB.ExecuteSql("update link set s_lb='" + LB.SelectedValue + "',s_mc='" + strA[0] + "',s_url='" + strA[1] + "',s_logo='" + strA[2] + "',s_name='" + strA[3] + "',s_email='" + strA[4] + "',s_details='" + strA[5] + "',state='" + STATE.SelectedValue + "',sort=" + strA[6] + ",s_p1='" + s_p1.SelectedValue + "' where id=" + LAB_ID.Text + "");
                    PowerCheck.Msg("更新友情链接成功!", "管理友情链接", "lmanage.aspx", this.Page);
                }
            }
            else
            {
                PowerCheck.Msg("请填写完整!", "管理友情链接", "lmanage.aspx", this.Page);
            }

        }
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.Label LAB_ID;
    protected global::System.Web.UI.WebControls.Label LAB_STATE;
    protected global::System.Web.UI.WebControls.TextBox MC;
    protected global::System.Web.UI.WebControls.TextBox LOGO;
    protected global::System.Web.UI.WebControls.TextBox DETAILS;
    protected global::System.Web.UI.WebControls.TextBox URL;
    protected global::System.Web.UI.WebControls.TextBox NAME;
    protected global::System.Web.UI.WebControls.TextBox sort;
    protected global::System.Web.UI.WebControls.TextBox EMAIL;
    protected global::System.Web.UI.WebControls.RadioButtonList LB;
    protected global::System.Web.UI.WebControls.RadioButtonList STATE;
    protected global::System.Web.UI.WebControls.RadioButtonList s_p1;
    #endregion
}
