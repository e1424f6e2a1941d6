/*
 * An admin edit form for one row of the kefu table, used both to add a row and to change one. On
 * the first load, an Id in the query string loads that row into the controls. Without an Id,
 * LAB_ID is set to "0", which marks the form as new. On submit, btn_ok_Click reads the same
 * controls. It inserts a row when LAB_ID holds "0" and otherwise updates the row whose id LAB_ID
 * holds, so LAB_ID's text carries the id from load to submit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// 在线客服的编辑页面
/// </summary>
public partial class admin_5_kefus : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The login check runs before any other work, on postbacks too; a missing admin_id session
        // value makes ToString throw here.
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        { 
            if (Request.QueryString.Count > 0)
            {
                if (STR.ContactKey(Request.QueryString.AllKeys, "Id") == true)
                {
                    // The id is converted with StrToInt before it goes into the label and then
                    // into the query, so the query and any later update use the converted text.
                    LAB_ID.Text = STR.StrToInt(Request.QueryString["Id"]);
                    DataTable dt = DB.GetTable("select * from kefu where id=" + LAB_ID.Text);
                    // If no row matches, the fields stay empty and this code selects no list item,
                    // while LAB_ID still holds the requested id.
                    foreach (DataRow dr in dt.Rows)
                    {
                        s_mc.Text = dr["s_mc"].ToString();
                        s_details.Text = dr["s_details"].ToString();
                        // A stored s_lb of "0" selects the first item and any other value selects
                        // the second, so the list must have at least two items.
                        if (dr["s_lb"].ToString() == "0")
                        {
                            s_lb.Items[0].Selected = true;
                        }
                        else
                        {
                            s_lb.Items[1].Selected = true;
                        }
                    }
                }
                else
                {
                    // A query string that has keys but no Id is treated the same as no query
                    // string: the first item is selected and the form is new.
                    s_lb.Items[0].Selected = true;
                    LAB_ID.Text = "0";
                }
            }
            else
            {
                s_lb.Items[0].Selected = true;
                LAB_ID.Text = "0";
            }
        }
    }
    protected void btn_ok_Click(object sender, EventArgs e)
    {
        try
        {
            if (IsValid)
            {
                String[] myInfo = new string[3] { "", "", "" };
                // Slot 0 is the category, slot 1 the name passed through GetStr with 200, and slot
                // 2 the details with 100.
                myInfo[0] = STR.StrToInt(s_lb.SelectedValue);
                myInfo[1] = STR.GetStr(s_mc.Text, 200);
                myInfo[2] = STR.GetStr(s_details.Text, 100);
                // Appending "a" and comparing with "a" tests for empty text, and it also treats
                // null as empty because null + "a" is "a". Both name and details must be
                // non-empty.
                if (myInfo[2] + "a" !="a" && myInfo[1]+"a" !="a" )
                {
                    if (LAB_ID.Text == "0")
                    {
                        DB.ExecuteSql("insert into kefu(s_lb,s_mc,s_details) values('" + myInfo[0] + "','" + myInfo[1] + "','" + myInfo[2] + "')");
                        PowerCheck.Msg("添加在线客服成功!", "", "kefus.aspx", Page);
                    }
                    else
                    {                    
                        // Besides the three fields, an update also sets addtime to the database
                        // server's current time.
                        DB.ExecuteSql("update kefu set s_lb='" + myInfo[0] + "',s_mc='" + myInfo[1] + "',s_details='" + myInfo[2] + "',addtime=getdate() where id=" + LAB_ID.Text);
                        PowerCheck.Msg("更新在线客服成功!", "", "kefu.aspx", Page);
                    }
                }
                else
                {
                    PowerCheck.Msg("请填写完整!", "", "kefu.aspx", Page);
                }               
            }
        }
        catch (Exception ex)
        {
            // Any failure in saving is written as its message into the response instead of being
            // raised.
            Response.Write(ex.Message);
        }
    }

    #region 成员页属性声明区

    /// <summary>
    /// These fields are the form's controls, and their names must match the control ids in the page
    /// markup.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label LAB_ID;
    protected global::System.Web.UI.WebControls.TextBox s_details;
    protected global::System.Web.UI.WebControls.DropDownList s_lb;
    protected global::System.Web.UI.WebControls.TextBox s_mc;
    #endregion
}
