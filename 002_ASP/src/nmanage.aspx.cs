/*
 * Manages the newsc category tree shown in YangTreeView1. The first load builds it recursively,
 * starting from upid 0, and collapses it. The edit and delete buttons act on the checked nodes.
 * GetAllCheckedNode returns the checked values as one string with a leading comma, such as ",4,9",
 * and both handlers strip that comma with Substring(1) before splitting.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using YangControls;

public partial class admin_base_nmanage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
		PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            // The tree is cleared before binding, so it never holds nodes from an earlier build.
            YangTreeView1.Nodes.Clear();
            BindTree(YangTreeView1.Nodes, 0);
            YangTreeView1.CollapseAll();
            // If the user cancels the confirm dialog, it returns false and no postback happens, so
            // Btn_Del_Click never runs.
            Btn_Del.Attributes.Add("onclick", "return confirm('您确定要删除所有选中的栏目吗？')");
        }
    }
    //树状菜单
    protected void BindTree(TreeNodeCollection nds, int parentId)
    {
        TreeNode newnd = null; //定义子节点
        DataSet ds = new DataSet();
        // Every node costs one query for its children, and the recursion ends at a node whose id
        // no row uses as its upid.
        ds = DB.Query("select * from newsc where upid=" + parentId.ToString()); //根据父节点取子节点

        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        { //对子节点遍历
            newnd = new TreeNode(ds.Tables[0].Rows[i]["name"].ToString(), ds.Tables[0].Rows[i]["id"].ToString()); //建立一个节点
            // Clicking a node's text goes straight to nEdit.aspx for that id, with no need to
            // check it first.
            newnd.NavigateUrl = "nEdit.aspx?Id=" + ds.Tables[0].Rows[i]["id"].ToString();//定义打开节点
            nds.Add(newnd);
            // The child's id is parsed to int and becomes the parentId of the next level, so the
            // whole subtree is added under newnd.ChildNodes.
            BindTree(newnd.ChildNodes, int.Parse(ds.Tables[0].Rows[i]["id"].ToString()));   //该节点调用
        }
        ds.Dispose();
    }
    //用递归调用法得到所有的CHECKBOX
    private string GetAllCheckedNode(TreeNodeCollection tnc)
    {
        string values = "";
        foreach (TreeNode TN in tnc)
        {
            if (TN.Checked)
            {
                // Nodes are visited parent first, then children, so a checked parent 4 with a
                // checked child 9 gives ",4,9".
                values = values + "," + TN.Value;
            }
            if (TN.ChildNodes.Count > 0)
            {
                values = values + GetAllCheckedNode(TN.ChildNodes);
            }
        }
        return values;
    }
    //展开所有菜单
    protected void Btn_Expand_Click(object sender, EventArgs e)
    {
        YangTreeView1.ExpandAll();
    }
    //重新编辑一个菜单
    protected void Btn_Edit_Click(object sender, EventArgs e)
    {
        string cszButtonValue = GetAllCheckedNode(YangTreeView1.Nodes);
        // An empty result means no node is checked, and the user is shown a message instead.
        if (cszButtonValue + "a" != "a")
        {
            cszButtonValue = cszButtonValue.Substring(1);
            string[] cszButtonValues = cszButtonValue.Split(',');
            // Only the first checked id is opened, even when several nodes are checked.
            Response.Redirect("nEdit.aspx?Id=" + cszButtonValues[0].ToString());
        }
        else
        {
            PowerCheck.Msg("您没有选中任何一个选项!", "管理新闻栏目", "nmanage.aspx", this.Page);
        }
    }
    //删除菜单
    protected void Btn_Del_Click(object sender, EventArgs e)
    {
        string cszButtonValue = GetAllCheckedNode(YangTreeView1.Nodes);
        if (cszButtonValue + "a" != "a")
        {
            cszButtonValue = cszButtonValue.Substring(1);
            string[] cszButtonValues = cszButtonValue.Split(',');
            for (int i = 0; i < cszButtonValues.Length; i++)
            {
                // Each id is passed through STR.StrToInt before it is placed in the SQL statements
                // below.
                cszButtonValues[i] = STR.StrToInt(cszButtonValues[i]);
                // Ids 3, 14 and 15 are always skipped, so those rows are never deleted here.
                if (cszButtonValues[i] != "3" && cszButtonValues[i] != "14" && cszButtonValues[i] != "15")
                {
                    // A category is deleted only when no newsc row has it as upid. Otherwise it is
                    // left alone and a message is raised.
                    if (DB.GetTable("select * from newsc where upid=" + cszButtonValues[i]).Rows.Count == 0)
                    {//检测该栏下有没有小栏存在
                        // News rows whose s_lb equals the category id are deleted first, then the
                        // category row itself.
                        DB.ExecuteSql("delete from news where s_lb=" + cszButtonValues[i]);
                        DB.ExecuteSql("delete from newsc where id=" + cszButtonValues[i]);
                    }
                    else { PowerCheck.Msg("请确保该栏目下没有小栏目存在!", "管理新闻栏目", "nmanage.aspx", this.Page); }
                }
            }
            PowerCheck.Msg("完成删除操作!", "管理新闻栏目", "nmanage.aspx", this.Page);
        }
        else
        {
            PowerCheck.Msg("您没有选中任何一个选项!", "管理新闻栏目", "nmanage.aspx", this.Page);
        }
    }

    #region 成员菜单属性声明区
    protected global::System.Web.UI.WebControls.LinkButton Btn_Expand;
    protected global::System.Web.UI.WebControls.LinkButton Btn_Edit;
    protected global::System.Web.UI.WebControls.LinkButton Btn_Del;
    protected global::YangControls.YangTreeView YangTreeView1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    new protected global::ASP.global_asax ApplicationInstance {
        get {
            return (global::ASP.global_asax)(Context.ApplicationInstance);
        }
    }
    new protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(Context.Profile));
        }
    }
    #endregion
}
