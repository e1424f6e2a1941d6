/*
 * Resets a forgotten password. After checking the captcha, it looks up the user's e-mail, mails a
 * new random password, and only then stores its hash.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;

public partial class passport_retrievepassword : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
	}

	protected void btn_state1_Click(object sender, EventArgs e)
	{
		// The comparison ignores case. If the session has no code, the cast gives null, which
		// never compares equal, so the request is refused.
		if (string.Compare(base.Session["ADMIN_LOGIN_CODE"] as string, this.code.Text.Trim(), true) != 0)
		{
			base.Response.Write("<script>alert('验证码错误!');location.href='retrievepassword.aspx';</script>");
			base.Response.End();
			return;
		}
		string userName = STR.GetText(this.username.Text.Trim());
		string emailAddress = "";
		using (SqlConnection sqlConnection = new SqlConnection(DB.connectionString))
		using (SqlCommand sqlCommand = new SqlCommand("select email from u where username=@username", sqlConnection))
		{
			sqlCommand.Parameters.AddWithValue("@username", userName);
			sqlConnection.Open();
			object email = sqlCommand.ExecuteScalar();
			if (email != null && email != DBNull.Value)
			{
				emailAddress = email.ToString();
			}
		}
		// Appending "a" tests for a non-empty address. An unknown user and an empty e-mail both
		// fall to the else branch.
		if (emailAddress + "a" != "a")
		{
			Guid guid = Guid.NewGuid();
			// The first six characters of a GUID's default text form are hexadecimal digits, for
			// example "3f2a9c".
			string newPassword = guid.ToString().Substring(0, 6);
			string[] fields = new string[3];
			fields[0] = "";
			fields[1] = "";
			fields[2] = "";
			// fields[2] is the recipient, fields[0] the subject and fields[1] the HTML body.
			fields[2] = STR.ToText(emailAddress);
			// Full-width ＠ signs are replaced with the ASCII @.
			fields[2] = fields[2].Replace("＠", "@");
			fields[0] = "找回密码";
			fields[1] = "尊敬的" + userName + "，您好：<br />";
			fields[1] = fields[1] + "您的新密码为：" + newPassword;
			if (PowerCheck.SendEmail("service@shop.example", "SMTP_PASSWORD_PLACEHOLDER", System.Web.Configuration.WebConfigurationManager.AppSettings["SmtpServer"], fields[2], fields[0], fields[1]))
			{
				// The password changes only after the mail is sent, so a failed send leaves the
				// old password working.
				using (SqlConnection sqlConnection = new SqlConnection(DB.connectionString))
				using (SqlCommand sqlCommand = new SqlCommand("update u set [password]=@password where [username]=@username", sqlConnection))
				{
					sqlCommand.Parameters.AddWithValue("@password", FormsAuthentication.HashPasswordForStoringInConfigFile(newPassword, "MD5").ToLower());
					sqlCommand.Parameters.AddWithValue("@username", userName);
					sqlConnection.Open();
					sqlCommand.ExecuteNonQuery();
				}
				base.Response.Write("<script language=javascript>alert('新的密码已经成功发送到您注册的邮箱中了，请注意查收！');window.location.href='login.aspx';</script>");
				base.Response.End();
				return;
			}
			base.Response.Write("<script>alert('此帐号的电子信箱" + emailAddress + "拒绝本站的激活码，请电话联系本站客服!');window.close();</script>");
			base.Response.End();
			return;
		}
		else
		{
			base.Response.Write("<script>alert('查无此帐号!');location.href='retrievepassword.aspx';</script>");
			base.Response.End();
			return;
		}
	}

	#region 成员页属性声明区

	protected global::System.Web.UI.WebControls.TextBox code;
	protected global::System.Web.UI.WebControls.TextBox username;
	#endregion
}
