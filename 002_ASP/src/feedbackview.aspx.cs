/*
 * Shows one of the signed-in user's feedback entries from fb, chosen by the Id query value,
 * together with the reply when there is one.
 */
using System;
using System.Data;
using System.Web;

public partial class passport_feedbackview : BasePage
{
	public string title;
	public string details;
	public string answer;
	public string endtime;

	protected void Page_Load(object sender, EventArgs e)
	{
		PowerCheck.LoginOrRedirect(base.Session["user_id"].ToString(), this.Page);
		if (!base.IsPostBack)
		{
			if (base.Request.QueryString.Count > 0 && STR.ContactKey(base.Request.QueryString.AllKeys, "Id"))
			{
				string id = STR.StrToInt(base.Request.QueryString["Id"]);
				// The uid term keeps users to their own entries. If no row matches, the fields
				// stay null.
				DataTable table = DB.GetTable("select * from fb where uid=" + base.Session["user_id"].ToString() + " and id=" + id);
				foreach (DataRow dataRow in table.Rows)
				{
					this.title = dataRow["s_mc"].ToString();
					this.details = STR.ToText(dataRow["s_details"].ToString());
					this.details = this.details.Replace("\n", "<br />");
					// Only state "1" counts as answered. Otherwise a fixed not-yet-replied text is
					// shown and endtime is left blank.
					if (dataRow["state"].ToString() == "1")
					{
						this.answer = STR.ToText(dataRow["s_answer"].ToString());
						this.endtime = dataRow["time2"].ToString();
					}
					else
					{
						this.answer = "尚未回复";
						this.endtime = "";
					}
				}
				return;
			}
			// Reached when the Id key is missing. The response ends with an error text.
			base.Response.Write("URL参数有误");
			base.Response.End();
		}
	}
}
