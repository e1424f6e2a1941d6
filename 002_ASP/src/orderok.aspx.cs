/*
 * Lets the user confirm receipt of one order. It lists the order's items from cpos with product
 * data and saves the ratings and comments posted for each item. If the order is in state 110, it
 * also credits the user and marks the order 111.
 */
using System;
using System.Data;
using System.Web;

public partial class passport_orderok : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		PowerCheck.LoginOrRedirect(base.Session["user_id"].ToString(), this.Page);
		// This runs on postbacks too, so lab_id is set and the list rebound before Button1_Click
		// reads lab_id.
		if (STR.ContactKey(base.Request.QueryString.AllKeys, "Id"))
		{
			this.lab_id.Text = STR.StrToInt(base.Request.QueryString["Id"]);
			this.data1.DataSource = DB.Query("select a.*,b.s_mc,b.s_logo from cpos a,cp b where a.pid=b.id and a.uid=" + base.Session["user_id"].ToString() + " and oid=" + this.lab_id.Text);
			this.data1.DataBind();
			this.Button1.Attributes.Add("onclick", "return confirm('您是否己收到该订单的货物,谢谢合作！')");
		}
	}

	protected void Button1_Click(object sender, EventArgs e)
	{
		string sql = "";
		string id = "0";
		string comment = "";
		foreach (DataRow dataRow in DB.GetTable("select id from cpos where uid=" + base.Session["user_id"].ToString() + " and oid=" + this.lab_id.Text).Rows)
		{
			id = dataRow["id"].ToString();
			// Each item's inputs are named by its id: a, b and c hold ratings and d holds the
			// comment. For id 5 they are a5, b5, c5 and d5.
			comment = base.Request.Form["d" + id];
			// Appending "a" catches both null and empty, so a missing comment gets the default
			// text.
			if (comment + "a" == "a")
			{
				comment = "默认好评";
			}
			sql = sql + ";update cpos set ptime=getdate(),pa=" + STR.StrToInt(base.Request.Form["a" + id]) + ",pb=" + STR.StrToInt(base.Request.Form["b" + id]) + ",pc=" + STR.StrToInt(base.Request.Form["c" + id]) + ",pvalue='" + comment.Replace("'", "''") + "' where id=" + id;
		}
		// Each update begins with ";", so the first character is cut off. For example,
		// ";update…id=5;update…id=7" runs as two statements.
		if (sql + "a" != "a")
		{
			sql = sql.Substring(1);
		}
		DB.ExecuteSql(sql);
		string uid = "0";
		string state = "000";
		string oscore = "0";
		string moneys = "0";
		string payment = "";
		foreach (DataRow dataRow in DB.GetTable("select uid,state,oscore,moneys,payment from cpo where uid=" + base.Session["user_id"].ToString() + " and id=" + this.lab_id.Text).Rows)
		{
			uid = dataRow["uid"].ToString();
			state = dataRow["state"].ToString();
			oscore = dataRow["oscore"].ToString();
			moneys = dataRow["moneys"].ToString();
			payment = dataRow["payment"].ToString();
		}
		if (state == "110")
		{
			// Orders paid by points redemption get no balance or score credit, only the state
			// change.
			if (payment != "积分兑换")
			{
				DB.ExecuteSql("update u set money2=money2+" + moneys + ",score=score+" + oscore + " where id=" + uid);
				DB.ExecuteSql("insert into us(uid,vt,v,bz) values(" + uid + ",'购物','+" + oscore + "','订单编号:" + this.lab_id.Text + "')");
			}
			DB.ExecuteSql("update cpo set state='111',Time4=getdate() where Id=" + this.lab_id.Text);
			CART.userUp();
			base.Response.Write("<script>alert('收货完成,谢谢您的合作!');location.href='order.aspx';</script>");
			base.Response.End();
		}
	}

	#region 成员页属性声明区

	protected global::System.Web.UI.WebControls.Button Button1;
	protected global::System.Web.UI.WebControls.Repeater data1;
	protected global::System.Web.UI.WebControls.Label lab_id;
	#endregion
}
