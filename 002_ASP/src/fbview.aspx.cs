/*
 * Shows one fb row to a logged-in administrator and lets them save an answer and a state for it.
 * Page_Load fills the answer box, the state list and the repeater for the Id in the query string.
 * Button1_Click writes the edits back, then redirects to the same Id so that a fresh load shows
 * the saved values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_news_fbview : System.Web.UI.Page
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);	//检查管理员是否登陆
        if (!IsPostBack)
        {

            if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                String Id = STR.StrToInt(Request.QueryString["Id"]);
                replay.Text = DB.Readzid("select s_answer from fb where id=" + Id, "s_answer");
                this.syy.SelectedValue = DB.Readzid("select state from fb where id=" + Id, "state");
                int RNum;
                // The row is bound only when exactly one record has this id. Otherwise, or when
                // the Id key is absent, the response ends at this point.
                RNum = DB.GetTable("select id from fb where id=" + Id).Rows.Count;
                if (RNum == 1)
                {
                    DataSet dt = DB.Query("select * from fb where id=" + Id);
                    data1.DataSource = dt;
                    data1.DataBind();
                }
                else
                {
                    Response.End();
                }
            }
            else
            {
                Response.End();
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {

        if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
        {
            String Id = STR.StrToInt(Request.QueryString["Id"]);
            String rp = STR.GetText(replay.Text);
            // Each save also stamps time2 with the database's current time.
            DB.ExecuteSql("update fb set s_answer='" + rp  + "',state='" + this.syy.SelectedValue+ "',time2=getdate() where id=" + Id);
            Response.Redirect("fbview.aspx?Id=" + Id);
        }
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.TextBox replay;
    protected global::System.Web.UI.WebControls.DropDownList syy;
    protected global::System.Web.UI.WebControls.Repeater data1;
    #endregion
}
