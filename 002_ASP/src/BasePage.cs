/*
 * Makes every page derived from BasePage write the raw URL of the current request as the value of
 * any action attribute. Render swaps the page's writer for one of two subclasses that differ only
 * in their base class. Each subclass reads Request.RawUrl once, when it is built, and substitutes
 * it whenever an action attribute is written.
 */
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

#region 为解决表单提交2次事件触发Response.redirect()的问题 http://support.microsoft.com/?kbid=832952 
public class BasePage : System.Web.UI.Page
{
    #region UrlRew960 6.0 特征支持

    /// <summary>
    /// The Html32TextWriter subclass is kept when ASP.NET picked that writer, so downlevel
    /// rendering only changes in the action value. Both replacements wrap the same InnerWriter, so
    /// output still reaches the response.
    /// </summary>
    protected override void Render(System.Web.UI.HtmlTextWriter writer)
    {
        if (writer is System.Web.UI.Html32TextWriter)
        {
            writer = new FormFixerHtml32TextWriter(writer.InnerWriter);
        }
        else
        {
            writer = new FormFixerHtmlTextWriter(writer.InnerWriter);
        }
        base.Render(writer);
    }
    #endregion
}
#endregion

#region UrlRew 6.0 特征支持
internal class FormFixerHtml32TextWriter : System.Web.UI.Html32TextWriter
{
    private string _url;

    internal FormFixerHtml32TextWriter(System.IO.TextWriter writer)
        : base(writer)
    {
        _url = System.Web.HttpContext.Current.Request.RawUrl;
    }

    //重载模式(Overriding Pattern): 派生类中新的implementation 重载基类中原有的impelmentation 若有 new override 则原操作是被更换而非废弃。
    public override void WriteAttribute(string name, string value, bool encode)
    {
        // The name test ignores case, so Action and ACTION are replaced too. It applies to any
        // element that writes an action attribute, not only form.
        if (_url != null && string.Compare(name, "action", true) == 0)
        {
            value = _url;
        }
        base.WriteAttribute(name, value, encode);
    }

}

internal class FormFixerHtmlTextWriter : System.Web.UI.HtmlTextWriter
{
    private string _url;
    internal FormFixerHtmlTextWriter(System.IO.TextWriter writer)
        : base(writer)
    {
        _url = System.Web.HttpContext.Current.Request.RawUrl;
    }
    public override void WriteAttribute(string name, string value, bool encode)
    {
        if (_url != null && string.Compare(name, "action", true) == 0)
        {
            value = _url;
        }
        base.WriteAttribute(name, value, encode);
    }
}
#endregion
