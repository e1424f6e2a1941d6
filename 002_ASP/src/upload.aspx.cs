/*
 * Admin upload for pictures. It accepts one .jpg, .gif or .png, saves it under attached/image with
 * a time-based name, and writes five thumbnails into size-named subfolders. The public address
 * ends up in url.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class admin_pic_upload : System.Web.UI.Page
{
    public string url;

    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
    }
    //上传商品图片,文件名23位,并生成五种缩略图
    protected void BTN_UPFILE_Click(object sender, EventArgs e)
    {
        if (File1.Value != "")
        {
            string uppath = Server.MapPath("../../attached/image/");
            HttpPostedFile oFile = File1.PostedFile;
            // Only the extension is checked, and ToLower lets photo.JPG pass as .jpg.
            string extension = Path.GetExtension(oFile.FileName).ToLower();//扩展名
            if ((extension != ".jpg") && (extension != ".gif") && (extension != ".png"))
            {
                Response.Write("<script language='javascript'>window.alert('上传的文件格式错误。')</script>");
            }
            else
            {
                // 17 timestamp digits plus two random digits from 10 to 99 plus ".jpg" give the
                // 23-character name.
                string NewFileName = DateTime.Now.ToString("yyyyMMddHHmmssfff") + new Random().Next(10, 100).ToString() + extension;
                Directory.CreateDirectory(uppath);
                oFile.SaveAs(uppath + NewFileName);
                ImageThumbnail thumb = new ImageThumbnail();
                foreach (string size in new string[] { "78_62", "158_126", "188_150", "230_184", "260_208" })
                {
                    Directory.CreateDirectory(uppath + size);
                    // "158_126" is split into a 158 by 126 thumbnail, written with the same file
                    // name into folder 158_126.
                    thumb.ThumbnailImage(uppath + NewFileName, uppath + size + "/" + NewFileName, int.Parse(size.Split('_')[0]), int.Parse(size.Split('_')[1]));
                }
                // Application["domainName"] is joined as is, so it needs a trailing slash for the
                // address to be well-formed.
                url = Application["domainName"] + "attached/image/" + NewFileName;
            }
        }
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.HtmlControls.HtmlInputFile File1;
    #endregion
}
