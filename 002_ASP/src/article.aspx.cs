/*
 * Shows one news article chosen by the Id query value. It fills title, details, source, date and
 * hit count, then increments the stored hit count. It builds a category link and keyword and
 * description meta tags from the title, and links to the adjacent articles by id. Without an Id
 * key, it writes a fixed message and ends the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


public class aspx_article : System.Web.UI.Page 
{
   public string title;
   public string keywords;
   public string description;
   public string p_title;
   public string p_addtime;
   public string p_details;
   public string p_next;
   public string p_hits;
   public string p_ly;
   protected control_header Header1;
   protected control_footer Footer1;

   protected void Page_Load(object sender, System.EventArgs e)
   {
      if( !IsPostBack )
      {
         if( Request.QueryString.Count > 0 && STR.ContactKey(Request.QueryString.AllKeys,"Id") )
         {
            string id = STR.StrToInt( Request.QueryString["Id"] );
            DataTable dataVar = DB.GetTable("select * from news where id=" + id);
            // If no row matches, the fields stay null, but the hit update and the neighbour
            // queries still run.
            foreach (DataRow dr in dataVar.Rows)
            {
               p_title = dr["s_mc"].ToString();
               p_ly = dr["s_ly"].ToString();
               p_addtime = dr["addtime"].ToString();
               p_details = STR.ToText(dr["s_details"].ToString());
               p_hits = dr["hits"].ToString();
            }
            // The hit count was read before this update, so the displayed number excludes the
            // current view.
            DB.ExecuteSql("update news set hits=hits+1 where id=" + id);
            // The subquery finds the article's s_lb and looks that value up as an id in newsc.
            DataTable dataVar2 = DB.GetTable("select id,name from newsc where id=(select s_lb from news where id=" + id + ")");
            foreach (DataRow drd in dataVar2.Rows)
            {
               title = "<a href='" + STR.goURL( "news",drd["id"].ToString()  )+ "'>" + drd["name"].ToString() + "</a>";
            }
            // The title goes into the attribute without encoding, so quotes in it end the content
            // value early.
            keywords = "<meta name=\"keywords\" content=\"" + p_title + "\" />";
            description = "<meta name=\"description\" content=\"" + p_title + "\" />";

            //得到下一篇文章
            DataSet foundDataset = new DataSet();
            // "Next" is the smallest larger id and "previous" the largest smaller one. With ids 8,
            // 10 and 15 and current id 10, next is 15 and previous is 8.
            foundDataset = DB.Query(@"select top 1 id,s_mc from news where id>" + id +" order by id asc" );
            if( foundDataset.Tables[ 0 ].Rows.Count > 0 )
            {
                p_next = "<li>下一篇：<a href='" + STR.goURL( "article",foundDataset.Tables[ 0 ].Rows[ 0 ][ 0 ].ToString() ) + "'>" + foundDataset.Tables[ 0 ].Rows[ 0 ][ 1 ].ToString() + "</a></li>";
            }
            else
            {
                p_next = "<li>下一篇：暂无文章</li>";
            }
            //上一篇文章
            foundDataset = DB.Query(@"select top 1 id,s_mc from news where id<" + id +" order by id desc" );
            if( foundDataset.Tables[ 0 ].Rows.Count > 0 )
            {
                // p_next collects both list items, so the markup renders next and previous from a
                // single field.
                p_next = p_next + "<li>上一篇：<a href='" + STR.goURL( "article",foundDataset.Tables[ 0 ].Rows[ 0 ][ 0 ].ToString() ) + "'>" + foundDataset.Tables[ 0 ].Rows[ 0 ][ 1 ].ToString() + "</a></li>";
            }
            else
            {
                p_next = p_next + "<li>上一篇：暂无文章</li>";
            }
            foundDataset.Dispose();
         }
         else
         {
            Response.Write("URL参数传递有误");
            Response.End();
            return;
         }
      }
   }
}
