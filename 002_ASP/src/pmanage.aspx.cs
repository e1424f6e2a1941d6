/*
 * Admin page for picture categories. It fills a tree with one node per row of picc, each linking
 * to pEdit.aspx for that id. The user can open the first ticked category for editing, or delete
 * every ticked one together with its pictures. GetAllCheckedNode gathers the ticked ids into a
 * comma-led list, which both buttons strip and split.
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

public partial class admin_base_pmanage : System.Web.UI.Page 
{
    protected void Page_Load(object sender, EventArgs e)
    {
            PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);

        if(!IsPostBack)       
       {      
        YangTreeView1.Nodes.Clear();
        // Every picc row becomes a node directly in the given collection, so the tree is one level
        // deep and collapsing it hides nothing.
        BindTree(YangTreeView1.Nodes, 0);
        YangTreeView1.CollapseAll();
           // The browser asks for confirmation before the delete postback. Cancelling returns
           // false, so no postback happens.
           Btn_Del.Attributes.Add("onclick", "return confirm('您确定要删除所有选中的分类吗？')");
        }
    }
    protected void BindTree(TreeNodeCollection nds, int parentId)
    {
        TreeNode aNode = null;
        DataSet ds = new DataSet();
       ds = DB.Query("select * from picc where 1=1");
       
        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        {
            aNode = new TreeNode(ds.Tables[0].Rows[i]["s_mc"].ToString(), ds.Tables[0].Rows[i]["id"].ToString());
            aNode.NavigateUrl = "pEdit.aspx?Id=" + ds.Tables[0].Rows[i]["id"].ToString();
            nds.Add(aNode);
        }
        ds.Dispose();
    }
    //获取所有选中的节点的方法
    private string GetAllCheckedNode(TreeNodeCollection tnc)
    {
        string checkedValues = "";

        foreach (TreeNode trNode in tnc)
        {
            if (trNode.Checked == true)
            {
                // Example: ticked nodes 3 and 7 give ",3,7". The leading comma is why callers drop
                // the first character.
                checkedValues = checkedValues + "," + trNode.Value;
            }
            //判断是否有子节点存在，有则递归调用
            //作用:统一处理子节点的值,如果不需要，以下两行可以去掉
            if (trNode.ChildNodes.Count > 0)
            {
                // Ticked children are appended after their parent, depth first.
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
        // Adding "a" makes a null or empty list equal "a", so this branch runs only when something
        // is ticked.
        if ((parm + "a") != "a")
        {
            parm = parm.Substring(1);
            string[] strarr = parm.Split(',');
            // Only the first ticked id is opened for editing, and the others are ignored.
            Response.Redirect("pEdit.aspx?Id=" + strarr[0]);
        }
        else
        {
            PowerCheck.Msg("您没有选中任何一个选项!", "管理图片分类", "pmanage.aspx", Page);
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
            for (int i = 0; i <= strarr.Length - 1; i++)
            {
                int id;
                // A piece that is not a number is skipped instead of stopping the whole delete.
                if (!int.TryParse(strarr[i], out id)) continue;
                // Pictures whose s_lb is this category are removed first, then the category row
                // itself.
                DB.ExecuteSql("delete from pic where s_lb=" + id);
                DB.ExecuteSql("delete from picc where id=" + id);
            }
            PowerCheck.Msg("完成删除操作!", "管理图片分类", "pmanage.aspx", Page);
        }
        else
        {
            PowerCheck.Msg("您没有选中任何一个选项!", "管理图片分类", "pmanage.aspx", Page);
        }
    }

    #region 成员页属性声明区

    protected global::YangControls.YangTreeView YangTreeView1;
    protected global::System.Web.UI.WebControls.LinkButton Btn_Del;
    #endregion
}
