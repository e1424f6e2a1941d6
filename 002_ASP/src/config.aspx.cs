/*
 * Edits the site-wide settings kept in attached/web.xml. On the first request Page_Load copies the
 * text of the children of the setting element whose id is "1" into the form controls. btn_ok_Click
 * reads the controls into an eleven-slot array and writes each value back into the same elements,
 * then saves the file. When the url flag is on and an extension is given, it also points a handler
 * entry in web.config at that extension. Last, it publishes all eleven values to Application
 * state. The two methods share nothing but the controls and the file, which each one reloads on
 * its own.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;

public partial class admin_system_config : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The login check runs on every request, postbacks included, before any setting is read;
        // Session["admin_id"] must hold a value for ToString to succeed.
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        // Controls are filled only on the first GET. On a postback they keep what the user typed,
        // which btn_ok_Click then reads.
        if (!IsPostBack)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs or entities the file refers to are not fetched while loading.
            doc.XmlResolver = null;
            // MapPath resolves the relative path against this page's folder, so the file sits two
            // folders above it; btn_ok_Click loads and saves the same path.
            doc.Load(Server.MapPath("../../attached/web.xml"));       
            // The document must have a root element named setting; otherwise SelectSingleNode
            // gives null and reading ChildNodes throws.
            XmlNodeList xmlNode = doc.SelectSingleNode("setting").ChildNodes;

            foreach (XmlNode xn in xmlNode)
            {
                // Every child of setting, and every child of the id 1 element, must be an element;
                // a comment node here would make the cast throw InvalidCastException.
                XmlElement xe = (XmlElement)xn;
                // Only children whose id attribute is exactly "1" are read; if several match,
                // later ones overwrite the controls.
                if (xe.GetAttribute("id") == "1")
                {
                    XmlNodeList sn = xe.ChildNodes;
               
                       foreach (XmlNode xn1 in sn)//遍历全部子元素
                        {
                        XmlElement xe2 = (XmlElement)xn1;//转换类型
                            // Names are matched exactly and case-sensitively. A child with any
                            // other name is ignored, and a missing one leaves its control
                            // unchanged.
                            if (xe2.Name == "title")
                               {
                                   this.txt1.Text = xe2.InnerText;
                               }
                            if (xe2.Name == "domainName")
                               {
                                   this.txt2.Text = xe2.InnerText;
                               }
                            if (xe2.Name == "keys")
                            {
                                this.txt8.Text = xe2.InnerText;
                            }
                            if (xe2.Name == "des")
                            {
                                this.txt9.Text = xe2.InnerText;
                            }
                            if (xe2.Name == "copyRight")
                            {
                                this.txt10.Value = xe2.InnerText;
                            }
                             if (xe2.Name == "yunfei")
                            {
                                this.txt11.Text = xe2.InnerText;
                            }
                            // The three flags are stored as text and only "1" checks a box; "0",
                            // "true" or an empty value leave it as it was.
                            if (xe2.Name == "kefu" && xe2.InnerText == "1")
                            {
                                this.kefu.Checked = true;
                            }
                            if (xe2.Name == "link" && xe2.InnerText == "1")
                            {
                                this.link.Checked = true;
                            }
                            // The logo element feeds the text input named url, while the url
                            // element drives the wurl check box; the two names do not line up.
                            if (xe2.Name == "logo")
                            {
                                this.url.Value =xe2.InnerText;
                            }
                            if (xe2.Name == "url" && xe2.InnerText == "1")
                            {
                                this.wurl.Checked = true;
                            }
                            if (xe2.Name == "ext" )
                            {
                                this.ext.Text = xe2.InnerText;
                            }
                    }
                }
            }
        }
    }
    protected void btn_ok_Click(object sender, EventArgs e)
    {
         // Nothing is read or written when validation failed.
         if (IsValid)
        {
             string[] strArr = { "", "", "", "", "","",""
             ,"","","","" };
            strArr[0] = txt1.Text;
            strArr[1] = txt2.Text;
            strArr[2] = txt8.Text;
            strArr[3] = txt9.Text;
            strArr[4] = txt10.Value;
            strArr[6] = txt11.Text;
            // Check boxes are turned back into "1" or "0", the same text Page_Load tests for, so a
            // kefu box checked here shows checked on the next load.
            if (kefu.Checked) 
            { 
                strArr[5] = "1";
            }else{strArr[5] = "0";}
            strArr[7] = url.Value;
            if (link.Checked)
            {
                strArr[8] = "1";
            } else { strArr[8] = "0";}
             if(wurl.Checked){
                strArr[9] = "1";
            }else{strArr[9] = "0";}
            strArr[10] = ext.Text;
            // The file is reloaded rather than kept from Page_Load. Only child elements that
            // already exist are updated, so a setting missing from the file is neither created nor
            // saved.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(Server.MapPath("../../attached/web.xml"));       
            XmlNodeList xmlNode = doc.SelectSingleNode("setting").ChildNodes;

            foreach (XmlNode xn in xmlNode)
            {
                XmlElement xe = (XmlElement)xn;
                // Same selection as Page_Load: only the element with id "1" receives the values.
                if (xe.GetAttribute("id") == "1")
                {
                    XmlNodeList sn = xe.ChildNodes;
               
                       foreach (XmlNode xn1 in sn)//遍历全部子元素
                        {
                        XmlElement xe2 = (XmlElement)xn1;//转换类型
                            if (xe2.Name == "title")
                               {
                                   xe2.InnerText =strArr[0];
                               }
                            if (xe2.Name == "domainName")
                               {
                                   xe2.InnerText =strArr[1];
                               }
                            if (xe2.Name == "keys")
                               {
                                   xe2.InnerText =strArr[2];
                               }
                            if (xe2.Name == "des")
                               {
                                   xe2.InnerText =strArr[3];
                               }
                            if (xe2.Name == "copyRight")
                               {
                                   xe2.InnerText =strArr[4];
                               }
                             if (xe2.Name == "kefu")
                               {
                                   xe2.InnerText =strArr[5];
                               }
                             if (xe2.Name == "yunfei")
                               {
                                   xe2.InnerText =strArr[6];
                               }
                             if (xe2.Name == "logo")
                               {
                                   xe2.InnerText =strArr[7];
                               }
                            if (xe2.Name == "link")
                               {
                                   xe2.InnerText =strArr[8];
                               }
                            if (xe2.Name == "url")
                               {
                                   xe2.InnerText =strArr[9];
                               }
                            if (xe2.Name == "ext")
                               {
                                   xe2.InnerText =strArr[10];
                               }
                    }
                }
            }
            // The XML is written before web.config and Application state are touched; if saving
            // throws, neither of those changes.
            doc.Save(Server.MapPath("../../attached/web.xml"));
            // Rewritten links need the rewriter's handler for *.ext, as the install registers it;
            // an entry already there is changed, not added twice.
            if (strArr[9] == "1" && strArr[10] + "a" != "a")
            {
                // doc is reused, and Load discards the settings document in favour of web.config.
                // This runs only when wurl is checked and ext is non-empty; with ext "html" the
                // handler path becomes "*.html".
                string appPath = Server.MapPath("~/web.config");
                doc.Load(appPath);
                // When httpHandlers is missing it is appended under system.web, which must itself
                // exist or AppendChild is called on null.
                XmlNode handlers = doc.SelectSingleNode("/configuration/system.web/httpHandlers") ?? doc.SelectSingleNode("/configuration/system.web").AppendChild(doc.CreateElement("httpHandlers"));
                // The existing entry is found by its type attribute and only the first match is
                // updated; a new add element is appended when none exists.
                XmlElement handler = (XmlElement)handlers.SelectSingleNode("add[@type='URLRewriter.RewriterFactoryHandler, URLRewriter']") ?? (XmlElement)handlers.AppendChild(doc.CreateElement("add"));
                handler.SetAttribute("verb", "*");
                handler.SetAttribute("path", "*." + strArr[10]);
                handler.SetAttribute("type", "URLRewriter.RewriterFactoryHandler, URLRewriter");
                // ASP.NET treats a saved web.config as a configuration change and restarts the
                // application.
                doc.Save(appPath);
            }
            // Writes happen under the application lock, so other requests reading Application
            // state wait until all eleven keys hold their new values. The flags are stored as the
            // strings "1" and "0".
            Application.Lock();
            Application["title"] = strArr[0];
            Application["domainName"] = strArr[1];
            Application["keys"] = strArr[2];
            Application["des"] = strArr[3];
            Application["copyRight"] = strArr[4];
            Application["kefu"] = strArr[5];
            Application["yunfei"] = strArr[6];
            Application["logo"] = strArr[7];
            Application["link"] = strArr[8];
            Application["url"] = strArr[9];
            Application["ext"] = strArr[10];
            Application.UnLock();
            PowerCheck.Msg("设置成功！", "", "config.aspx", this.Page);
        }
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.TextBox ext;
    protected global::System.Web.UI.WebControls.CheckBox kefu;
    protected global::System.Web.UI.WebControls.CheckBox link;
    protected global::System.Web.UI.WebControls.TextBox txt1;
    /// <summary>
    /// txt10 and url are HTML controls, so their text is read and written through Value rather than
    /// Text.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlTextArea txt10;
    protected global::System.Web.UI.WebControls.TextBox txt11;
    protected global::System.Web.UI.WebControls.TextBox txt2;
    protected global::System.Web.UI.WebControls.TextBox txt8;
    protected global::System.Web.UI.WebControls.TextBox txt9;
    protected global::System.Web.UI.HtmlControls.HtmlInputText url;
    protected global::System.Web.UI.WebControls.CheckBox wurl;
    #endregion
}
