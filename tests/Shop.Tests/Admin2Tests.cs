/*
 * These tests drive the back-office pages through the admin browser of the shared site fixture,
 * then read the database directly to check what each page wrote. Each test names its rows with the
 * random suffix u, so they never match rows left by other tests or earlier runs. Edits and deletes
 * usually first fetch a page, then post it back with the checkbox or field names that the regex
 * helpers pull out of the HTML. Rows the pages cannot create are inserted straight into the
 * database with site.Sql. Most tests end by checking that the deleted rows are gone.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Shop.Tests;

/// <summary>Back office part 2: news, help pages, feedback, keywords, ads, links, service contacts, picture categories.</summary>
[Collection("site")]
public class Admin2Tests(Site site)
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets its own suffix: the first 8 of
    /// the 32 hex digits of a fresh GUID.
    /// </summary>
    readonly string u = Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// The dictionary passed in is changed, not copied: any btn_ok it already holds is overwritten.
    /// Callers that reuse the same dictionary for a later save therefore send this button again.
    /// </summary>
    static string Save(Browser b, string path, Dictionary<string, string> fields) { fields["btn_ok"] = "保存"; return b.Submit(path, fields); }

    /// <summary>
    /// Gives the first capture group of the first match. Each pattern passed in has exactly one
    /// group.
    /// </summary>
    static string Find(string html, string pattern) => Regex.Match(html, pattern).Groups[1].Value;

    /// <summary>Checks the tree nodes showing texts and clicks the link button.</summary>
    static string Tree(Browser b, string path, string button, params string[] texts)
    {
        var html = b.Get(path);
        // Each text is mapped to the name of the checkbox placed right before the tree link
        // showing that text. Regex.Escape makes a text match literally. If two texts resolve to
        // the same name, ToDictionary throws.
        var fields = texts.ToDictionary(t => Find(html, "name=\"(YangTreeView1_cs_[\\d_]+)\" type=\"checkbox\" /><a[^>]*>" + Regex.Escape(t) + "<"), t => "on");
        fields["__EVENTTARGET"] = button;
        return b.PostBack(path, html, fields);
    }

    /// <summary>
    /// Matches the grid row whose cell holds exactly the id, followed by a cell whose input name
    /// ends in CheckBox1, and gives that input's name for ticking the row.
    /// </summary>
    static string RowBox(string html, int id) => Find(html, "<td>" + id + "</td><td><input[^>]*name=\"([^\"]*CheckBox1)\"");

    object Q(string sql, object v) => site.Scalar(sql, ("@v", v));

    /// <summary>
    /// Convert.ToInt32 turns a null scalar into 0, so a lookup that finds no row gives 0 rather
    /// than failing here.
    /// </summary>
    int Id(string sql, object v) => Convert.ToInt32(Q(sql, v));

    void Gone(string table, int id) => Assert.Null(Q("select id from " + table + " where id=@v", id));

    /// <summary>Posts the page's form back as multipart with File1 and the upload button.</summary>
    string Upload(Browser b, string path, string html, string file, int size)
    {
        // The page's hidden fields from Browser.Hidden are sent back so the server treats this as
        // a postback of that form. A new HttpClient shares the browser's cookie container, which
        // keeps the admin session. The file holds size zero bytes: only its name and length are
        // what the upload checks look at.
        var form = new MultipartFormDataContent();
        foreach (var kv in Browser.Hidden(html)) form.Add(new StringContent(kv.Value), kv.Key);
        form.Add(new StringContent("上传"), "BTN_UPFILE");
        form.Add(new ByteArrayContent(new byte[size]), "File1", file);
        using var http = new HttpClient(new HttpClientHandler { CookieContainer = b.Cookies });
        return http.PostAsync(site.Url + path, form).Result.Content.ReadAsStringAsync().Result;
    }

    [Fact]
    public void NewsAddFilterPagePreviewEditDelete()
    {
        var b = site.AdminBrowser();
        // The s_lb value pairs a parent id with a number after the bar; the column test shows
        // "parent|1" giving depth 2.
        Save(b, "admin/base/nedit.aspx", new() { ["s_lb"] = "0|0", ["s_mc"] = "col" + u, ["sort"] = "1" });
        var col = Id("select id from newsc where name=@v", "col" + u);
        Assert.Contains("添加新闻成功", Save(b, "admin/news/edit.aspx", new() { ["s_lb"] = col + "", ["s_mc"] = "news" + u, ["s_ly"] = "", ["s_details"] = "<b>body</b>", ["recommend"] = "on" }));
        var id = Id("select id from news where s_mc=@v", "news" + u);
        // An empty source field must be stored as the default text. The ticked recommend box is
        // stored as 1 and home stays 0. The HTML body is kept entity-escaped.
        Assert.Equal(["本站", "1", "0", "&lt;b&gt;body&lt;/b&gt;"], site.Sql("select s_ly, recommend, home, s_details from news where id=@v", ("@v", id)).Rows[0].ItemArray);
        // With the one news added above, the column now holds 12 items. The page shows 10 of them
        // and page 2 shows the remaining 2.
        for (var i = 0; i < 11; i++) site.Sql("insert into news(s_lb,s_mc,s_ly,s_details) values(@l,@m,'x','y')", ("@l", col), ("@m", "more" + u + i));

        var list = b.Submit("admin/news/manage.aspx", new() { ["s_lb"] = col + "", ["s_mc"] = "", ["btn_search"] = "搜索" });
        Assert.Equal(10, Regex.Matches(list, "view.aspx\\?Id=").Count);
        var page2 = b.PostBack("admin/news/manage.aspx", list, new() { ["s_lb"] = col + "", ["s_mc"] = "", ["__EVENTTARGET"] = "Pager1", ["__EVENTARGUMENT"] = "2" });
        Assert.Equal(2, Regex.Matches(page2, "view.aspx\\?Id=").Count);
        // Column 0 with the name filter must find exactly one link to the added news.
        list = b.PostBack("admin/news/manage.aspx", list, new() { ["s_lb"] = "0", ["s_mc"] = "news" + u, ["btn_search"] = "搜索" });
        Assert.Single(Regex.Matches(list, "view.aspx\\?Id=" + id + "\""));

        Assert.Contains("<b>body</b>", b.Get("admin/news/view.aspx?Id=" + id));
        Assert.Contains("更新新闻成功", Save(b, "admin/news/edit.aspx?Id=" + id, new() { ["s_lb"] = col + "", ["s_mc"] = "edited" + u, ["s_ly"] = "s", ["s_details"] = "new" }));
        // The edit form omits recommend, as an unticked checkbox would, so the flag must drop to
        // 0.
        Assert.Equal("0", Q("select recommend from news where s_mc=@v", "edited" + u));
        Assert.Contains("edited" + u, b.Get("aspx/article.aspx?Id=" + id));

        list = b.Submit("admin/news/manage.aspx", new() { ["s_lb"] = "0", ["s_mc"] = "edited" + u, ["btn_search"] = "搜索" });
        b.PostBack("admin/news/manage.aspx", list, new() { ["s_lb"] = "0", ["s_mc"] = "edited" + u, [RowBox(list, id)] = "on", ["Button1"] = "删除选中" });
        Gone("news", id);
    }

    [Fact]
    public void NewsColumnTreeEditsRefusesAParentAndDeletesALeafWithItsNews()
    {
        // nmanage never deletes columns 3, 14 and 15: keep this test's columns above them
        site.Sql("SET IDENTITY_INSERT newsc ON; insert into newsc(id,upid,name,sort,depth) select 16,0,'pad',0,1 where not exists (select 1 from newsc where id>=16); SET IDENTITY_INSERT newsc OFF");
        var b = site.AdminBrowser();
        Save(b, "admin/base/nedit.aspx", new() { ["s_lb"] = "0|0", ["s_mc"] = "p" + u, ["sort"] = "1" });
        var parent = Id("select id from newsc where name=@v", "p" + u);
        // Saving with "parent|1" must place the child one level below the parent, which the next
        // assert checks as depth 2.
        Assert.Contains("编辑成功", Save(b, "admin/base/nedit.aspx", new() { ["s_lb"] = parent + "|1", ["s_mc"] = "c" + u, ["sort"] = "1" }));
        var child = Id("select id from newsc where name=@v", "c" + u);
        Assert.Equal(2, Id("select depth from newsc where id=@v", child));
        // This news item lets the leaf delete at the end prove that the column's news goes with
        // it.
        site.Sql("insert into news(s_lb,s_mc,s_details) values(@v,'n','d')", ("@v", child));

        Assert.Contains("value=\"c" + u + "\"", Tree(b, "admin/base/nmanage.aspx", "Btn_Edit", "c" + u));
        // The parent still has a child column, so the delete must be refused and the parent row
        // kept.
        Assert.Contains("请确保该栏目下没有小栏目存在", Tree(b, "admin/base/nmanage.aspx", "Btn_Del", "p" + u));
        Assert.NotNull(Q("select id from newsc where id=@v", parent));
        Assert.Contains("完成删除操作", Tree(b, "admin/base/nmanage.aspx", "Btn_Del", "c" + u));
        Gone("newsc", child);
        Assert.Null(Q("select id from news where s_lb=@v", child));
    }

    [Fact]
    public void HelpColumnAndPageAddEditShowAndTreeDeleteSkipsAColumnWithPages()
    {
        var b = site.AdminBrowser();
        Assert.Contains("编辑成功", Save(b, "admin/base/cedit.aspx", new() { ["s_lb"] = "0", ["s_mc"] = "h" + u }));
        var col = Id("select id from c where s_mc=@v", "h" + u);
        // Help columns and help pages share table c, and a page's s_lb holds its column id.
        Assert.Contains("添加成功", b.Submit("admin/company/cadd.aspx", new() { ["s_lb"] = col + "", ["s_mc"] = "pg" + u, ["s_details"] = "<p>x</p>", ["btn_ok"] = "添加" }));
        var page = Id("select id from c where s_mc=@v", "pg" + u);
        Assert.Equal(col + "", Q("select s_lb from c where id=@v", page));
        Assert.Contains("company/cedit.aspx?Id=" + page, b.Get("admin/left.aspx"));
        Assert.Contains("编辑成功", Save(b, "admin/company/cedit.aspx?Id=" + page, new() { ["s_mc"] = "pg2" + u, ["s_details"] = "<p>text" + u + "</p>" }));
        Assert.Contains("<p>text" + u + "</p>", b.Get("aspx/help.aspx?Id=" + page));

        // The column alone is selected while it still has a page, so the delete must skip it.
        // Selecting the column and its page together removes both.
        Tree(b, "admin/base/cmanage.aspx", "Btn_Del", "h" + u);
        Assert.NotNull(Q("select id from c where id=@v", col));
        Tree(b, "admin/base/cmanage.aspx", "Btn_Del", "h" + u, "pg2" + u);
        Gone("c", page);
        Gone("c", col);
    }

    [Fact]
    public void FeedbackSearchesTheTextAnswersAndDeletes()
    {
        // The search text appears only in s_details, not in the title, so finding the row proves
        // the search looks at the message text.
        site.Sql("insert into fb(uid,s_mc,s_details,email,ip,s_lb) values(0,@m,@d,'a@b.c','127.0.0.1','q')", ("@m", "fb" + u), ("@d", "only in text " + u));
        var id = Id("select id from fb where s_mc=@v", "fb" + u);
        var b = site.AdminBrowser();
        var list = b.Submit("admin/news/fb.aspx", new() { ["s_mc"] = "text " + u, ["btn_search"] = "搜索" });
        Assert.Contains("fbview.aspx?Id=" + id + "\"", list);

        var view = b.Get("admin/news/fbview.aspx?Id=" + id);
        Assert.Contains("only in text " + u, view);
        Assert.Equal("0", Q("select state from fb where id=@v", id));
        b.PostBack("admin/news/fbview.aspx?Id=" + id, view, new() { ["replay"] = "ans" + u, ["syy"] = "1", ["Button1"] = "回复" });
        // Answer and state are joined and checked in one assert. If time2 stayed null, the first
        // lookup gives null, the string reads only "|1" and the check fails.
        Assert.Equal("ans" + u + "|1", Q("select s_answer from fb where id=@v and time2 is not null", id) + "|" + Q("select state from fb where id=@v", id));

        b.PostBack("admin/news/fb.aspx", list, new() { ["s_mc"] = "text " + u, [RowBox(list, id)] = "on", ["Button1"] = "删除选中" });
        Gone("fb", id);
    }

    [Fact]
    public void HotKeywordsAddEditDelete()
    {
        var b = site.AdminBrowser();
        var page = b.Submit("admin/news/helpclass.aspx", new() { ["s_mc"] = "k" + u, ["Button4"] = "添加" });
        var id = Id("select id from soso where title=@v", "k" + u);
        // Row ids are collected in grid order because the Edit$ argument takes the row's index on
        // the page, not its id.
        var ids = Regex.Matches(page, "inf_Id[^>]*>(\\d+)<").Select(m => m.Groups[1].Value).ToList();
        page = b.PostBack("admin/news/helpclass.aspx", page, new() { ["__EVENTTARGET"] = "GridView1", ["__EVENTARGUMENT"] = "Edit$" + ids.IndexOf(id + "") });
        // In edit mode, the update link's postback target and the textbox whose name ends in $mc
        // are both read from the page just returned.
        page = b.PostBack("admin/news/helpclass.aspx", page, new() { ["__EVENTTARGET"] = Find(page, "__doPostBack\\(&#39;(GridView1[^&]*)&#39;,&#39;&#39;\\)\">更新"), [Find(page, "name=\"([^\"]*\\$mc)\"")] = "k2" + u });
        Assert.Equal("k2" + u, Q("select title from soso where id=@v", id));
        // The row checkbox is the gcheck input right after the span holding this id, and
        // LinkButton1 deletes the ticked rows.
        b.PostBack("admin/news/helpclass.aspx", page, new() { ["__EVENTTARGET"] = "LinkButton1", [Find(page, ">" + id + "</span></td><td><input[^>]*name=\"([^\"]*gcheck)\"")] = "on" });
        Gone("soso", id);
    }

    [Fact]
    public void BannerAdUploadSaveShowPauseDelete()
    {
        var b = site.AdminBrowser();
        // The upper-case extension is sent on purpose: the next line expects a stored path ending
        // in lower-case .jpg under /attached/ad/.
        var page = Upload(b, "admin/5/adedit.aspx", b.Get("admin/5/adedit.aspx"), "ad.JPG", 1000);
        var logo = Find(page, "value=\"(/attached/ad/[^\"]+\\.jpg)\"");
        Assert.True(File.Exists(Path.Combine(site.Web, logo.TrimStart('/'))));
        var fields = new Dictionary<string, string> { ["s_lb"] = "0", ["s_mc"] = "ad" + u, ["s_url"] = "http://x/" + u, ["s_logo"] = logo, ["btn_ok"] = "保存" };
        Assert.Contains("添加广告成功", b.PostBack("admin/5/adedit.aspx", page, fields));
        var id = Id("select id from ad where s_mc=@v", "ad" + u);
        Assert.Contains("http://x/" + u, b.Get("aspx/mbindex.aspx"));

        // Setting p1 on the same fields must switch state to 0, which takes the ad off the home
        // page.
        fields["p1"] = "on";
        Assert.Contains("编辑广告成功", Save(b, "admin/5/adedit.aspx?Id=" + id, fields));
        Assert.Equal("0", Q("select state from ad where id=@v", id));
        Assert.DoesNotContain("http://x/" + u, b.Get("aspx/mbindex.aspx"));
        // The admanage page is posted with this id in cplb and btn_del as the event target.
        b.Submit("admin/5/admanage.aspx", new() { ["cplb"] = id + "", ["__EVENTTARGET"] = "btn_del" });
        Gone("ad", id);
    }

    [Theory]
    [InlineData("admin/5/adedit.aspx")]
    [InlineData("admin/5/indexedit.aspx")]
    [InlineData("admin/system/indexada.aspx?lb=a")]
    [InlineData("admin/system/indexadb.aspx?lb=c")]
    public void UploadsTakeJpgOrGifUpTo500KB(string path)
    {
        var b = site.AdminBrowser();
        var page = b.Get(path);
        var dir = Path.Combine(site.Web, "attached", "ad");
        // The file count is taken before the failed uploads, so the assert after them proves that
        // no refused file was written.
        var files = Directory.GetFiles(dir).Length;
        Assert.Contains("上传的文件格式错误", Upload(b, path, page, "a.png", 100));
        // The limit is 500 KB, 500 × 1024 = 512000 bytes: 512001 bytes must be refused, and the
        // gif of exactly 512000 bytes below must be accepted.
        Assert.Contains("文件超过最大限制", Upload(b, path, page, "a.jpg", 512001));
        Assert.Contains("请选择您本地上的图片", b.PostBack(path, page, new() { ["BTN_UPFILE"] = "上传" }));
        Assert.Equal(files, Directory.GetFiles(dir).Length);
        // An accepted upload is stored under a numeric name that keeps the lower-case extension.
        Assert.Matches("value=\"/attached/ad/\\d+\\.gif\"", Upload(b, path, page, "a.gif", 512000));
    }

    [Fact]
    public void HomeSlotsShowOnTheOverviewAndTheHomePage()
    {
        // The product's logo abc.jpg must come back on the slot-d page as a path under
        // attached/image/158_126.
        site.Sql("insert into cp(s_mc,s_lb,s_logo,s_jg) values(@v,1,'abc.jpg',99)", ("@v", "cp" + u));
        var pid = Id("select id from cp where s_mc=@v", "cp" + u);
        var b = site.AdminBrowser();
        Assert.Contains("编辑广告成功", Save(b, "admin/system/indexada.aspx?lb=b", new() { ["s_url"] = "http://b/" + u, ["s_logo"] = "/attached/ad/b" + u + ".jpg" }));
        // In slot d the url field holds the product id rather than a link; the home page must then
        // link to that product's details.
        Assert.Contains("编辑广告成功", Save(b, "admin/system/indexadb.aspx?lb=d", new() { ["s_url"] = pid + "", ["s_logo"] = "/attached/ad/d" + u + ".jpg" }));
        // Both slots are columns of the single indexad row with id 1, not rows of their own.
        Assert.Equal(["http://b/" + u, "/attached/ad/b" + u + ".jpg", pid + "", "/attached/ad/d" + u + ".jpg"], site.Sql("select burl, blogo, dpid, dlogo from indexad where id=1").Rows[0].ItemArray);
        Assert.Contains(pid + ",../attached/image/158_126/abc.jpg,cp" + u, b.Get("admin/system/indexadb.aspx?lb=d"));
        var overview = b.Get("admin/system/indexad.aspx");
        Assert.Contains("http://b/" + u, overview);
        Assert.Contains("d" + u + ".jpg", overview);
        var home = b.Get("aspx/mbindex.aspx");
        Assert.Contains("b" + u + ".jpg", home);
        Assert.Contains("details.aspx?Id=" + pid + "\"", home);
    }

    [Fact]
    public void HomeBlocksAddEditShowDelete()
    {
        site.Sql("insert into cpc(upid,name,sort,depth) values(0,@v,99,1)", ("@v", "cat" + u));
        var cat = Id("select id from cpc where name=@v", "cat" + u);
        var b = site.AdminBrowser();
        Assert.Contains("添加广告成功", Save(b, "admin/5/indexedit.aspx", new() { ["s_lb"] = cat + "", ["s_mc"] = "blk" + u, ["sort"] = "7", ["s_ys"] = "red", ["s_logo"] = "/attached/ad/x.jpg" }));
        var id = Id("select id from indexlb where s_mc=@v", "blk" + u);
        Assert.Contains("blk" + u, b.Get("aspx/mbindex.aspx"));
        Assert.Contains("编辑广告成功", Save(b, "admin/5/indexedit.aspx?Id=" + id, new() { ["s_lb"] = cat + "", ["s_mc"] = "blk2" + u, ["sort"] = "8", ["s_ys"] = "blue", ["s_logo"] = "/attached/ad/y.jpg" }));
        // Values are compared as strings because sort and s_lb may come back as numbers.
        Assert.Equal([cat + "", "8", "blue", "/attached/ad/y.jpg"], site.Sql("select s_lb, sort, s_ys, s_logo from indexlb where id=@v", ("@v", id)).Rows[0].ItemArray.Select(v => v + ""));
        b.Submit("admin/5/indexmanage.aspx", new() { ["cplb"] = id + "", ["btn_del"] = "删除选中" });
        Gone("indexlb", id);
    }

    [Fact]
    public void FriendLinkAddApproveEditDelete()
    {
        var b = site.AdminBrowser();
        var fields = new Dictionary<string, string> { ["LB"] = "0", ["MC"] = "l" + u, ["URL"] = "http://l/", ["LOGO"] = "", ["NAME"] = "n", ["EMAIL"] = "e@x", ["DETAILS"] = "d", ["sort"] = "3", ["STATE"] = "0", ["s_p1"] = "0" };
        Assert.Contains("添加友情链接成功", Save(b, "admin/system/ledit.aspx", fields));
        var id = Id("select id from link where s_mc=@v", "l" + u);
        // The link is saved with STATE "0", so it starts unapproved until Button2 approves the
        // ticked row.
        Assert.Equal("0", Q("select state from link where id=@v", id));
        var list = b.Get("admin/system/lmanage.aspx");
        // The list must show the type label for LB 0 next to the link name; the edit below
        // switches it to type 1.
        Assert.Contains("<td>文字链接</td><td>l" + u, list);
        b.PostBack("admin/system/lmanage.aspx", list, new() { [RowBox(list, id)] = "on", ["Button2"] = "审核通过" });
        Assert.Equal("1", Q("select state from link where id=@v", id));

        fields["LB"] = "1";
        Assert.Contains("更新友情链接成功", Save(b, "admin/system/ledit.aspx?Id=" + id, fields));
        Assert.Equal("1", Q("select s_lb from link where id=@v", id));
        list = b.Get("admin/system/lmanage.aspx");
        b.PostBack("admin/system/lmanage.aspx", list, new() { [RowBox(list, id)] = "on", ["Button1"] = "删除选中" });
        Gone("link", id);
    }

    [Fact]
    public void ServiceContactAddEditDelete()
    {
        var b = site.AdminBrowser();
        Assert.Contains("添加在线客服成功", Save(b, "admin/5/kefus.aspx", new() { ["s_lb"] = "0", ["s_mc"] = "kf" + u, ["s_details"] = "10001" }));
        var id = Id("select id from kefu where s_mc=@v", "kf" + u);
        // Type 0 must be listed with the QQ label. The edit to type 1 must show the other label
        // with the new details.
        Assert.Contains("<td>QQ</td><td>kf" + u, b.Get("admin/5/kefu.aspx"));
        Assert.Contains("更新在线客服成功", Save(b, "admin/5/kefus.aspx?Id=" + id, new() { ["s_lb"] = "1", ["s_mc"] = "kf" + u, ["s_details"] = "ww" }));
        var list = b.Get("admin/5/kefu.aspx");
        Assert.Contains("<td>阿里旺旺</td><td>kf" + u + "</td><td>ww</td>", list);
        b.PostBack("admin/5/kefu.aspx", list, new() { [RowBox(list, id)] = "on", ["btn_del"] = "删除选中" });
        Gone("kefu", id);
    }

    [Fact]
    public void PictureCategoryAddRenameAndDeleteWithItsPictures()
    {
        var b = site.AdminBrowser();
        Assert.Contains("编辑成功", Save(b, "admin/base/pedit.aspx", new() { ["s_mc"] = "pc" + u }));
        var id = Id("select id from picc where s_mc=@v", "pc" + u);
        // Two pictures are placed in the category so the tree delete below can be checked to
        // remove them with it.
        site.Sql("insert into pic(s_lb) values(@v); insert into pic(s_lb) values(@v)", ("@v", id));
        var edit = Tree(b, "admin/base/pmanage.aspx", "Btn_Edit", "pc" + u);
        Assert.Contains("value=\"pc" + u + "\"", edit);
        // Posts the edit form returned by the tree's edit button, not a freshly fetched page.
        b.PostBack("admin/base/pedit.aspx?Id=" + id, edit, new() { ["s_mc"] = "pc2" + u, ["btn_ok"] = "保存" });
        Assert.Equal("pc2" + u, Q("select s_mc from picc where id=@v", id));

        Assert.Contains("完成删除操作", Tree(b, "admin/base/pmanage.aspx", "Btn_Del", "pc2" + u));
        Gone("picc", id);
        Assert.Null(Q("select id from pic where s_lb=@v", id));
    }
}
