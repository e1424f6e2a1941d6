/*
 * Edits one tc row. Page_Load fills the form from the row named by Id and puts its pid and pjg
 * values into cplist. btn_ok_Click saves s_mc, s_details and s_fre from the controls together with
 * the raw pid and pjg posted fields, inserting when lab_id is "0" and updating otherwise.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class admin_shop_taoedit : System.Web.UI.Page
{
    protected TextBox s_mc;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected HtmlTextArea s_details;
    protected TextBox s_fre;
    protected Button btn_ok;
    protected Label lab_id;
    protected HtmlForm form1;
    /// <summary>
    /// cplist holds two entries, the stored pid and then the stored pjg. It stays null when no Id
    /// is given or no row matches.
    /// </summary>
    public string[] cplist;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without an Id key nothing is loaded, and lab_id keeps whatever value the markup gives
        // it.
        if (!IsPostBack && STR.ContactKey(Request.QueryString.AllKeys, "Id"))
        {
            lab_id.Text = STR.StrToInt(Request.QueryString["Id"]);
            foreach (System.Data.DataRow dr in DB.GetTable("select * from tc where id=" + lab_id.Text).Rows)
            {
                s_mc.Text = dr["s_mc"].ToString();
                s_details.Value = STR.ToText(dr["s_details"].ToString());
                s_fre.Text = dr["s_fre"].ToString();
                cplist = new string[] { dr["pid"].ToString(), dr["pjg"].ToString() };
            }
        }
    }

    protected void btn_ok_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            string[] a = new string[6];
            a[1] = STR.LeftStr(s_mc.Text, 60);
            // pid and pjg come from posted form fields, not from controls. If several inputs share
            // a name, ASP.NET joins their values with commas.
            a[2] = Request.Form["pid"];
            a[3] = Request.Form["pjg"];
            a[4] = STR.GetText(s_details.Value);
            a[5] = STR.StrToInt(s_fre.Text.Trim()).ToString();
            // s_mc, pid and pjg must all be non-empty, or only a message is shown and nothing is
            // saved.
            if (a[1] + "a" != "a" && a[2] + "a" != "a" && a[3] + "a" != "a")
            {
                System.Data.SqlClient.SqlParameter[] info = new System.Data.SqlClient.SqlParameter[5];
                info[0] = new System.Data.SqlClient.SqlParameter("@s_mc", a[1]);
                info[1] = new System.Data.SqlClient.SqlParameter("@pid", a[2]);
                info[2] = new System.Data.SqlClient.SqlParameter("@pjg", a[3]);
                info[3] = new System.Data.SqlClient.SqlParameter("@s_details", a[4]);
                info[4] = new System.Data.SqlClient.SqlParameter("@s_fre", a[5]);
                if (lab_id.Text == "0")
                {
                    // When ten or more tc rows exist, a message is written and the request ends
                    // before the insert runs.
                    int gm = int.Parse(DB.Readzid("select count(id) as gs from tc where 1=1", "gs"));
                    if (gm >= 10)
                    {
                        Response.Write ("<h1>对不起!免费试用版最多只能发布10件套餐.请购买正式版(880元一套),请联系QQ:10000000</h1>");
                        Response.End ();
                    }
                    DB.ExecuteSql("insert into tc(s_mc,pid,pjg,s_details,s_fre) values(@s_mc,@pid,@pjg,@s_details,@s_fre)", info);
                    PowerCheck.Msg("添加套餐成功!", "管理套餐", "taomanage.aspx", Page);
                }
                else
                {
                    DB.ExecuteSql("update tc set s_mc=@s_mc,pid=@pid,pjg=@pjg,s_details=@s_details,s_fre=@s_fre where id=" + lab_id.Text, info);
                    PowerCheck.Msg("更新套餐成功!", "管理套餐", "taomanage.aspx", Page);
                }
            }
            else
            {
                PowerCheck.Msg("请填写完整!", "管理套餐", "taomanage.aspx", Page);
            }
        }
    }
}
