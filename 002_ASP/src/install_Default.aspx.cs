/*
 * Installer page for the site. On first load it tries to write and delete a probe file in the
 * folder above this page and in the attached folder, and shows whether each write is supported.
 * The install button refuses to run once a connection string is set. It then runs TABLE.sql,
 * PROCEDURE.sql and RECORDSET.sql in that order against the database typed into the form and
 * inserts the first administrator. Last it writes the site settings into attached/web.xml and the
 * connection string into web.config. Any SQL failure writes its message and ends the response, so
 * no later step runs after a failed one.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Data.SqlClient;

public partial class install_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            bool blnObjVal;
            try
            {
                // Any exception while creating, writing or closing the probe file, such as missing
                // write permission, marks the folder as unsupported.
                System.IO.StreamWriter FileHandle = new System.IO.StreamWriter(Server.MapPath("../AspxCheck_Temp.htm"), false, System.Text.Encoding.GetEncoding("utf-8"));
                FileHandle.WriteLine("test text");
                FileHandle.Close();
                blnObjVal = true;
            }
            catch
            {
                blnObjVal = false;
            }
            if (blnObjVal)
            {
                Obj_Write.Text = "<b>支持</b>";
                // The probe file is removed only when it was written, since a failed write leaves
                // nothing behind.
                System.IO.File.Delete(HttpContext.Current.Server.MapPath("../AspxCheck_Temp.htm"));
            }
            else
            {
                Obj_Write.Text = "<font color='ff0000'><b>不支持</b></font>";
            }
            try
            {
                // This is the same probe for the attached folder, where web.xml is saved later.
                System.IO.StreamWriter FileHandle = new System.IO.StreamWriter(Server.MapPath("../attached/AspxCheck_Temp.htm"), false, System.Text.Encoding.GetEncoding("utf-8"));
                FileHandle.WriteLine("test text");
                FileHandle.Close();
                blnObjVal = true;
            }
            catch
            {
                blnObjVal = false;
            }
            if (blnObjVal)
            {
                Obj_Write2.Text = "<b>支持</b>";
                System.IO.File.Delete(HttpContext.Current.Server.MapPath("../attached/AspxCheck_Temp.htm"));
            }
            else
            {
                Obj_Write2.Text = "<font color='ff0000'><b>不支持</b></font>";
            }
        }
    }
    private bool ObjCheck(string strObj)
    {
        try
        {
            Server.CreateObject(strObj);
            return true;
        }
        catch
        {
            return false;
        }
    }
    protected void btn3_Click(object sender, EventArgs e)
    {
        // null + "a" and "" + "a" both give "a", so this is true only for a non-empty connection
        // string, meaning the site is already installed. Response.End ends the request here, so
        // nothing below runs.
        if (DB.connectionString + "a" != "a")
        {
            Response.Write("站点已经安装!如需重新安装,请先清空web.config中的MsSqlConnStr");
            Response.End();
        }
        System.IO.StreamReader SR;
        string sql;
        // The scripts are read from the folder of this page, and each whole file goes to the
        // server as a single batch.
        SR = System.IO.File.OpenText(Server.MapPath("TABLE.sql"));
        sql = SR.ReadToEnd();
        SR.Close();
        // Example: host dbhost and database shop give server=dbhost;database=shop;uid=…;pwd=…;Max
        // Pool Size=512. The same string is written to web.config at the end.
        SqlConnection conn = new SqlConnection("server=" + dataip.Text + ";database=" + dataname.Text + ";uid=" + datauser.Text + ";pwd=" + datapass.Text + ";Max Pool Size=512");
        SqlCommand cmd = new SqlCommand();
        cmd.Connection = conn;
        cmd.CommandText = sql;
        cmd.CommandType = CommandType.Text;

        // One connection and command serve every step. Each step opens the connection and its
        // finally closes it, so the next Open always starts on a closed connection.
        conn.Open();
        #region 建数据库
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch (Exception exc)
        {
            // Response.End stops the request, but the finally below still closes the connection
            // first.
            Response.Write(exc.Message);
            Response.End();
        }
        finally
        {
            conn.Close();
        }
        #endregion
        #region 建存储过程
        SR = System.IO.File.OpenText(Server.MapPath("PROCEDURE.sql"));
        sql = SR.ReadToEnd();
        SR.Close();
        cmd.CommandText = sql;
        cmd.CommandType = CommandType.Text;

        conn.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch (Exception exc)
        {
            Response.Write(exc.Message);
            Response.End();
        }
        finally
        {
            conn.Close();
        }
        #endregion
        #region 初始化数据
        SR = System.IO.File.OpenText(Server.MapPath("RECORDSET.sql"));
        sql = SR.ReadToEnd();
        SR.Close();
        cmd.CommandText = sql;
        cmd.CommandType = CommandType.Text;

        conn.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch (Exception exc)
        {
            Response.Write(exc.Message);
            Response.End();
        }
        finally
        {
            conn.Close();
        }
        #endregion
        #region 建管理员

        // Unlike the script steps, this insert is parameterised, so user name, hash and IP go in
        // as values. The same cmd carries these three parameters.
        sql = "insert into gl(s_mc,s_mm,s_lb,ip,hits) values(@s_mc,@s_mm,'1',@ip,0)";

        cmd.CommandText = sql;
        cmd.CommandType = CommandType.Text;
        cmd.Parameters.AddWithValue("@s_mc", username.Text.Trim());
        // HashPasswordForStoringInConfigFile gives uppercase hex, so ToLower stores the MD5 of the
        // trimmed password as lowercase hex. system_uedit hashes the same way.
        cmd.Parameters.AddWithValue("@s_mm", FormsAuthentication.HashPasswordForStoringInConfigFile(password.Text.Trim(), "MD5").ToLower());
        // A null client IP is stored as an empty string.
        cmd.Parameters.AddWithValue("@ip", STR.GetClientIP() ?? "");

        conn.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch (Exception exc)
        {
            Response.Write(exc.Message);
            Response.End();
        }
        finally
        {
            conn.Close();
        }

        #endregion
        #region 基本设置
        // infoz holds, in order, the domain, the rewrite flag "1" or "0" and the page extension.
        // These fill the domainName, url and ext elements.
        string[] infoz = new string[3] { "", "", "" };
        infoz[0] = domain.Text.Trim();
        if (wurl.Checked == true)
        {
            infoz[1] = "1";
        }
        else
        {
            infoz[1] = "0";
        }
        infoz[2] = ext.Text;


        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(Server.MapPath("../attached/web.xml"));
        // Only children of the setting root whose id attribute is "1" are changed. Every child
        // node is cast to XmlElement, so a comment node there makes the cast throw.
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("setting").ChildNodes;

        foreach (XmlNode node in nodeList)
        {
            XmlElement xe = (XmlElement)node;
            if (xe.GetAttribute("id") == "1")
            {
                XmlNodeList zeroNodesList = xe.ChildNodes;
                foreach (XmlNode x in zeroNodesList)
                {
                    XmlElement xe2 = (XmlElement)x;
                    if (xe2.Name == "domainName")
                    {
                        xe2.InnerText = infoz[0];
                    }
                    if (xe2.Name == "url")
                    {
                        xe2.InnerText = infoz[1];
                    }
                    if (xe2.Name == "ext")
                    {
                        xe2.InnerText = infoz[2];
                    }
                }
            }
        }

        xmlDoc.Save(Server.MapPath("../attached/web.xml"));
        string appPath = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + "\\web.config";
        string xpath = "/configuration/appSettings/add[@key='?']";
        // The same XmlDocument is reused, so loading web.config replaces the web.xml content that
        // was just saved.
        xmlDoc.Load(appPath);
        // The appSettings entry with key MsSqlConnStr must already exist, or node1 is null and the
        // next line throws.
        XmlNode node1 = xmlDoc.SelectSingleNode(xpath.Replace("?", "MsSqlConnStr"));
        XmlAttribute xatt = node1.Attributes["value"];
        xatt.InnerText = "server=" + dataip.Text + ";database=" + dataname.Text + ";uid=" + datauser.Text + ";pwd=" + datapass.Text + ";Max Pool Size=512";
        // Example: rewrite ticked and ext "html" add a handler for *.html of type
        // URLRewriter.RewriterFactoryHandler. An empty ext or an unticked box leaves this part of
        // web.config untouched.
        if (infoz[1] == "1" && infoz[2] + "a" != "a")
        {
            XmlElement child = xmlDoc.CreateElement("httpHandlers");
            xmlDoc.DocumentElement.ChildNodes[4].AppendChild(child);
            XmlElement child1 = xmlDoc.CreateElement("add");
            child1.SetAttribute("verb", "*");
            child1.SetAttribute("path", "*." + infoz[2]);
            child1.SetAttribute("type", "URLRewriter.RewriterFactoryHandler, URLRewriter");
            xmlDoc.DocumentElement.ChildNodes[4].ChildNodes[3].AppendChild(child1);
        }

        xmlDoc.Save(appPath);
        #endregion
        Response.Write("站点安装成功!请手工删除/install/这个文件夹;进入<a href='../admin/login.aspx'>后台管理</a>");
        Response.End();
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.Label Obj_Write;
    protected global::System.Web.UI.WebControls.Label Obj_Write2;
    protected global::System.Web.UI.WebControls.TextBox dataip;
    protected global::System.Web.UI.WebControls.TextBox dataname;
    protected global::System.Web.UI.WebControls.TextBox datapass;
    protected global::System.Web.UI.WebControls.TextBox datauser;
    protected global::System.Web.UI.WebControls.TextBox domain;
    protected global::System.Web.UI.WebControls.TextBox ext;
    protected global::System.Web.UI.WebControls.TextBox password;
    protected global::System.Web.UI.WebControls.TextBox username;
    protected global::System.Web.UI.WebControls.CheckBox wurl;
    #endregion
}
