using System;
using System.Data;
using System.Runtime.CompilerServices;
using ObtaNia;
using System.Web;

public partial class passport_orderok : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		PowerCheck.LoginOrRedirect(base.Session["user_id"].ToString(), this.Page);
		if (STR.ContactKey(base.Request.QueryString.AllKeys, "Id"))
		{
			this.lab_id.Text = STR.StrToInt(base.Request.QueryString["Id"]);
			this.data1.DataSource = DB.Query(string.Concat(new string[]
			{
				"select a.*,b.s_mc,b.s_logo from cpos a,cp b where a.pid=b.id and a.uid=",
				base.Session["user_id"].ToString(),
				" and oid=",
				this.lab_id.Text
			}));
			this.data1.DataBind();
			this.Button1.Attributes.Add("onclick", "return confirm('您是否己收到该订单的货物,谢谢合作！')");
		}
	}

	protected void Button1_Click(object sender, EventArgs e)
	{
		string text = "";
		string text2 = "0";
		string text3 = "";
		foreach (DataRow dataRow in DB.GetTable(string.Concat(new object[]
		{
			"select id from cpos where uid=",
			base.Session["user_id"].ToString(),
			" and oid=",
			this.lab_id.Text
		})).Rows)
		{
			text2 = dataRow["id"].ToString();
			text3 = base.Request.Form["d" + text2];
			if (text3 + "a" == "a")
			{
				text3 = "默认好评";
			}
			string[] parts = new string[11];
			parts[0] = text;
			parts[1] = ";update cpos set ptime=getdate(),pa=";
			parts[2] = STR.StrToInt(base.Request.Form["a" + text2]);
			parts[3] = ",pb=";
			parts[4] = STR.StrToInt(base.Request.Form["b" + text2]);
			parts[5] = ",pc=";
			parts[6] = STR.StrToInt(base.Request.Form["c" + text2]);
			parts[7] = ",pvalue='";
			parts[8] = text3.Replace("'", "''");
			parts[9] = "' where id=";
			parts[10] = text2;
			text = string.Concat(parts);
		}
		if (text + "a" != "a")
		{
			text = text.Substring(1);
		}
		DB.ExecuteSql(text);
		string text4 = "0";
		string text5 = "000";
		string text6 = "0";
		string text7 = "0";
		string text8 = "";
		foreach (DataRow dataRow in DB.GetTable(string.Concat(new string[]
		{
			"select uid,state,oscore,moneys,payment from cpo where uid=",
			base.Session["user_id"].ToString(),
			" and id=",
			this.lab_id.Text
		})).Rows)
		{
			text4 = dataRow["uid"].ToString();
			text5 = dataRow["state"].ToString();
			text6 = dataRow["oscore"].ToString();
			text7 = dataRow["moneys"].ToString();
			text8 = dataRow["payment"].ToString();
		}
		if (text5 == "110")
		{
			if (text8 != "积分兑换")
			{
				DB.ExecuteSql(string.Concat(new string[]
				{
					"update u set money2=money2+",
					text7,
					",score=score+",
					text6,
					" where id=",
					text4
				}));
				DB.ExecuteSql(string.Concat(new string[]
				{
					"insert into us(uid,vt,v,bz) values(",
					text4,
					",'购物','+",
					text6,
					"','订单编号:",
					this.lab_id.Text,
					"')"
				}));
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
