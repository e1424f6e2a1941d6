using System;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using ObtaNia;
using System.Web;
using System.Web.UI.WebControls;

public partial class admin_5_indexedit : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		PowerCheck.LoginOrStop(base.Session["admin_id"].ToString(), this.Page);
		if (!base.IsPostBack)
		{
			DataTable table = DB.Query("select id,name from cpc where upid=0 order by sort asc").Tables[0];
			foreach (DataRow dataRow in table.Rows)
			{
				this.s_lb.Items.Add(new ListItem(dataRow["Name"].ToString(), dataRow["id"].ToString()));
			}
			if (STR.ContactKey(base.Request.QueryString.AllKeys, "Id"))
			{
				this.LAB_ID.Text = STR.StrToInt(base.Request.QueryString["Id"]);
				DataTable table2 = DB.GetTable("select * from indexlb where id=" + this.LAB_ID.Text);
				foreach (DataRow dataRow2 in table2.Rows)
				{
					for (int i = 0; i < this.s_lb.Items.Count; i++)
					{
						if (this.s_lb.Items[i].Value == dataRow2["s_lb"].ToString())
						{
							this.s_lb.Items[i].Selected = true;
							break;
						}
					}
					this.s_mc.Text = dataRow2["s_mc"].ToString();
					this.s_ys.Text = dataRow2["s_ys"].ToString();
					this.sort.Text = dataRow2["sort"].ToString();
					this.s_logo.Text = STR.ToText(dataRow2["s_logo"].ToString());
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
				string text = "";
				string value = this.s_lb.SelectedValue;
				string text2 = STR.LeftStr(this.s_mc.Text.Trim(), 200).Replace("'", "''");
				string text3 = this.s_logo.Text.Replace("'", "''");
				string s = STR.StrToInt(this.sort.Text.Trim());
				string text4 = this.s_ys.Text.Replace("'", "''");
				if (this.LAB_ID.Text == "0")
				{
					string[] insertParts = new string[11];
					insertParts[0] = "insert into indexlb(s_lb,s_mc,s_logo,sort,s_ys) values(";
					insertParts[1] = value;
					insertParts[2] = ",'";
					insertParts[3] = text2;
					insertParts[4] = "','";
					insertParts[5] = text3;
					insertParts[6] = "',";
					insertParts[7] = s;
					insertParts[8] = ",'";
					insertParts[9] = text4;
					insertParts[10] = "')";
					text = string.Concat(insertParts);
					DB.ExecuteSql(text);
					PowerCheck.Msg("添加广告成功!", "管理广告", "indexmanage.aspx", this.Page);
				}
				else
				{
					string[] updateParts = new string[12];
					updateParts[0] = "update indexlb set s_lb=";
					updateParts[1] = value;
					updateParts[2] = ",s_mc='";
					updateParts[3] = text2;
					updateParts[4] = "',s_logo='";
					updateParts[5] = text3;
					updateParts[6] = "',sort=";
					updateParts[7] = s;
					updateParts[8] = ",s_ys='";
					updateParts[9] = text4;
					updateParts[10] = "' where id=";
					updateParts[11] = this.LAB_ID.Text;
					text = string.Concat(updateParts);
					DB.ExecuteSql(text);
					PowerCheck.Msg("编辑广告成功!", "管理广告", "indexmanage.aspx", this.Page);
				}
			}
		}
		catch (Exception ex)
		{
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
			if (extension != ".jpg" && extension != ".gif")
			{
				base.Response.Write("<script language='javascript'>window.alert('上传的文件格式错误。')</script>");
			}
			else
			{
				int num = 512000;
				if (postedFile.ContentLength <= num)
				{
					string text = "";
					// A fixed-width stamp down to the millisecond, so names do not repeat within a minute.
					text = DateTime.Now.ToString("yyyyMMddHHmmssfff");
					Random random = new Random();
					int num2 = random.Next(1, 100);
					text += num2.ToString();
					postedFile.SaveAs(path + text + extension);
					if (File.Exists(path + text + extension))
					{
						this.s_logo.Text = "/attached/ad/" + text + extension;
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
