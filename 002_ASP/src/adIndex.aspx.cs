/*
 * Edits one advertisement slot, stored as a pair of columns in the single indexad row with id 1;
 * the query-string value lb supplies the column-name prefix. On first load the slot's image path
 * and product id are read into the form. If the product id parses as an integer, one cp row is
 * formatted into ptext. An upload saves an image under attached/ad and only places its web path in
 * s_logo. btn_ok then writes s_logo and the hidden product id back into the two prefixed columns.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class admin_system_indexadb : System.Web.UI.Page
{
    /// <summary>
    /// Holds the product's id, first image path, name and formatted price joined by commas; it
    /// stays null when no numeric product id is stored.
    /// </summary>
    public string ptext;
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(),this.Page);
        if (!IsPostBack)
        {
            //存在lb参数
            if (STR.ContactKey(Request.QueryString.AllKeys, "lb"))
            {
                // The prefix is kept in the LAB_ID label so that later postbacks know which column
                // pair to update; for example, lb "a" reads the columns apid and alogo.
                LAB_ID.Text = STR.GetText(Request.QueryString["lb"]);
                foreach (DataRow dr in DB.GetTable("select * from indexad where id=1").Rows)
                {
                    s_url.Value = STR.ToText(dr[LAB_ID.Text + "pid"].ToString());
                    s_logo.Text = STR.ToText(dr[LAB_ID.Text + "logo"].ToString());
                    s_logo_ys.Text = "<img src='" + s_logo.Text + "' />";
                }
                int productId;
                // The product lookup runs only when the stored value parses as an integer; an
                // empty or non-numeric value leaves ptext unset.
                if (int.TryParse(s_url.Value, out productId))
                {
                    foreach (DataRow dr2 in DB.GetTable("select id,s_mc,s_logo,s_jg from cp where id=" + productId).Rows)
                    {
                        this.ptext = dr2["id"].ToString() + "," + STR.FirstLogo(dr2["s_logo"].ToString(), "158_126/") + "," + dr2["s_mc"].ToString() + "," + STR.JG(dr2["s_jg"].ToString(),0); 
                    }
                }
            }
        }
    }

    protected void btn_ok_Click(object sender, EventArgs e)
    {
        try
        {
            if (IsValid)
            {
                DataTable adTable = DB.GetTable("select * from indexad where id=1");
                // An unknown prefix returns here without writing anything. The column names used
                // below come from the fetched table's own schema, with closing brackets doubled so
                // they fit inside bracketed identifiers.
                if (!adTable.Columns.Contains(LAB_ID.Text + "logo") || !adTable.Columns.Contains(LAB_ID.Text + "pid"))
                {
                    return;
                }
                string logoColumn = adTable.Columns[LAB_ID.Text + "logo"].ColumnName,
                       pidColumn = adTable.Columns[LAB_ID.Text + "pid"].ColumnName;
                string[] PropertyValueString = new string[] { "", "", "" };
                // Single quotes are doubled so that each value stays inside its quoted SQL
                // literal.
                PropertyValueString[1] = s_logo.Text.Replace("'", "''");
                PropertyValueString[2] = STR.LeftStr(s_url.Value.Trim(), 200).Replace("'", "''");    /*只截取200个字*/
                DB.ExecuteSql(@"update indexad set [" + logoColumn.Replace("]", "]]") + "]='" + PropertyValueString[1] + "',[" + pidColumn.Replace("]", "]]") + "]='" + PropertyValueString[2] + "' where id=1");
                PowerCheck.Msg("编辑广告成功!", "管理广告", "indexad.aspx", this.Page);
            }
        }
        catch (Exception ex)
        {
            // Any failure during the update is written out as the exception message instead of
            // being propagated.
            Response.Write(ex.Message);
        }
    }
    protected void BTN_UPFILE_Click(object sender, EventArgs e)
    {
        // An empty value on the file input means no file was chosen, and only an alert is
        // returned.
        if (File1.Value != "")//如果文件没有上传则不处理
        {
            System.String posturl = Server.MapPath("../../attached/ad/"), filename;    //上传文件在WEB服务器的绝对路径,并指定文件要保存的目录
            HttpPostedFile image = File1.PostedFile;  //取得HttpPostedFile对象
            // The extension and name are lowercased, so ".JPG" passes the check as ".jpg".
            String pattern = System.IO.Path.GetExtension(image.FileName).ToString().ToLower(),
                   file = System.IO.Path.GetFileName(image.FileName).ToString().ToLower();
            if (pattern != ".jpg" && pattern != ".gif") {
                Response.Write("<script language='javascript'>window.alert('上传的文件格式错误。')</script>");
                return;
            }
            // 512000 bytes is 500 × 1024, the 500KB limit named in the error message.
            int image_size = 512000;
            if (image.ContentLength <= image_size)
            { 
                filename=System.DateTime.Now.ToString("yyyyMMddHHmmssfff"); //fixed-width stamp to the millisecond, so names do not repeat within a minute
                Random rd=new Random();
                // Next(1,100) yields 1 to 99, which is appended after the 17-digit stamp; for
                // example, stamp + "42" + ".jpg".
                int mnum=rd.Next(1,100);
                filename=filename+mnum.ToString();
                image.SaveAs(posturl + filename + pattern);   //保存文件
                // The form fields change only when the saved file exists on disk; nothing reaches
                // the database until btn_ok is clicked.
                if (System.IO.File.Exists(posturl + filename + pattern))
                {
                    s_logo.Text = "/attached/ad/" + filename + pattern;
                    s_logo_ys.Text = "<img src='/attached/ad/" + filename + pattern + "' />";
                }
                else
                {
                    Response.Write("<script language='javascript'>window.alert('图片上传失败,请重试。')</script>");	
                }
            }
            else{
                Response.Write("<script language='javascript'>window.alert('文件超过最大限制,不能超过500KB。')</script>");
            }    
        }
        else {
            Response.Write("<script language='javascript'>window.alert('请选择您本地上的图片。')</script>");
        }
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.HtmlControls.HtmlInputFile File1;
    protected global::System.Web.UI.WebControls.Label LAB_ID;
    protected global::System.Web.UI.WebControls.TextBox s_logo;
    protected global::System.Web.UI.WebControls.Label s_logo_ys;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden s_url;
    #endregion
}
