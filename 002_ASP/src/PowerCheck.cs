/*
 * Guards pages and provides small shared helpers. LoginOrStop, LoginOrRedirect and PowerOrStop end
 * the current response when the caller is not logged in or lacks a permission, so page code after
 * them runs only for permitted users. CookieValue and CookieId protect a user id for a login
 * cookie and read it back. Msg and JsString write an alert script, and SendEmail sends an HTML
 * mail over SMTP.
 */
using System;
using System.Net.Mail;
using System.Web.Security;
using System.Web.UI;

/// <summary>
/// 检查当前用户权限
/// </summary>
public class PowerCheck
{
    public PowerCheck()
    {
    }

    /// <summary>
    /// 没有登录则不允许
    /// </summary>
    /// <param name="username"></param>
    /// <param name="s"></param>
    public static void LoginOrStop(string username, Page s)
    {
        // Both null and "0" count as not logged in; Response.End stops the page after the message
        // is written.
        if (username == "0" || username == null)
        {
            s.Response.Write("您登录时间过长或尚未登录;");
            s.Response.End();
        }

    }

    /// <summary>
    /// 没有登录则登录
    /// </summary>
    /// <param name="username"></param>
    /// <param name="s"></param>
    public static void LoginOrRedirect(string username, Page s)
    {
        if (username == "0" || username == null)
        {
            string c = s.Request.RawUrl;
            // The current path and query are URL-encoded into the redirect parameter so the login
            // page can return the user there.
            s.Response.Redirect("/passport/login.aspx?redirect=" + s.Server.UrlEncode(c));
            s.Response.End();
        }

    }
    /// <summary>
    /// 权限验证
    /// </summary>
    /// <param name="usercheck"></param>
    /// <param name="usertype"></param>
    /// <param name="item"></param>
    /// <param name="s"></param>
    public static void PowerOrStop(string usercheck, string usertype, string item, Page s)
    {
        string aa = "0";
        if (usertype == "1")//1为系统管理员
        {
            aa = "1";
        }
        else
        {
            // usercheck is a comma-separated list matched exactly against item, with no trimming.
            // For usercheck "a,b", item "b" passes but " b" does not. A null usercheck throws here
            // for any usertype other than "1".
            foreach (string o in usercheck.Split(','))
            {
                if (o == item)
                {
                    aa = "1";
                    break;
                }
            }
        }
        if (aa == "0")
        {
            s.Response.Write("您没有操作此功能的权限;");
            s.Response.End();
        }
    }
    /// <summary>
    /// 登录cookie中的id：由MachineKey加密并签名，伪造或改动的值读作"0"
    /// </summary>
    public static string CookieValue(string id)
    {
        // MachineKeyProtection.All both encrypts and signs the UTF-8 bytes, and the result is a
        // hex string that can be stored in a cookie.
        return MachineKey.Encode(System.Text.Encoding.UTF8.GetBytes(id), MachineKeyProtection.All);
    }

    public static string CookieId(string value)
    {
        try
        {
            // Any failure while decoding or converting, such as an altered cookie value, lands in
            // the catch.
            return STR.StrToInt(System.Text.Encoding.UTF8.GetString(MachineKey.Decode(value, MachineKeyProtection.All)));
        }
        catch (Exception)
        {
            return "0";
        }
    }

    /// <summary>
    /// 信息弹出返回
    /// </summary>
    /// <param name="okinfo"></param>
    /// <param name="oktext"></param>
    /// <param name="oklink"></param>
    /// <param name="s"></param>
    public static void Msg(string okinfo, string oktext, string oklink, Page s)
    {
        s.Response.Write("<script>alert('" + JsString(okinfo) + "');location.href='" + JsString(oklink) + "';</script>");
        s.Response.End();
    }

    public static string JsString(string v)
    {
        if (v == null)
        {
            return "";
        }
        System.Text.StringBuilder sb = new System.Text.StringBuilder(v.Length);
        foreach (char c in v)
        {
            if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < 0x20 || c == '\u2028' || c == '\u2029')
            {
                sb.Append(string.Format("\\u{0:x4}", (int)c));
            }
            else
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// C#发送电子邮件 
    /// </summary>
    /// <param name="FormUid">发送邮箱</param>
    /// <param name="FormPwd">发送邮箱密码</param>
    /// <param name="FormSmtp">发送邮箱的SMTP</param>
    /// <param name="ToEmail">收件人邮件</param>
    /// <param name="Title">邮件标题</param>
    /// <param name="Body">邮件内容</param>
    /// <returns></returns>
    public static bool SendEmail(string FormUid, string FormPwd, string FormSmtp, string ToEmail, string Title, string Body)
    {
        MailMessage message = null;
        SmtpClient sc = null;
        try
        {
            //------------------设置发送邮箱---------
            string FromEmail = FormUid;
            string pwd = FormPwd;
            string smtp = FormSmtp;
            int port = 25;
            message = new MailMessage(FromEmail, ToEmail, Title, Body);
            message.IsBodyHtml = true;
            // Body and subject use the system default encoding.
            message.BodyEncoding = System.Text.Encoding.Default;
            message.SubjectEncoding = System.Text.Encoding.Default;
            message.ReplyTo = new MailAddress(FromEmail);
            //-------------------------------------------
            sc = new SmtpClient(smtp, port);
            //============================设置发送邮箱认证===========================
            sc.DeliveryMethod = SmtpDeliveryMethod.Network;
            // The login name is the part of the sender address before '@'. An address without '@'
            // throws here, and the method returns false.
            string mailUserName = FromEmail.Remove(FromEmail.IndexOf('@'));
            sc.Credentials = new System.Net.NetworkCredential(mailUserName, pwd);
            sc.Send(message);
            return true;
        }
        catch (SmtpFailedRecipientsException ex)
        {
            // For each failed recipient whose mailbox was busy or unavailable, the whole message
            // is sent again after five seconds. The method then returns false, whatever the
            // retries did.
            for (int i = 0; i < ex.InnerExceptions.Length; i++)
            {
                SmtpStatusCode status = ex.InnerExceptions[i].StatusCode;
                if (status == SmtpStatusCode.MailboxBusy || status == SmtpStatusCode.MailboxUnavailable)
                {
                    System.Threading.Thread.Sleep(5000);
                    sc.Send(message);
                }
            }
            return false;
        }
        catch (Exception)
        {
            return false;
        }
        finally
        {
            // The message and the client are freed whether or not the mail went out.
            if (message != null) message.Dispose();
            if (sc != null) sc.Dispose();
        }
    }
}
