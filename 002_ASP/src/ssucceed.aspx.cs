/*
 * Shows the order number and amount of one stored order chosen by the Id query value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class cart_ssucceed : System.Web.UI.Page
{
    public string public_no;
    public string public_je;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!(Page.IsPostBack))
        {
            if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                public_no = STR.StrToInt(Request.QueryString.Get("Id"));
                DataTable myTable;
                // When no row matches, public_no keeps the converted Id text and public_je stays
                // null. A missing Id key ends the response with the error text.
                myTable = DB.GetTable("select * from cpo where id=" + public_no);
                foreach (DataRow row in myTable.Rows)
                {
                    public_no = row["Ono"].ToString();
                    public_je = STR.JG(row["moneys"].ToString(),0);
                }
            }
            else
            {
                Response.Write("无效的订单号");
                Response.End();
            }
        }
    }
}
