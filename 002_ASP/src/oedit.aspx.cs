/*
 * Records shipment details for one cpo order. Page_Load lets through only orders whose state is
 * "100" and fills in today's date. Button1_Click writes the four fh_ fields, moves the state to
 * "110", stamps time3, and hands the order id to the opener through window.returnValue before
 * closing the window.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class admin_shop_oedit : System.Web.UI.Page
{
    protected Label lab_id;
    protected TextBox kd_sj;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox kd_name;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox kd_no;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected TextBox name;
    protected RequiredFieldValidator RequiredFieldValidator4;
    protected Button Button1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), Page);
        if (!IsPostBack)
        {
            // Without an Id key, the response ends with an empty body.
            if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                lab_id.Text = STR.StrToInt(Request.QueryString["Id"]);
                string state = DB.Readzid("select state from cpo where id="+lab_id.Text,"state");
                // Any state other than "100" stops the page, so the same order cannot go through
                // the shipping step twice.
                if (state != "100")
                {
                    Response.Write ("该订单已经发过货了"); Response.End();
                }
                kd_sj.Text = DateTime.Now.Date.ToShortDateString();
            }
            else
            {
                Response.End();
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // IsValid reflects the four required-field validators. If any field is empty, nothing is
        // written.
        if (IsValid)
        {
            System.Data.SqlClient.SqlParameter[] info = new System.Data.SqlClient.SqlParameter[4];
            // Each field is cut to 50 characters before it is stored.
            info[0] = new System.Data.SqlClient.SqlParameter("@fh_sj", STR.LeftStr(kd_sj.Text, 50));
            info[1] = new System.Data.SqlClient.SqlParameter("@fh_name", STR.LeftStr(kd_name.Text, 50));
            info[2] = new System.Data.SqlClient.SqlParameter("@fh_no", STR.LeftStr(kd_no.Text, 50));
            info[3] = new System.Data.SqlClient.SqlParameter("@fh_kf", STR.LeftStr(name.Text, 50));
            DB.ExecuteSql("update cpo set state='110',time3=getdate(),fh_sj=@fh_sj,fh_name=@fh_name,fh_no=@fh_no,fh_kf=@fh_kf where id=" + lab_id.Text, info);
            Response.Write("<script>window.returnValue='" + lab_id.Text + "';window.close();</script>");
            Response.End();
        }
    }
}
