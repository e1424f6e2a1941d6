// Stand-in for the YangControls library: a TreeView whose nodes show check boxes, and a
// DropDownList that shows items valued "optgroup" as group labels. Only what the shop calls.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace YangControls
{
    public class YangTreeView : TreeView
    {
        public YangTreeView()
        {
            ShowCheckBoxes = TreeNodeTypes.All;
        }
    }

    public class YangDropDownList : DropDownList
    {
        protected override void RenderContents(HtmlTextWriter writer)
        {
            bool inGroup = false;
            foreach (ListItem item in Items)
            {
                if (item.Value == "optgroup")
                {
                    if (inGroup) writer.WriteEndTag("optgroup");
                    writer.Write("<optgroup label=\"" + HttpUtility.HtmlAttributeEncode(item.Text) + "\">");
                    inGroup = true;
                    continue;
                }
                writer.WriteBeginTag("option");
                if (item.Selected) writer.WriteAttribute("selected", "selected");
                writer.WriteAttribute("value", item.Value, true);
                writer.Write(HtmlTextWriter.TagRightChar);
                HttpUtility.HtmlEncode(item.Text, writer);
                writer.WriteEndTag("option");
                Page.ClientScript.RegisterForEventValidation(UniqueID, item.Value);
            }
            if (inGroup) writer.WriteEndTag("optgroup");
        }
    }
}
