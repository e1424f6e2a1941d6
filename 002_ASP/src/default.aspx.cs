/*
 * Shows the signed-in user's account summary from a join of u with its matching ul row, plus the
 * ten newest orders from cpo. STATE turns each order's three-digit state code into a label for the
 * Repeater.
 */
using System;
using System.Data;
using System.Web;

public partial class passport_Default : System.Web.UI.Page
{
	public string p1;
	public string p2;
	public string p3;
	public string p4;
	public string p5;
	public string p6;
	public string p7;
	public string p8;

	protected void Page_Load(object sender, EventArgs e)
	{
		PowerCheck.LoginOrRedirect(base.Session["user_id"].ToString(), this.Page);
		if (!base.IsPostBack)
		{
			// a.score is aliased to jf because b.* also brings a score column from ul. As a
			// result, p6 reads ul's score and p8 reads the user's own.
			DataTable table = DB.GetTable("select a.username,a.money1,a.money2,a.score as jf,b.* from u a,ul b where a.ul=b.id and a.id=" + base.Session["user_id"].ToString());
			foreach (DataRow dataRow in table.Rows)
			{
				this.p1 = dataRow["username"].ToString();
				this.p2 = dataRow["name"].ToString();
				this.p3 = STR.JG(dataRow["money2"].ToString(), 1);
				this.p4 = dataRow["exp"].ToString();
				this.p5 = STR.JG(dataRow["zk"].ToString(), 2);
				this.p6 = STR.JG(dataRow["score"].ToString(), 1);
				this.p7 = STR.JG(dataRow["money1"].ToString(), 1);
				this.p8 = dataRow["jf"].ToString();
			}
			// p4 ends as exp minus the formatted money2. For example, exp "1000" and p3 "250" give
			// "750". Both values must have been filled by the loop.
			this.p4 = (double.Parse(this.p4) - double.Parse(this.p3)).ToString();
			this.Data1.DataSource = DB.Query("select top 10 * from cpo where uid=" + base.Session["user_id"].ToString() + " order by time1 desc,id desc");
			this.Data1.DataBind();
		}
	}

	/// <summary>
	/// Codes 000, 100, 110 and 111 map to awaiting payment, awaiting shipping, awaiting receipt and
	/// completed. Any other value, or null, gives an empty string.
	/// </summary>
	public string STATE(string state)
	{
		string result = "";
		if (state != null)
		{
			if (state == "000")
			{
				result = "待支付";
				return result;
			}
			if (state == "100")
			{
				result = "待发货";
				return result;
			}
			if (state == "110")
			{
				result = "待收货";
				return result;
			}
			if (state == "111")
			{
				result = "已完成";
				return result;
			}
		}
		return result;
	}

	#region 成员页属性声明区

	protected global::System.Web.UI.WebControls.Repeater Data1;
	#endregion
}
