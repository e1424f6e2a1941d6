/*
 * Edits one ad slot of row 1 in indexad. The slot is a column prefix taken from the lb query key
 * and kept in LAB_ID across postbacks. Page_Load shows the slot's current link, image path and an
 * image preview. BTN_UPFILE_Click stores an uploaded picture and puts its web path into s_logo,
 * and btn_ok_Click then writes both columns. An upload therefore reaches the database only when OK
 * is pressed afterwards.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public partial class admin_system_indexada : System.Web.UI.Page
{
    
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            if (STR.ContactKey(Request.QueryString.AllKeys, "lb"))
            {
                LAB_ID.Text = STR.GetText(Request.QueryString["lb"]);
                
                 foreach (DataRow dr in DB.GetTable("select * from indexad where id=1") .Rows)
                {
                    // Column names are built from the prefix: lb "a" reads aurl and alogo, and a
                    // prefix naming no column makes the row indexer throw.
                    s_url.Text = STR.ToText(dr[LAB_ID.Text + "url"].ToString());
                    s_logo.Text = STR.ToText(dr[LAB_ID.Text + "logo"].ToString());
                    s_logo_ys.Text = "<img src='" + s_logo.Text + "' />";
                }
            }
        }
    }
    protected void btn_ok_Click(object sender, EventArgs e)
    {
        try 
        {
            // The prefix becomes part of the column names in the SQL, so it is first checked
            // against the table's columns; an unknown prefix skips the update without a message.
            if (IsValid && IsAdColumnPrefix(LAB_ID.Text))
            {
                string[] xn = { "", "", "" };

                // Single quotes are doubled so the values fit inside the quoted SQL literals.
                xn[1] = s_logo.Text.Replace("'", "''");
                xn[2] = STR.LeftStr(s_url.Text.Trim(), 200).Replace("'", "''");
                DB.ExecuteSql("update indexad set " + LAB_ID.Text + "logo='" + xn[1] + "'," + LAB_ID.Text + "url='" + xn[2] + "' where id=1");
                PowerCheck.Msg("编辑广告成功!", "管理广告", "indexad.aspx", this.Page);
            }
        }
        catch (Exception ERR)
        {
            // Any failure is shown as its message text in the response and is not rethrown.
            Response.Write(ERR.Message);
        }
    }
    private bool IsAdColumnPrefix(string prefix)
    {
        // Column presence comes from the result schema, so the check works even when row 1 is
        // absent.
        DataTable dt = DB.GetTable("select * from indexad where id=1");
        return dt.Columns.Contains(prefix + "logo") && dt.Columns.Contains(prefix + "url");
    }
    protected void BTN_UPFILE_Click(object sender, EventArgs e)
    {
        if (File1.Value != "")
        {
            string filepath = Server.MapPath("../../attached/ad/"); //绝对地址
            HttpPostedFile hpf = File1.PostedFile;
            // Both names are lowercased, so .JPG passes the same test as .jpg.
            string FileExtension = System.IO.Path.GetExtension(hpf.FileName).ToString().ToLower();
            string tempName = System.IO.Path.GetFileName(hpf.FileName).ToString().ToLower(); //获取文件名
            if (FileExtension != ".jpg" && FileExtension != ".gif")//检测文件格式
            {
                Response.Write("<script language='javascript'>window.alert('上传的文件格式错误。')</script>");
                return;
            }
            // 512000 bytes is 500 × 1024, the 500 KB limit; a file of exactly that size is
            // accepted.
            int filesize = 512000;
            if (hpf.ContentLength <= filesize) //文件不能超过500KB
            {
                // The new name is year, month, day, hour and minute joined without padding, plus a
                // random number from 1 to 99; the uploaded file's own name is not used.
                string id = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString();
                Random rnd = new Random();
                int Rnd = rnd.Next(1, 100);
                id = id + Rnd.ToString();
                hpf.SaveAs(filepath + id + FileExtension);
                // The path is shown only once the file is found on disk.
                if (File.Exists(filepath + id + FileExtension))
                {
                    // s_logo gets the site-rooted web path, not the physical folder used for
                    // saving.
                    s_logo.Text = "/attached/ad/" + id + FileExtension;
                    s_logo_ys.Text = "<img src='" + s_logo.Text + "' />";
 
                    return;
                }
                Response.Write("<script language='javascript'>window.alert('图片上传失败,请重试。')</script>");
                return;
            }
            Response.Write("<script language='javascript'>window.alert('文件超过最大限制,不能超过500KB。')</script>");
            return;
        }
        Response.Write("<script language='javascript'>window.alert('请选择您本地上的图片。')</script>");
        return;
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.Label LAB_ID;
    protected global::System.Web.UI.WebControls.TextBox s_url;
    protected global::System.Web.UI.WebControls.TextBox s_logo;
    protected global::System.Web.UI.WebControls.Label s_logo_ys;
    protected global::System.Web.UI.HtmlControls.HtmlInputFile File1;
    #endregion
}
