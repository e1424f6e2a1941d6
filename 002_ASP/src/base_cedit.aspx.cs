/*
 * Admin form for adding or editing a company category in table c. Top-level rows store "0" in
 * s_lb, and child rows store their parent's id there. On first load the page fills the parent list
 * with a top-level choice and every top row. When an Id is in the query string, it loads that row
 * and preselects its parent. The row id is kept in the lab_id label across postbacks, with "0"
 * meaning new, and the save handler inserts or updates accordingly before PowerCheck.Msg points
 * back to cmanage.aspx.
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


public partial class admin_base_cedit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
		PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            // "0" is the value a top-level row stores in s_lb, so choosing this item saves the row
            // as top level.
            s_lb.Items.Add(new ListItem("作为顶级目录", "0"));
            DataTable ds = DB.GetTable("select * from c where s_lb='0'");
            foreach (DataRow dr in ds.Rows)
            {
                s_lb.Items.Add(new ListItem(dr["s_mc"].ToString(), dr["id"].ToString()));
            }

            if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                // StrToInt turns a non-numeric Id into "0", so nothing loads and a later save
                // inserts a new row instead of updating one.
                lab_id.Text = STR.StrToInt(Request.QueryString["Id"]);
                foreach (DataRow dr in DB.GetTable("select * from c where id=" + lab_id.Text).Rows)
                {
                    s_mc.Text = dr["s_mc"].ToString();
                    // Top-level rows leave the first item selected by default.
                    if (dr["s_lb"].ToString() != "0")
                    {//选择归属
                        for (int i = 0; i < s_lb.Items.Count; i++)
                        {
                            if (s_lb.Items[i].Value == dr["s_lb"].ToString())
                            {
                                s_lb.Items[i].Selected = true;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                lab_id.Text = "0";
            }
        }
    }
    protected void btn_ok_Click(object sender, EventArgs e)
    {
        if (IsValid == true)
        {
            // The name is cut to 50 characters before single quotes are doubled for the SQL
            // literal.
            string cse_mc = STR.GetStr(s_mc.Text, 50).Replace("'", "''");
            if (lab_id.Text == "0")
            {
                DB.ExecuteSql("insert into c(s_lb,s_mc) values('" + s_lb.SelectedValue.Replace("'", "''") + "','" + cse_mc + "')");
            }
            else
            {
                DB.ExecuteSql("update c set s_lb='" + s_lb.SelectedValue.Replace("'", "''") + "',s_mc='" + cse_mc + "' where id=" + lab_id.Text);
            }
            PowerCheck.Msg("编辑成功!", "管理公司栏目", "cmanage.aspx", this.Page);
        }
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.DropDownList s_lb;
    protected global::System.Web.UI.WebControls.TextBox s_mc;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.WebControls.Button btn_ok;
    protected global::System.Web.UI.WebControls.Label lab_id;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    /// <summary>
    /// Hides the base property with a version typed to the application's global class.
    /// </summary>
    new protected global::ASP.global_asax ApplicationInstance{
        get {
            return (global::ASP.global_asax)(Context.ApplicationInstance);
        }
    }
    new protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(Context.Profile));
        }
    }
    #endregion
}
