/*
 * On application start, reads an XML settings file and copies the text of selected child elements
 * into Application state. On each session start, it seeds fixed session keys with defaults. It
 * then overwrites the user and admin identifiers from the shop_user_id and shop_admin_id cookies
 * when the browser sends them.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Xml;
namespace ASP
{
	public class global_asax : System.Web.HttpApplication
	{
		private void Application_Start(Object sender, EventArgs e)
		{
			XmlDocument xmlDocVar = new XmlDocument();
			// With a null resolver, external entities or DTDs referenced by the file are not
			// fetched while it loads.
			xmlDocVar.XmlResolver = null;
			// A missing or malformed file makes Load throw here, before any Application value is
			// set.
			xmlDocVar.Load(Server.MapPath("/attached/web.xml"));
			// If the root element is not named setting, SelectSingleNode returns null and reading
			// ChildNodes throws.
			XmlNodeList nlist = xmlDocVar.SelectSingleNode("setting").ChildNodes;
			foreach(XmlNode node in nlist)
			{
				// The cast expects every child to be an element; a comment or text node here
				// throws InvalidCastException.
				XmlElement selement = (XmlElement)node;
				// Only blocks whose id attribute is "1" are read; if several match, later blocks
				// overwrite values from earlier ones.
				if(selement.GetAttribute("id")=="1")
				{
					XmlNodeList tnList = selement.ChildNodes;
					foreach (XmlNode tnode in tnList)
					{
						XmlElement nv = (XmlElement)tnode;
						// Names are compared case-sensitively and unknown elements are ignored; a
						// repeated element leaves its last text in Application.
						if(nv.Name=="title")
						{
							Application["title"] =nv.InnerText; 
						}
						if(nv.Name == "domainName")
						{
							Application["domainName"] = nv.InnerText;						
						}
						if(nv.Name =="keys")
						{
							Application["keys"] = nv.InnerText;							
						}
						if(nv.Name =="des")
						{
							Application["des"] = nv.InnerText;							
						}
						if(nv.Name =="copyRight")
						{
							Application["copyRight"] = nv.InnerText;							
						}
						if(nv.Name =="kefu")
						{
							Application["kefu"] = nv.InnerText;							
						}
						if(nv.Name =="link")
						{
							Application["link"] = nv.InnerText;							
						}
						if(nv.Name =="yunfei")
						{
							Application["yunfei"] = nv.InnerText;							
						}
						if(nv.Name =="logo")
						{
							Application["logo"] = nv.InnerText;							
						}
						if(nv.Name =="url")
						{
							Application["url"] = nv.InnerText;							
						}
						if(nv.Name =="ext")
						{
							Application["ext"] = nv.InnerText;							
						}
					}
				}
			}
		}
 
		protected void Application_End(Object sender, EventArgs e)
		{

		}
		
		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_Start(Object sender, EventArgs e)
		{
            // String defaults ensure every key exists even for visitors who send no cookies.
            Session["admin_id"] = "0";
            Session["user_id"] = "0";
            Session["user_name"] = "";
            Session["Cart_List"] = "";
            Session["Cart_No"] = "";
            Session["sCart_List"] = "";
            Session["sCart_No"] = "";


            HttpCookie ckuser = HttpContext.Current.Request.Cookies["shop_user_id"];
            if (ckuser != null)
            {
                Session["user_id"] = PowerCheck.CookieId(ckuser["userid"]);
                // If the cookie lacks a username subkey, the indexer returns null and ToString
                // throws.
                Session["user_name"] = ckuser["username"].ToString();
            }
            // The admin cookie is checked independently, so one session can carry both a user id
            // and an admin id.
            ckuser = HttpContext.Current.Request.Cookies["shop_admin_id"];
            if (ckuser != null)
            {
                Session["admin_id"] = PowerCheck.CookieId(ckuser["userid"]);
            }

		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}
	}
}
