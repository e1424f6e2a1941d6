/*
 * An admin form that adds or edits one row of the newsc category table. The s_lb dropdown lists
 * every category as an indented tree, and each item's value is "id|depth". On load with an Id, the
 * form fills the name and sort fields and selects the row's parent in that list. On submit, the
 * selected item supplies the new parent id, and its depth plus one becomes the row's depth.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_base_nedit : System.Web.UI.Page 
{
    public int num;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The admin login check runs before anything else, on every request.
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            // The list is filled before the row is read, because selecting the parent needs the
            // items to exist already.
            GetAllArticleClass();            
            if (STR.ContactKey(Request.QueryString.AllKeys,"Id")==true)
            {
                lab_id.Text=STR.StrToInt(Request.QueryString["Id"]);
                DataTable dt=DB.GetTable("select * from newsc where id="+lab_id.Text);
                foreach (DataRow dr in dt.Rows)
                {
                    s_mc.Text=dr["name"].ToString();                    
                    sort.Text=dr["sort"].ToString();
                    // A top-level row, with upid 0, selects nothing here, so the dropdown shows
                    // its first item, which is the top-level choice.
                    if (dr["upid"].ToString()!= "0")
                    {
                        for (int i = 0; i < s_lb.Items.Count; i++)
                        {
                            string[] a = s_lb.Items[i].Value.Split('|');
                            // Items are matched on the id part of their value, so "5|2" matches an
                            // upid of 5.
                            if (a[0] == dr["upid"].ToString())
                            {
                                s_lb.Items[i].Selected = true;
                                break;
                            }
                        }
                    }
                    
                }
            }
            else
            {
                lab_id.Text = "0";
            }
        }
    }

    public void GetAllArticleClass()
    {
        // The top-level choice has depth 0, so a category saved under it gets depth 1.
        s_lb.Items.Add(new ListItem("作为顶级目录", "0|0"));
        DataSet ds = DB.Query("select * from newsc where upid=0 order by sort");
        foreach (DataRow row in ds.Tables[0].Rows)
        {
            
            // Top-level rows get a depth of 1 written into the value directly, while deeper rows
            // use their stored depth column.
            s_lb.Items.Add(new ListItem(row["Name"].ToString(), row["ID"].ToString() + "|" + 1));
            num = 0;
            GetArticleClass(row["ID"].ToString());
        }
    }

    private void GetArticleClass(string id)
    {
        // Children are added right after their parent, ordered by sort, so the list reads as the
        // tree in depth-first order.
        DataSet ds = DB.Query("select * from newsc where upid=" + id + " order by sort");
        foreach (DataRow row in ds.Tables[0].Rows)
        {
            s_lb.Items.Add(new ListItem(stradd(Int32.Parse(row["depth"].ToString())) + row["Name"].ToString(), row["ID"].ToString() + "|" + row["depth"].ToString()));
            GetArticleClass(row["ID"].ToString());
        }
    }
  
    /// <summary>
    /// With num 1 the result is "├", and with num 3 it is "│  │  ├": a bar and two spaces for each
    /// level above, then the branch mark.
    /// </summary>
    private string stradd(int num)
    {
        string str = "";
        for (int i = 0; i < num; i++)
        {
            if ((num == 1) || ((num - i) == 1))
            {
                
                str = str + "├";
            }
            else 
            {
                // HtmlDecode turns each &nbsp; into a non-breaking space character, because the
                // list item text is encoded when rendered.
                str = str + Server.HtmlDecode("│&nbsp;&nbsp;");
            }
             
        }
        return str;
    }

    protected void btn_ok_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            String[] myInfo = new string[5] { "", "", "","","" };
            // The parent id is the part of the selected value before the bar.
            myInfo[1] = s_lb.SelectedValue.Split('|')[0];
            myInfo[2] = STR.GetStr(s_mc.Text, 50);
            myInfo[3] = STR.StrToInt(sort.Text);
            int i=0;
            // The depth is the parent's depth plus one, so a parent value of "5|2" gives upid 5
            // and depth 3.
            i=System.Convert.ToInt32(s_lb.SelectedValue.Split('|')[1])+1;
            myInfo[4]=i.ToString();
            // A label text of "0" means a new row, and any other value is the id of the row to
            // update.
            if (lab_id.Text=="0")
            {
                DB.ExecuteSql("insert into newsc(upid,name,sort,depth) values(" + myInfo[1] + ",'" + myInfo[2] + "'," + myInfo[3] + ",'" + myInfo[4] + "')");
            }
            else
            {
                DB.ExecuteSql("update newsc set upid=" + myInfo[1] + ",name='" + myInfo[2] + "',sort=" + myInfo[3] + ",depth='" + myInfo[4] + "' where id=" + lab_id.Text + "");
            }
            PowerCheck.Msg("编辑成功!", "管理新闻栏目", "nmanage.aspx", Page);
        }
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.Label lab_id;
    protected global::System.Web.UI.WebControls.DropDownList s_lb;
    protected global::System.Web.UI.WebControls.TextBox s_mc;
    protected global::System.Web.UI.WebControls.TextBox sort;
    #endregion
}
