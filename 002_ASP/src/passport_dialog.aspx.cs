/*
 * Maps the lb query value to the inner page to show, with the converted Id passed on, and exposes
 * that path through the public UPFILE_PATH field. Any lb other than "0", "1" or "2" leaves the
 * field null.
 */
using System;

public partial class passport_dialog : System.Web.UI.Page
{
    public string UPFILE_PATH;
    protected void Page_Load(object sender, EventArgs e)
    {
        string lb = STR.StrToInt(Request.QueryString["lb"]);
        string id = STR.StrToInt(Request.QueryString["Id"]);
        switch (lb)
        {
            case "0": //商品选择页面
                UPFILE_PATH = "productselect.aspx?Id=" + id;
                break;
            case "1": //订单编辑页面
                UPFILE_PATH = "oedit.aspx?Id=" + id;
                break;
            case "2": //订单评论页面
                UPFILE_PATH = "op.aspx?Id=" + id;
                break;
        }
    }
}
