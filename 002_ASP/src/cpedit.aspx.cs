/*
 * Loads one cp row into an edit form, or sets defaults for a new item, and on postback writes the
 * form back with an insert or an update. Page_Load works only on the first request and fills
 * dropAddPurview from the cpc category tree before it reads the row, because the stored category
 * is picked by matching the values already in that list. The row id travels between requests in
 * lab_id.Text, where "0" means insert and any other value means update. btn_ok_Click gathers
 * control values and the raw posted photo and kzvalue fields into one array, checks three required
 * values, and then runs parameterised SQL.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

public class admin_shop_cpedit : System.Web.UI.Page
{
    protected Label msg;
    protected TextBox s_mc;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox taobao;
    protected YangControls.YangDropDownList dropAddPurview;
    protected RadioButtonList s_dw;
    protected RadioButtonList s_zl;
    protected HtmlTextArea s_details;
    protected TextBox s_sl;
    protected TextBox s_jg1;
    protected TextBox s_jg;
    protected Button btn_ok;
    protected Label lab_id;
    protected TextBox kzname;
    protected RadioButtonList ms;
    protected TextBox msj;
    protected RegularExpressionValidator RegularExpressionValidator5;
    protected HtmlInputText mssj;
    protected RadioButtonList score;
    protected TextBox scores;
    protected TextBox hits;
    protected RadioButtonList p1;
    protected CheckBox s_fre;
    protected HtmlForm form1;
    /// <summary>
    /// Both fields are set only during the first request, so they stay null on postback.
    /// editUploadPicture collects one list-item block per stored image, and kzvalue holds the
    /// stored or default option string.
    /// </summary>
    public string editUploadPicture, kzvalue;
    protected void Page_Load(object sender, EventArgs e)
    {
        // If the session has no admin_id entry, ToString throws before the login check runs.
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), Page);
        if (!IsPostBack)
        {
            // The category list must be filled before the row is read, or the s_lb match further
            // down has no items to select.
            GetAllArticleClass();
            // The query string must contain the Id key itself. Other keys alone fall through to
            // the new-item defaults.
            if (Request.QueryString.Count > 0 && STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                // StrToInt returns a string here because it is assigned to Text. The same text
                // becomes the id used by the query and, later, by the update.
                lab_id.Text = STR.StrToInt(Request.QueryString["Id"]);
                DataTable dt = DB.GetTable("select * from cp where id=" + lab_id.Text);
                // If no row has this id, the controls stay empty while lab_id keeps the requested
                // id, so a later save takes the update branch.
                foreach (DataRow dr in dt.Rows)
                {
                    s_mc.Text = dr["s_mc"].ToString();
                    taobao.Text = dr["taobao"].ToString();
                    s_details.Value = STR.ToText(dr["s_details"].ToString());
                    s_sl.Text = dr["s_sl"].ToString ();
                    s_jg1.Text = STR.JG(dr["s_jg1"].ToString(),2);
                    s_jg.Text = STR.JG(dr["s_jg"].ToString(), 2);
                    msj.Text = STR.JG(dr["msPrice"].ToString(), 2);
                    mssj.Value = dr["msTime"].ToString();
                    scores.Text = dr["scores"].ToString();
                    hits.Text = dr["hits"].ToString();
                    // Only a stored "0" ticks the box. Saving writes "0" for ticked and "20" for
                    // unticked, so any other stored value comes back as "20".
                    if (dr["s_fre"].ToString() == "0")
                    {
                        s_fre.Checked = true;
                    }
                    // Each list is set by comparing its item values with the stored column, and
                    // the break keeps only the first match. Parents that have children carry the
                    // value "optgroup", so a stored s_lb can never select one of them. If no item
                    // matches, the list keeps its default selection.
                    for (int i = 0; i < dropAddPurview.Items.Count; i++)
                    {
                        if (dropAddPurview.Items[i].Value == dr["s_lb"].ToString())
                        {
                            dropAddPurview.Items[i].Selected = true;
                            break;
                        }
                    }
                    for (int i = 0; i < s_dw.Items.Count; i++)
                    {
                        if (s_dw.Items[i].Value == dr["s_dw"].ToString())
                        {
                            s_dw.Items[i].Selected = true;
                            break;
                        }
                    }
                    for (int i = 0; i < s_zl.Items.Count; i++)
                    {
                        if (s_zl.Items[i].Value == dr["s_zl"].ToString())
                        {
                            s_zl.Items[i].Selected = true;
                            break;
                        }
                    }
                    for (int i = 0; i < ms.Items.Count; i++)
                    {
                        if (ms.Items[i].Value == dr["ms"].ToString())
                        {
                            ms.Items[i].Selected = true;
                            break;
                        }
                    }
                    for (int i = 0; i < score.Items.Count; i++)
                    {
                        if (score.Items[i].Value == dr["score"].ToString())
                        {
                            score.Items[i].Selected = true;
                            break;
                        }
                    }
                    for (int i = 0; i < p1.Items.Count; i++)
                    {
                        if (p1.Items[i].Value == dr["p1"].ToString())
                        {
                            p1.Items[i].Selected = true;
                            break;
                        }
                    }
                    // s_logo is a comma-separated list of file names. Each name gets
                    // Application["domainName"] plus "attached/image/" in front of it and becomes
                    // one list item holding a hidden input named photo, so the posted photo field
                    // later returns the full URLs in display order. For example, "a,b" yields inp0
                    // and inp1. An empty s_logo still splits into one empty element and produces
                    // one item.
                    string[] s_logo = dr["s_logo"].ToString().Split(',');
                    for (int i = 0; i < s_logo.Length;i++)
                    {
                        s_logo[i] = Application["domainName"]+"attached/image/" + s_logo[i];
                        // editUploadPicture starts as null, and concatenating a string to null
                        // simply yields that string, so the first pass needs no setup.
                        editUploadPicture = editUploadPicture + "<li><img src=\"" + s_logo[i] + "\" class=\"photo\"><input name=\"photo\" type=\"hidden\" id=\"inp" + i.ToString() + "\" value=\"" + s_logo[i] + "\" /><span><a href=\"javascript:;\" class=\"leftli\">◄</a><a href=\"javascript:;\" class=\"rightli\">►</a><a href=\"javascript:;\" class=\"del\" imglll=\"" + s_logo[i] + "\">X</a></span></li>";
                    }
                    kzname.Text = dr["kzname"].ToString();
                    kzvalue = dr["kzvalue"].ToString();
                }
            }
            else
            {
                // "0" sends the next save down the insert branch. The index-0 selections below
                // assume each list has at least one item.
                lab_id.Text = "0";
                s_fre.Checked = true;
                score.Items[0].Selected = true;
                p1.Items[0].Selected = true;
                ms.Items[0].Selected = true;
                // The default time is seven days from now, written in the server's default date
                // format.
                mssj.Value = DateTime.Now.AddDays(7.0).ToString ();
                s_sl.Text = "500";
                s_dw.Items[0].Selected = true;
                s_zl.Items[0].Selected = true;
                kzname.Text = "选择包装";
                // The default option string has entries separated by '|', and each entry is a
                // number and a label separated by a comma.
                kzvalue = "0,简装500克|0,简装250克|10,烟条礼盒500克|50,高档礼盒500克|100,实木礼盒500克";
            }
        }
    }
    /// <summary>
    /// Builds a flat category list. Each top-level cpc row (upid=0) is added in sort order,
    /// followed directly by all of its descendants through getsub. A top-level row that has
    /// children gets the value "optgroup" instead of its id, while a childless one carries its id.
    /// Each top-level row costs one extra query for the child check on top of the queries getsub
    /// makes.
    /// </summary>
    public void GetAllArticleClass()
    {
        foreach (DataRow dr in DB.Query("select * from cpc where upid=0 order by sort asc").Tables[0].Rows)
        {
            if (DB.Query("select * from cpc where upid=" + dr["id"].ToString() + " order by sort asc").Tables[0].Rows.Count > 0)
            {
                dropAddPurview.Items.Add(new ListItem(dr["Name"].ToString(), "optgroup"));
            }
            else
            {
                dropAddPurview.Items.Add(new ListItem(dr["Name"].ToString(), dr["id"].ToString()));
            }
            getsub(dr["ID"].ToString());
        }
    }
    /// <summary>
    /// Depth-first walk that runs one query per node and adds every descendant with its ID as the
    /// value. The upid links must form a tree, because a cycle would recurse until the stack
    /// overflows.
    /// </summary>
    private void getsub(string id)
    {
        foreach (DataRow dr in DB.Query("select * from cpc where upid=" + id + " order by sort asc").Tables[0].Rows)
        {
            dropAddPurview.Items.Add(new ListItem(dr["Name"].ToString(),dr["ID"].ToString()));
            getsub(dr["ID"].ToString());
        }
    }
    protected void btn_ok_Click(object sender, EventArgs e)
    {
        // Values are stored by position and s[0] receives the SQL text. Only slots 0 through 20
        // are used.
        string[] s = new string[24];
        s[1] = STR.LeftStr(taobao.Text, 200);
        s[2] = STR.LeftStr(s_mc.Text, 200);
        s[3] = dropAddPurview.SelectedValue;
        s[4] = s_dw.SelectedValue;
        s[5] = s_zl.SelectedValue;
        // The page posts one hidden input named photo per image. ASP.NET joins same-name form
        // values with commas, so this reads back as a single comma-separated string.
        s[6] = Request.Form["photo"];
        // The check is true only when s[6] is neither null nor empty.
        if (s[6] + "a" != "a")
        {
            string[] PicList = s[6].Split(',');
            s[6] = "";
            for (int i = 0; i <= PicList.Length - 1; i++)
            {
                // Keeps exactly the 23 characters after each URL's last '/', so every stored file
                // name must be 23 characters long, and a shorter tail makes Substring throw. The
                // leading comma is removed afterwards, turning ".../x,.../y" into "x,y".
                s[6] = s[6] + ',' + PicList[i].Substring(PicList[i].LastIndexOf("/") + 1, 23);
            }
            s[6] = s[6].Substring(1);
        }
        // These STR conversions return strings. The numeric ones are parsed again with int.Parse
        // or double.Parse when the parameters are built.
        s[7] = STR.StrToInt (s_sl.Text.Trim());
        s[8] = STR.StrToFloat (s_jg1.Text);
        s[9] = STR.StrToFloat (s_jg.Text);
        s[10] = ms.SelectedValue;
        s[11] = STR.StrToFloat (msj.Text);
        s[12] = STR.LeftStr(mssj.Value.Trim(), 19);
        s[13] = score.SelectedValue;
        s[14] = STR.StrToInt(scores.Text.Trim());
        s[15] = p1.SelectedValue;
        if (s_fre.Checked)
        {
            s[16] = "0";
        }
        else
        {
            s[16] = "20";
        }
        s[17] = STR.GetText(s_details.Value);
        s[18] = kzname.Text;
        // kzvalue is read from the raw posted field rather than from a server control.
        s[19] = Request.Form["kzvalue"];
        s[20] = STR.StrToInt(hits.Text.Trim());
        // A save needs s_mc, at least one photo, and an s_jg that does not convert to "0". If any
        // of these fails, nothing is written and no message is shown.
        if (s[2] + "a" != "a" && s[6] + "a" != "a" && s[9] != "0")
        {
            System.Data.SqlClient.SqlParameter[] info = new System.Data.SqlClient.SqlParameter[20];
            info[0] = new System.Data.SqlClient.SqlParameter("@taobao", s[1]);
            info[1] = new System.Data.SqlClient.SqlParameter("@s_mc", s[2]);
            info[2] = new System.Data.SqlClient.SqlParameter("@s_lb", s[3]);
            // int.Parse throws if s_dw has no selected value. s[16] is always "0" or "20", so the
            // parse further down cannot fail.
            info[3] = new System.Data.SqlClient.SqlParameter("@s_dw", int.Parse(s[4]));
            info[4] = new System.Data.SqlClient.SqlParameter("@s_zl", s[5]);
            info[5] = new System.Data.SqlClient.SqlParameter("@s_logo", s[6]);
            info[6] = new System.Data.SqlClient.SqlParameter("@s_sl", s[7]);
            info[7] = new System.Data.SqlClient.SqlParameter("@s_jg1", double.Parse(s[8]));
            info[8] = new System.Data.SqlClient.SqlParameter("@s_jg", double.Parse(s[9]));
            info[9] = new System.Data.SqlClient.SqlParameter("@ms", s[10]);
            info[10] = new System.Data.SqlClient.SqlParameter("@msj", double.Parse(s[11]));
            info[11] = new System.Data.SqlClient.SqlParameter("@mssj", s[12]);
            info[12] = new System.Data.SqlClient.SqlParameter("@score", s[13]);
            info[13] = new System.Data.SqlClient.SqlParameter("@scores", s[14]);
            info[14] = new System.Data.SqlClient.SqlParameter("@p1", s[15]);
            info[15] = new System.Data.SqlClient.SqlParameter("@s_fre", int.Parse(s[16]));
            info[16] = new System.Data.SqlClient.SqlParameter("@s_details", s[17]);
            info[17] = new System.Data.SqlClient.SqlParameter("@kzname", s[18]);
            info[18] = new System.Data.SqlClient.SqlParameter("@kzvalue", s[19]);
            info[19] = new System.Data.SqlClient.SqlParameter("@hits", s[20]);
            if (lab_id.Text == "0")
            {
                // When the table already holds 50 or more rows, a message is written and
                // Response.End stops the request before the insert runs.
                int gm = int.Parse(DB.Readzid("select count(id) as gs from cp where 1=1", "gs"));
                if (gm >= 50)
                {
                    Response.Write("<h1>对不起!试用版最多只能发布30件商品.完全功能请用正式版(880元一套),要购买请联系QQ:10000000</h1>");
                    Response.End();
                }
                s[0] = "insert into cp(taobao,s_mc,s_lb,s_dw,s_zl,s_logo,s_sl,s_jg1,s_jg,ms,msPrice,msTime,score,scores,p1,s_fre,s_details,kzname,kzvalue,hits) values(";
                s[0] += "@taobao,@s_mc,@s_lb,@s_dw,@s_zl,@s_logo,@s_sl,@s_jg1,@s_jg,@ms,@msj,@mssj,@score,@scores,@p1,@s_fre,@s_details,@kzname,@kzvalue,@hits)";
                // A successful insert only shows an alert, with no redirect. lab_id stays "0", so
                // clicking again inserts a second row.
                if (DB.ExecuteSql(s[0], info) == 1)
                {
                    Response.Write("<script>alert('添加商品成功,该商品属于上架商品!');</script>");
                }
            }
            else
            {
                // Every edit also resets addtime to the current time. The redirect happens only
                // when exactly one row is updated.
                s[0] = "update cp set addtime=getdate(),hits=@hits,taobao=@taobao,s_mc=@s_mc,s_lb=@s_lb,s_dw=@s_dw,s_zl=@s_zl,s_logo=@s_logo,s_sl=@s_sl,s_jg1=@s_jg1,s_jg=@s_jg,ms=@ms,msPrice=@msj,msTime=@mssj,score=@score,scores=@scores,p1=@p1,s_fre=@s_fre,s_details=@s_details,kzname=@kzname,kzvalue=@kzvalue where id=" + lab_id.Text;
                if (DB.ExecuteSql(s[0], info) == 1)
                {
                    Response.Write("<script>alert('更改商品成功!');location.href='cpmanage.aspx';</script>");
                    Response.End();
                }
            }
        }
    }
}
