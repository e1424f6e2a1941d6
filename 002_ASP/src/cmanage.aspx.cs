/*
 * An admin page for the category tree stored in table c, where s_lb holds a row's parent id and 0
 * marks top-level rows. On the first load, BindTree builds the tree recursively, running one query
 * per node. The Edit and Delete buttons both read the checked nodes through GetAllCheckedNode.
 * Edit opens the first checked id, and Delete removes checked nodes that have no children, working
 * from the deepest outward.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using YangControls;

public partial class admin_base_cmanage : System.Web.UI.Page 
{
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            // The tree is cleared and rebuilt only on the first load; postbacks keep the nodes and
            // their check states.
            YangTreeView1.Nodes.Clear();
            BindTree(YangTreeView1.Nodes, 0);
            YangTreeView1.CollapseAll();
            // The confirm prompt runs in the browser, and cancelling it stops the delete postback.
            Btn_Del.Attributes.Add("onclick", "return confirm('您确定要删除所有选中的栏目吗？')");
        }
    }
    /// <summary>
    /// Each row is added and then its children are loaded beneath it, depth first. The parent links
    /// must form a tree, because a row that is its own ancestor makes this recursion never end.
    /// </summary>
    protected void BindTree(TreeNodeCollection nds, int parentId)
    {
        TreeNode aNode = null;
        DataSet ds = new DataSet();
        ds = DB.Query("select * from c where s_lb='" + parentId.ToString() + "'");
        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        {
            aNode = new TreeNode(ds.Tables[0].Rows[i]["s_mc"].ToString(), ds.Tables[0].Rows[i]["id"].ToString());
            aNode.NavigateUrl = "CEdit.aspx?Id=" + ds.Tables[0].Rows[i]["id"].ToString();
            nds.Add(aNode);
            BindTree(aNode.ChildNodes, Int32.Parse(ds.Tables[0].Rows[i]["id"].ToString()));
        }
        ds.Dispose();
    }
	
    //获取所有选中的节点的方法
    private string GetAllCheckedNode(TreeNodeCollection tnc)
    {
        // The result is a comma-prefixed list in pre-order, for example ",3,7,9" with a parent
        // always before its children.
        string checkedValues = "";

        foreach (TreeNode trNode in tnc)
        {
            if (trNode.Checked == true)
            {
                checkedValues = checkedValues + "," + trNode.Value;
            }
            //判断是否有子节点存在，有则递归调用
            //作用:统一处理子节点的值,如果不需要，以下两行可以去掉
            if (trNode.ChildNodes.Count > 0) 
            {
                checkedValues += GetAllCheckedNode(trNode.ChildNodes);
            }
        }
        return checkedValues; //返回
    }

    protected void Btn_Expand_Click(object sender, EventArgs e)
    {
        YangTreeView1.ExpandAll();
    }

    protected void Btn_Edit_Click(object sender, EventArgs e)
    {
        string parm; //参数
        parm = this.GetAllCheckedNode(YangTreeView1.Nodes);
        if ((parm + "a") != "a")
        {
            // Dropping the leading comma turns ",3,7" into "3,7", so the first checked node in
            // tree order, 3, is the one opened.
            parm = parm.Substring(1);
            string[] strarr = parm.Split(',');
            Response.Redirect("CEdit.aspx?Id=" + strarr[0]);
        }
        else
        {
            PowerCheck.Msg("您没有选中任何一个选项!", "管理公司栏目", "cmanage.aspx", Page);
        }
    }

    protected void Btn_Del_Click(object sender, EventArgs e)
    {
        string parm; //参数
        parm = this.GetAllCheckedNode(YangTreeView1.Nodes);

        if ((parm + "a") != "a")
        {
            parm = parm.Substring(1);
            string[] strarr = parm.Split(',');
            // The ids come parent first, so they are taken from the end: a checked parent is
            // tested after its checked children have been deleted.
            for (int i = strarr.Length - 1; i >= 0; i--)
            {
                int id;
                // Values that are not whole numbers are skipped rather than stopping the loop.
                if (!int.TryParse(strarr[i], out id)) continue;
                // Only rows with no remaining children are deleted. If parent 3 and child 7 are
                // checked, 7 goes first and then 3, but if 7 is left unchecked, 3 stays.
                if (DB.GetTable("select * from c where s_lb='" + id + "'").Rows.Count == 0)
                {
                    DB.ExecuteSql("delete from c where id=" + id);
                }
            }
            // The same message is shown however many of the checked rows were actually deleted.
            PowerCheck.Msg("完成删除操作!", "管理公司栏目", "cmanage.aspx", Page);
        }
        else
        {
            PowerCheck.Msg("您没有选中任何一个选项!", "管理公司栏目", "cmanage.aspx", Page);
        }
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.LinkButton Btn_Del;
    protected global::YangControls.YangTreeView YangTreeView1;
    #endregion
}
