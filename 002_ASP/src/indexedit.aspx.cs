/*
 * Admin form that adds or edits one indexlb entry: a category from the top-level cpc rows, a name,
 * style text, a sort order and a picture. Page_Load fills the category list and, when given an Id,
 * loads that row. LAB_ID carries the id across postbacks, and "0" means a new entry.
 * BTN_UPFILE_Click saves an uploaded image and puts its path into s_logo, so the image must be
 * uploaded before btn_ok_Click writes s_logo to the table.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;

public partial class admin_5_indexedit : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		PowerCheck.LoginOrStop(base.Session["admin_id"].ToString(), this.Page);
		if (!base.IsPostBack)
		{
			// The list must be filled before the row is loaded, or the stored category could not
			// be selected.
			foreach (DataRow category in DB.Query("select id,name from cpc where upid=0 order by sort asc").Tables[0].Rows)
			{
				this.s_lb.Items.Add(new ListItem(category["Name"].ToString(), category["id"].ToString()));
			}
			if (STR.ContactKey(base.Request.QueryString.AllKeys, "Id"))
			{
				this.LAB_ID.Text = STR.StrToInt(base.Request.QueryString["Id"]);
				foreach (DataRow row in DB.GetTable("select * from indexlb where id=" + this.LAB_ID.Text).Rows)
				{
					// Selects the first item whose value equals the stored s_lb. If none matches,
					// the list keeps its default choice.
					for (int i = 0; i < this.s_lb.Items.Count; i++)
					{
						if (this.s_lb.Items[i].Value == row["s_lb"].ToString())
						{
							this.s_lb.Items[i].Selected = true;
							break;
						}
					}
					this.s_mc.Text = row["s_mc"].ToString();
					this.s_ys.Text = row["s_ys"].ToString();
					this.sort.Text = row["sort"].ToString();
					this.s_logo.Text = STR.ToText(row["s_logo"].ToString());
					// s_logo_ys shows a preview of the stored picture path.
					this.s_logo_ys.Text = "<img src='" + this.s_logo.Text + "' />";
				}
			}
			else
			{
				this.LAB_ID.Text = "0";
			}
		}
	}

	protected void btn_ok_Click(object sender, EventArgs e)
	{
		try
		{
			if (base.IsValid)
			{
				string lb = this.s_lb.SelectedValue;
				// Single quotes are doubled so the text fits inside SQL string literals. lb and s
				// go in unquoted, as numbers.
				string mc = STR.LeftStr(this.s_mc.Text.Trim(), 200).Replace("'", "''");
				string logo = this.s_logo.Text.Replace("'", "''");
				string s = STR.StrToInt(this.sort.Text.Trim());
				string ys = this.s_ys.Text.Replace("'", "''");
				if (this.LAB_ID.Text == "0")
				{
					DB.ExecuteSql("insert into indexlb(s_lb,s_mc,s_logo,sort,s_ys) values(" + lb + ",'" + mc + "','" + logo + "'," + s + ",'" + ys + "')");
					PowerCheck.Msg("添加广告成功!", "管理广告", "indexmanage.aspx", this.Page);
				}
				else
				{
					DB.ExecuteSql("update indexlb set s_lb=" + lb + ",s_mc='" + mc + "',s_logo='" + logo + "',sort=" + s + ",s_ys='" + ys + "' where id=" + this.LAB_ID.Text);
					PowerCheck.Msg("编辑广告成功!", "管理广告", "indexmanage.aspx", this.Page);
				}
			}
		}
		catch (Exception ex)
		{
			// Any failure during the save is written out as the bare exception message.
			base.Response.Write(ex.Message);
		}
	}

	protected void BTN_UPFILE_Click(object sender, EventArgs e)
	{
		if (this.File1.Value != "")
		{
			string path = base.Server.MapPath("../../attached/ad/");
			HttpPostedFile postedFile = this.File1.PostedFile;
			string extension = Path.GetExtension(postedFile.FileName).ToString().ToLower();
			// The extension is lowercased first, so .JPG and .GIF pass too. Only these two types
			// are accepted.
			if (extension != ".jpg" && extension != ".gif")
			{
				base.Response.Write("<script language='javascript'>window.alert('上传的文件格式错误。')</script>");
			}
			else
			{
				// 512000 bytes is 500 × 1024, which matches the 500KB in the error text.
				int maxSize = 512000;
				if (postedFile.ContentLength <= maxSize)
				{
					string fileName = "";
					// A fixed-width stamp down to the millisecond, so names do not repeat within a minute.
					fileName = DateTime.Now.ToString("yyyyMMddHHmmssfff");
					Random random = new Random();
					int suffix = random.Next(1, 100);
					// Random.Next(1, 100) yields 1 to 99 with no padding, so the suffix adds one
					// or two digits.
					fileName += suffix.ToString();
					postedFile.SaveAs(path + fileName + extension);
					// The path is set only after the file is confirmed to be on disk.
					if (File.Exists(path + fileName + extension))
					{
						this.s_logo.Text = "/attached/ad/" + fileName + extension;
						this.s_logo_ys.Text = "<img src='" + this.s_logo.Text + "' />";
					}
					else
					{
						base.Response.Write("<script language='javascript'>window.alert('图片上传失败,请重试。')</script>");
					}
				}
				else
				{
					base.Response.Write("<script language='javascript'>window.alert('文件超过最大限制,不能超过500KB。')</script>");
				}
			}
		}
		else
		{
			base.Response.Write("<script language='javascript'>window.alert('请选择您本地上的图片。')</script>");
		}
	}

	#region 成员页属性声明区

	protected global::System.Web.UI.WebControls.DropDownList s_lb;
	protected global::System.Web.UI.WebControls.Label LAB_ID;
	protected global::System.Web.UI.WebControls.TextBox s_mc;
	protected global::System.Web.UI.WebControls.TextBox s_ys;
	protected global::System.Web.UI.WebControls.TextBox sort;
	protected global::System.Web.UI.WebControls.TextBox s_logo;
	protected global::System.Web.UI.WebControls.Label s_logo_ys;
	protected global::System.Web.UI.HtmlControls.HtmlInputFile File1;
	#endregion
}
