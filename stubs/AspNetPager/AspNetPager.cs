// Stand-in for the Wuqi.Webdiyer AspNetPager control: a pager that renders one link per page,
// each posting back and raising PageChanging with the page asked for. Only what the shop calls.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class PageChangingEventArgs : EventArgs
    {
        public PageChangingEventArgs(int newPageIndex) { NewPageIndex = newPageIndex; }
        public int NewPageIndex { get; private set; }
    }

    public delegate void PageChangingEventHandler(object src, PageChangingEventArgs e);

    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event PageChangingEventHandler PageChanging;

        public int RecordCount
        {
            get { return (int)(ViewState["RecordCount"] ?? 0); }
            set { ViewState["RecordCount"] = value; }
        }

        public int PageSize
        {
            get { return (int)(ViewState["PageSize"] ?? 10); }
            set { ViewState["PageSize"] = value; }
        }

        /// <summary>The page shown, counted from 1.</summary>
        public int CurrentPageIndex
        {
            get { return (int)(ViewState["CurrentPageIndex"] ?? 1); }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public int PageCount
        {
            get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (PageChanging != null)
                PageChanging(this, new PageChangingEventArgs(int.Parse(eventArgument)));
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        /// <summary>
        /// Only numbered page links are drawn here. The real AspNetPager also shows first,
        /// previous, next and last links by default.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int i = 1; i <= PageCount; i++)
            {
                if (i == CurrentPageIndex)
                {
                    writer.Write("<span>" + i + "</span> ");
                    continue;
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString(), true));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(i);
                writer.RenderEndTag();
                writer.Write(" ");
            }
        }
    }
}
