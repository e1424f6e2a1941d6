/*
 * Admin form that creates or edits one row of the ad table. On first load with an Id query value
 * it copies that row into the controls. LAB_ID keeps the id across postbacks, with "0" meaning a
 * new row. BTN_UPFILE_Click saves an uploaded image under attached/ad and puts its site path in
 * s_logo. btn_ok_Click later writes that path with the other fields as an insert or an update,
 * chosen by LAB_ID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public partial class admin_5_adedit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The login check runs on every request, postbacks included, before any handler.
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), Page);
        if (!IsPostBack)
        {
            if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                LAB_ID.Text = STR.StrToInt(Request.QueryString["Id"]);
                foreach (DataRow dr in DB.GetTable("select * from ad where id=" + LAB_ID.Text).Rows)
                {
                    // Selects the first list item whose value equals the stored category; if none
                    // matches, the default selection stays.
                    for (int i = 0; i < s_lb.Items.Count; i++)
                    {
                        if (s_lb.Items[i].Value == dr["s_lb"].ToString())
                        {
                            s_lb.Items[i].Selected = true;
                            break;
                        }
                    }
                    // State "0" checks p1; saving maps checked back to "0" and unchecked to "1".
                    if (dr["state"].ToString() == "0")
                    {
                        p1.Checked = true;
                    }
                    s_mc.Text = dr["s_mc"].ToString();
                    s_url.Text = STR.ToText(dr["s_url"].ToString());
                    s_logo.Text = STR.ToText(dr["s_logo"].ToString());
                    s_logo_ys.Text = "<img src='" + s_logo.Text + "' />";
                }
            }
            else
            {
                LAB_ID.Text = "0";
            }
        }

    }
    /// <summary>
    /// Doubles each single quote and turns null into an empty string, so O'Neil becomes O''Neil and
    /// stays inside one SQL literal.
    /// </summary>
    private static string SqlText(string s)
    {
        return (s ?? "").Replace("'", "''");
    }
    protected void btn_ok_Click(object sender, EventArgs e)
    {
        try
        {
            if (IsValid)
            {
                //1、基本数据定义
                string[] v = { "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
                //2、采集验证数据
                v[1] = s_lb.SelectedValue;
                v[2] = STR.LeftStr(s_mc.Text.Trim(), 200);
                v[3] = s_logo.Text;
                v[7] = STR.LeftStr(s_url.Text.Trim(), 200);

                if (p1.Checked)
                {
                    v[8] = "0";
                }
                else
                {
                    v[8] = "1";
                }

                if (LAB_ID.Text == "0")
                {
                    v[12] = "insert into ad(s_lb,s_mc,s_logo,s_url,state) values('" + SqlText(v[1]) + "','" + SqlText(v[2]) + "','" + SqlText(v[3]) +
                         "','" + SqlText(v[7]) + "','" + v[8] + "')";
                    DB.ExecuteSql(v[12]);
                    PowerCheck.Msg("添加广告成功!", "管理广告", "admanage.aspx", this.Page);
                }
                else
                {
                    // Editing also resets addtime, which moves the ad to the top of the admanage
                    // list, sorted by addtime descending.
                    v[12] = "update ad set s_lb='" + SqlText(v[1]) + "',s_mc='" + SqlText(v[2]) + "',s_logo='" + SqlText(v[3]) +
                       "',s_url='" + SqlText(v[7]) + "',state='" + v[8] + "',addtime=getdate() where id=" + LAB_ID.Text;
                    DB.ExecuteSql(v[12]);
                    PowerCheck.Msg("编辑广告成功!", "管理广告", "admanage.aspx", this.Page);
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure, including in the database call, is shown as the raw exception message.
            Response.Write(ex.Message);
        }
    }
    #region 上传
    //上传ASP.NETfile图片
    protected void BTN_UPFILE_Click(object sender, EventArgs e)
    {
        if (File1.Value != "")
        {
            string uppath = Server.MapPath("../../attached/ad/");
            HttpPostedFile oFile = File1.PostedFile;
            string extension = Path.GetExtension(oFile.FileName).ToString().ToLower();//扩展名
            string filename = Path.GetFileName(oFile.FileName).ToString().ToLower();//文件名
            // The extension was lowercased, so ".JPG" passes; only jpg and gif are accepted.
            if ((extension != ".jpg") && (extension != ".gif"))
            {
                Response.Write("<script language='javascript'>window.alert('上传的文件格式错误。')</script>");
            }
            else
            {
                // 512000 bytes is 500 × 1024, the 500KB limit named in the alert.
                int fileSize = 512000;
                if (oFile.ContentLength <= fileSize)
                {
                    string NewFileName = "";
                    // A fixed-width stamp down to the millisecond, so names do not repeat within a minute.
                    NewFileName = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    Random j = new Random();
                    // Next(1, 100) returns 1 to 99, so one or two digits follow the stamp; a stamp
                    // ending 123 with k = 7 gives a name ending 1237.
                    int k = j.Next(1, 100);
                    NewFileName = NewFileName + k.ToString();
                    // The file is saved under the mapped disk folder, while s_logo gets the
                    // matching root-relative web path.
                    oFile.SaveAs(uppath + NewFileName + extension);
                    //检查文件是否保存成功
                    if ((System.IO.File.Exists(uppath + NewFileName + extension)) == true)
                    {
                        // The path reaches the database only when the form is saved afterwards.
                        s_logo.Text = "/attached/ad/" + NewFileName + extension;
                        s_logo_ys.Text = "<img src='" + s_logo.Text + "' />";
                    }
                    else
                    {
                        Response.Write("<script language='javascript'>window.alert('图片上传失败,请重试。')</script>");
                    }
                }
                else
                {
                    Response.Write("<script language='javascript'>window.alert('文件超过最大限制,不能超过500KB。')</script>");
                }
            }
        }
        else
        {
            Response.Write("<script language='javascript'>window.alert('请选择您本地上的图片。')</script>");
        }
    }
    #endregion

    #region 成员页属性声明区

    protected global::System.Web.UI.HtmlControls.HtmlInputFile File1;
    protected global::System.Web.UI.WebControls.Label LAB_ID;
    protected global::System.Web.UI.WebControls.CheckBox p1;
    protected global::System.Web.UI.WebControls.DropDownList s_lb;
    protected global::System.Web.UI.WebControls.TextBox s_logo;
    protected global::System.Web.UI.WebControls.Label s_logo_ys;
    protected global::System.Web.UI.WebControls.TextBox s_mc;
    protected global::System.Web.UI.WebControls.TextBox s_url;
    #endregion
}
