/*
 * When the application setting kefu is "1", builds an HTML block of customer-service contacts from
 * the kefu table on first request and exposes it through the public field KEFU. Rows with s_lb "0"
 * go into one group that uses the first messenger link and image. All other rows go into the
 * second group. The first group is always placed before the second, whatever the row order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class control_footer : System.Web.UI.UserControl
{
    /// <summary>
    /// Stays null on postbacks or when the kefu setting is not "1".
    /// </summary>
    public string KEFU;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack && Application["kefu"].ToString()=="1")
        {
            string kefu_qq = "", kefu_wangwang = "";
            foreach (DataRow dr in DB.GetTable("select s_lb,s_details,s_mc from kefu where 1=1").Rows)
            {
                if (dr["s_lb"].ToString() == "0")
                {
                    // s_details fills the link's id parameter, and s_mc is the visible caption
                    // above the image.
                    kefu_qq += "<div>" + dr["s_mc"].ToString() + "<br /><a href=\"tencent://message/?uin=" + dr["s_details"].ToString() + "&Site=在线咨询&Menu=yes\" target=\"_blank\"><img src=\"" + Application["domainName"].ToString() + "images/zx_qq.gif\" alt=\"点击这里用QQ给我发消息\" border='0' /></a></div>";
                }
                else{
                    kefu_wangwang += "<div>" + dr["s_mc"].ToString() + "<br /><a href=\"http://amos1.taobao.com/msg.ww?v=2&uid=" + dr["s_details"].ToString() + "&s=1\" target=\"_blank\"><img src=\"" + Application["domainName"].ToString() + "images/zx_ww.gif\" alt=\"点击这里用淘宝旺旺给我发消息\" border='0' /></a></div>";
                }
            }
            KEFU = "<div class=\"onlinekefu\"><div class=\"kft\">在线客服</div><div class=\"kfc\">" + kefu_qq + kefu_wangwang + "</div><div class=\"kfb\"></div></div>";
        }
    }
}
