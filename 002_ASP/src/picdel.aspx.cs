/*
 * Deletes one uploaded image from five size folders under attached/image and answers with plain
 * "true" or "false". The file name is taken as the 23 characters after the last '/' or '\', which
 * matches the 23-character names stored with cp items. A folder that does not contain the file is
 * skipped, and "true" is returned whenever a Path key is present.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

public class admin_pic_picdel : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), Page);
        if (!IsPostBack)
        {
            if (STR.ContactKey(Request.QueryString.AllKeys, "Path"))
            {
                string path = Request.QueryString["Path"].Trim();
                // An empty Path skips the cut, and since File.Exists returns false for a folder,
                // nothing is deleted.
                if (path+"a"!="a")
                {
                    // A name shorter than 23 characters after the last separator makes Substring
                    // throw.
                    path = path.Substring(path.LastIndexOfAny(new char[] { '/', '\\' })+1,23);
                }
                if (File.Exists(Server.MapPath("../../attached/image/78_62/"+path))) { File.Delete(Server.MapPath("../../attached/image/78_62/" + path)); }
                if (File.Exists(Server.MapPath("../../attached/image/158_126/" + path))) { File.Delete(Server.MapPath("../../attached/image/158_126/" + path)); }
                if (File.Exists(Server.MapPath("../../attached/image/188_150/" + path))) { File.Delete(Server.MapPath("../../attached/image/188_150/" + path)); }
                if (File.Exists(Server.MapPath("../../attached/image/230_184/" + path))) { File.Delete(Server.MapPath("../../attached/image/230_184/" + path)); }
                if (File.Exists(Server.MapPath("../../attached/image/260_208/" + path))) { File.Delete(Server.MapPath("../../attached/image/260_208/" + path)); }
                Response.Write("true");
                Response.End();
            }
            else
            {
                Response.Write("false");
                Response.End();
            }
        }
    }
}
