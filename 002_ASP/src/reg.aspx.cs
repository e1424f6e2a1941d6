/*
 * Registers a new account. It checks that the user name is free, stores the MD5 hash of the
 * password, then logs the new user in by putting the new id and name in the session.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;

public partial class passport_reg : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
	}

	protected void btn_ok_Click(object sender, EventArgs e)
	{
		string[] fields = new string[3];
		fields[0] = "";
		fields[1] = "";
		fields[2] = "";
		// fields[0] carries the user name and fields[1] carries the password hash.
		fields[0] = STR.GetText(this.uid.Text.Trim());
		bool exists;
		using (SqlConnection sqlConnection = new SqlConnection(DB.connectionString))
		using (SqlCommand sqlCommand = new SqlCommand("select id from U where username=@username", sqlConnection))
		{
			sqlCommand.Parameters.AddWithValue("@username", fields[0]);
			sqlConnection.Open();
			object found = sqlCommand.ExecuteScalar();
			exists = found != null && found != DBNull.Value;
		}
		if (!exists)
		{
			// The hash is the lowercase hex MD5 of STR.LeftStr(pwd2.Text, 32).
			fields[1] = FormsAuthentication.HashPasswordForStoringInConfigFile(STR.LeftStr(this.pwd2.Text, 32), "MD5").ToLower();
			using (SqlConnection sqlConnection = new SqlConnection(DB.connectionString))
			using (SqlCommand sqlCommand = new SqlCommand("insert into U([username],[password],state,ip,ul) values(@username,@password,'1',@ip,1)", sqlConnection))
			{
				sqlCommand.Parameters.AddWithValue("@username", fields[0]);
				sqlCommand.Parameters.AddWithValue("@password", fields[1]);
				sqlCommand.Parameters.AddWithValue("@ip", STR.GetClientIP());
				sqlConnection.Open();
				sqlCommand.ExecuteNonQuery();
			}
			// The id is read back by user name, because the insert does not return it.
			base.Session["user_id"] = DB.Readzid("select id from U where username=@username", "id", new SqlParameter("@username", fields[0]));
			base.Session["user_name"] = fields[0];
			base.Response.Write("<script>alert('注册成功!');location.href='default.aspx';</script>");
			base.Response.End();
			return;
		}
		// Reached only when the name lookup found an existing row.
		base.Response.Write("<script>alert('此用户名已经被注册,请重新更换用户名!');location.href='reg.aspx';</script>");
		base.Response.End();
	}

	#region 成员页属性声明区

	protected global::System.Web.UI.WebControls.TextBox pwd2;
	protected global::System.Web.UI.WebControls.TextBox uid;
	#endregion
}
