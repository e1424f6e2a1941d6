/*
 * Manages the signed-in user's wishlist. An Id query value with Lx adds or removes an entry;
 * otherwise the list of wished products is paged. linkstr and linkbuy choose normal or score links
 * for each row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using Wuqi.Webdiyer;

public partial class passport_wishlist : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		PowerCheck.LoginOrRedirect(base.Session["user_id"].ToString(), this.Page);
		if (!base.IsPostBack)
		{
			if (STR.ContactKey(base.Request.QueryString.AllKeys, "Id"))
			{
				string id = STR.StrToInt(base.Request.QueryString["Id"]);
				string lx = STR.StrToInt(base.Request.QueryString["Lx"]);
				// Lx "0" adds product Id, and any other Lx deletes the wishlist row with that id.
				// So Id names a product in one case and a wishlist entry in the other.
				if (lx == "0")
				{
					DB.ExecuteSql("insert into wishlist(uid,pid) values(" + base.Session["user_id"].ToString() + "," + id + ")");
					base.Response.Write("<script>alert('收藏成功!');location.href='wishlist.aspx';</script>");
				}
				else
				{
					DB.ExecuteSql("delete from wishlist where id=" + id + " and uid=" + base.Session["user_id"].ToString());
					base.Response.Write("<script>alert('取消收藏成功!');location.href='wishlist.aspx';</script>");
				}
				// Ending here stops the list from rendering. The script sends the browser back to
				// wishlist.aspx without the query.
				base.Response.End();
			}
			this.ProcedurePage(0);
		}
	}

	private void ProcedurePage(int PageIndex)
	{
		// The same join runs twice: once to count rows for the pager and once to fill the page.
		this.Pager1.RecordCount = DB.Query("select a.*,b.s_mc,b.s_logo,b.s_jg,b.score from wishlist a,cp b where a.pid=b.id and a.uid=" + base.Session["user_id"].ToString()).Tables[0].Rows.Count;
		string selectCommand = "select a.*,b.s_mc,b.s_logo,b.s_jg,b.score from wishlist a,cp b where a.pid=b.id and a.uid=" + base.Session["user_id"].ToString();
		SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(selectCommand, DB.connectionString);
		DataSet dataSet = new DataSet();
		// Rows start at PageSize × (CurrentPageIndex − 1). For example, page 2 with PageSize 8
		// starts at row 8.
		sqlDataAdapter.Fill(dataSet, this.Pager1.PageSize * (this.Pager1.CurrentPageIndex - 1), this.Pager1.PageSize, "wishlist");
		this.Data1.DataSource = dataSet.Tables["wishlist"];
		this.Data1.DataBind();
	}

	protected void Pager1_PageChanging(object src, PageChangingEventArgs e)
	{
		this.Pager1.CurrentPageIndex = e.NewPageIndex;
		this.ProcedurePage(this.Pager1.CurrentPageIndex - 1);
	}

	public string linkstr(string id, string sc)
	{
		// sc "0" links to the product page and any other value links to the score page. linkbuy
		// picks buy.aspx or sbuy.aspx the same way, with a quantity of one.
		if (sc == "0")
		{
			return STR.goURL("products", id);
		}
		return STR.goURL("score", id);
	}

	public string linkbuy(string id, string sc)
	{
		if (sc == "0")
		{
			return "../cart/buy.aspx?productId=" + id + "&qty=1";
		}
		return "../cart/sbuy.aspx?productId=" + id + "&qty=1";
	}

	#region 成员页属性声明区

	protected global::System.Web.UI.WebControls.Repeater Data1;
	protected global::Wuqi.Webdiyer.AspNetPager Pager1;
	#endregion
}
