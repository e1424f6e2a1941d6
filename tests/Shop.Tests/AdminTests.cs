/*
 * Drives the shop's back office end to end through HTTP and checks each result against the
 * database or the files on disk. Every test signs in through site.AdminBrowser, fills or replays
 * WebForms postbacks with Submit, PostBack and hand-built field dictionaries, then reads the
 * outcome with the small SQL helpers Insert, Val and Row. All rows a test creates carry the random
 * suffix n, so tests can share one site, and Dispose removes the products. Tests that change
 * site-wide settings put the old values back in a finally block or by direct SQL.
 */
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Shop.Tests;

/// <summary>Back office, part 1: frame, products, categories, packages, orders, members, settings.</summary>
[Collection("site")]
public class AdminTests(Site site) : IDisposable
{
    /// <summary>
    /// The whole body an admin page returns without a session; tests compare with Assert.Equal, so
    /// any extra markup in that reply fails them.
    /// </summary>
    const string NoLogin = "您登录时间过长或尚未登录;";
    /// <summary>
    /// Six hex characters from a fresh Guid, appended to every name a test inserts; searches,
    /// regexes and the cleanup in Dispose all key on it.
    /// </summary>
    readonly string n = Guid.NewGuid().ToString("N")[..6];

    /// <summary>
    /// Returns the new row's id as a string, ready to splice into URLs and SQL.
    /// </summary>
    string Insert(string sql, params (string, object)[] p) => site.Insert(sql, p).ToString();

    /// <summary>
    /// A null scalar comes back as null, which the tests read as "no such row" after a delete.
    /// </summary>
    string Val(string sql, params (string, object)[] p) => site.Scalar(sql, p)?.ToString();

    /// <summary>
    /// Joins the first row's columns with '|' using the invariant culture, so 0.8 prints as "0.8";
    /// it throws when the query returns no rows.
    /// </summary>
    string Row(string sql, params (string, object)[] p) =>
        string.Join("|", site.Sql(sql, p).Rows[0].ItemArray.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)));



    // the DataGrid check box in the row whose first cell is id
    static string Box(string page, string id) =>
        Regex.Match(page, "<tr>\\s*<td>" + id + "</td>(?:(?!</tr>).)*?name=\"(data1\\$ctl\\d+\\$CheckBox1)\"", RegexOptions.Singleline).Groups[1].Value;

    /// <summary>
    /// Returns capture group 1 of every match in page order, so tests can assert on list order as
    /// well as count.
    /// </summary>
    static string[] Cells(string page, string pattern) => Regex.Matches(page, pattern).Select(m => m.Groups[1].Value).ToArray();

    /// <summary>
    /// The bytes sent as the content of every uploaded file.
    /// </summary>
    static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");

    /// <summary>
    /// Builds the upload page's postback by hand as multipart data, because the shared browser
    /// helpers only post plain fields.
    /// </summary>
    string Upload(Browser b, string file)
    {
        var form = new MultipartFormDataContent();
        // Removes the Content-Type that StringContent adds by default and writes the
        // Content-Disposition directly, so each text part looks like a plain browser form field.
        void Part(HttpContent c, string disposition) { c.Headers.Remove("Content-Type"); c.Headers.Add("Content-Disposition", "form-data; " + disposition); form.Add(c); }
        // Replays every hidden input of a fresh GET, HTML-decoded, so the page accepts the post as
        // its own postback.
        foreach (Match m in Regex.Matches(b.Get("admin/pic/upload.aspx"), "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            Part(new StringContent(WebUtility.HtmlDecode(m.Groups[2].Value)), $"name=\"{m.Groups[1].Value}\"");
        // Naming the submit button tells the page which click handler to run.
        Part(new StringContent("上传"), "name=\"BTN_UPFILE\"");
        // Only the file name varies between calls; the .txt name is refused by the page while .png
        // is accepted.
        Part(new ByteArrayContent(Png), $"name=\"File1\"; filename=\"{file}\"");
        // Shares the browser's cookie container so the admin session cookie goes with the post.
        using var http = new HttpClient(new HttpClientHandler { CookieContainer = b.Cookies });
        return http.PostAsync(site.Url + "admin/pic/upload.aspx", form).Result.Content.ReadAsStringAsync().Result;
    }

    /// <summary>
    /// Pulls the image URL from the addPhoto('...') call in the reply; a failed upload yields an
    /// empty string rather than throwing.
    /// </summary>
    string UploadedUrl(Browser b) => Regex.Match(Upload(b, "a.png"), "addPhoto\\('([^']*)'\\)").Groups[1].Value;

    [Fact]
    public void LoginFrameMenuAndLogout()
    {
        var b = site.Browser();
        // A wrong password keeps the login page and shows the error text.
        Assert.Contains("帐号或密码错误", b.Submit("admin/login.aspx", new() { ["txtUid"] = site.Admin, ["txtPwd"] = "wrong", ["Button1"] = "登录" }));
        // Before login every admin page, including the frame and menu, answers with exactly
        // NoLogin.
        foreach (var p in new[] { "95shop", "left", "shop/omanage", "system/config" }) Assert.Equal(NoLogin, b.Get("admin/" + p + ".aspx"));
        Assert.Equal("utf-8", b.Raw("admin/left.aspx").Content.Headers.ContentType.CharSet);
        // Signs in on the same browser, so the following GETs carry its cookies.
        site.AdminBrowser(b: b);
        var frame = b.Get("admin/95shop.aspx");
        foreach (var f in new[] { "top.aspx", "left.aspx", "system/default.aspx" }) Assert.Contains("src=\"" + f + "\"", frame);
        var menu = b.Get("admin/left.aspx");
        var admin = Path.Combine(site.Web, "admin");
        // Every .aspx under the admin folder must appear as a menu link ending in a quote or a
        // query string, so a new admin page without a menu entry fails this test.
        foreach (var p in Directory.GetFiles(admin, "*.aspx", SearchOption.AllDirectories))
            Assert.Matches("href=\"" + Path.GetRelativePath(admin, p) + "[\"?]", menu);
        Assert.Contains("company/cedit.aspx?Id=", menu);
        // Logging out redirects to the login page and ends the session, which the final NoLogin
        // check proves.
        b.Get("admin/exit.aspx");
        Assert.EndsWith("admin/login.aspx", b.LastUrl);
        Assert.Equal(NoLogin, b.Get("admin/left.aspx"));
    }

    [Fact]
    public void AdminAccountsAndOwnPassword()
    {
        var b = site.AdminBrowser();
        var f = new Dictionary<string, string> { ["s_mc"] = "op" + n, ["s_mm"] = "", ["s_lb"] = "0", ["s_ip"] = "", ["btn_ok"] = "保存" };
        // Adding an account with an empty password is refused and no row is written.
        Assert.Contains("添加管理员须填写密码", b.Submit("admin/system/uedit.aspx", f));
        Assert.Null(Val("select id from gl where s_mc=@n", ("@n", "op" + n)));
        f["s_mm"] = "p1";
        b.Submit("admin/system/uedit.aspx", f);
        // The password is stored as an MD5 hash, and the id found here is used for the rest of the
        // test.
        var id = Val("select id from gl where s_mc=@n and s_mm=@p and s_lb='0'", ("@n", "op" + n), ("@p", Site.Md5("p1")));
        var list = b.Get("admin/system/umanage.aspx");
        Assert.Contains("href=\"uEdit.aspx?Id=" + id + "\"", list);
        // The built-in admin row (id 1) must have no postback delete link.
        Assert.DoesNotMatch("<td>1</td><td>" + site.Admin + "</td>.*__doPostBack", list);

        var own = site.AdminBrowser("op" + n, "p1");
        string Change(string old) => own.Submit("admin/system/pwdedit.aspx", new() { ["pwd1"] = old, ["pwd2"] = "p2", ["pwd3"] = "p2", ["btn_ok"] = "修改" });
        Assert.Contains("旧密码不正确", Change("bad"));
        // A failed change leaves the stored hash untouched.
        Assert.Equal(Site.Md5("p1"), Val("select s_mm from gl where id=" + id));
        Assert.Contains("密码更改成功", Change("p1"));

        (f["s_mm"], f["s_lb"]) = ("", "1");
        // Editing with an empty password keeps the current one, here p2 set by the account itself,
        // while the level changes to 1.
        b.Submit("admin/system/uEdit.aspx?Id=" + id, f);
        Assert.Equal("1|" + Site.Md5("p2"), Row("select s_lb,s_mm from gl where id=" + id));
        list = b.Get("admin/system/umanage.aspx");
        // Takes the postback target from the first __doPostBack after this account's row; quotes
        // are encoded as &#39; in the markup.
        var del = Regex.Match(list, "<td>" + id + "</td><td>op" + n + "</td>.*?__doPostBack\\(&#39;([^&]*)&#39;").Groups[1].Value;
        b.PostBack("admin/system/umanage.aspx", list, new() { ["__EVENTTARGET"] = del });
        Assert.Null(Val("select id from gl where id=" + id));
    }

    [Fact]
    public void SiteSettingsChangeTheFreightAtOnce()
    {
        var b = site.AdminBrowser();
        var page = b.Get("admin/system/config.aspx");
        // Collects every text box with its current value, so the post resubmits all settings
        // unchanged except the three set below.
        var f = Regex.Matches(page, "<input type=\"text\" value=\"([^\"]*)\" name=\"([^\"]*)\"").ToDictionary(m => m.Groups[2].Value, m => WebUtility.HtmlDecode(m.Groups[1].Value));
        f["txt10"] = WebUtility.HtmlDecode(Regex.Match(page, "<textarea[^>]*>([^<]*)<").Groups[1].Value);
        f["url"] = WebUtility.HtmlDecode(Regex.Match(page, "name=\"url\" id=\"url\" type=\"text\" value=\"([^\"]*)\"").Groups[1].Value);
        // Checked boxes must be posted as "on", or saving would clear them.
        foreach (var c in Cells(page, "name=\"(\\w+)\" checked=\"checked\"")) f[c] = "on";
        // Keeps the old freight, keywords and logo so the finally block can restore them for the
        // other tests.
        var (freight, keys, logo) = (f["txt11"], f["txt8"], f["url"]);
        (f["txt11"], f["txt8"], f["url"]) = ("13", "kw" + n, "/images/logo" + n + ".gif");
        f["btn_ok"] = "保存";
        try
        {
            Assert.Contains("设置成功", b.PostBack("admin/system/config.aspx", page, f));
            // The freight is written to attached/web.xml as the yunfei element.
            Assert.Contains("<yunfei>13</yunfei>", File.ReadAllText(Path.Combine(site.Web, "attached", "web.xml")));
            var home = site.Browser().Get("aspx/mbindex.aspx");
            Assert.Contains("<meta name=\"keywords\" content=\"kw" + n + "\" />", home);
            Assert.Contains("<img src=\"/images/logo" + n + ".gif\" />", home);
            // The product's own s_fre is 20, but the cart is expected to show the site-wide 13
            // just saved.
            var pid = Insert("insert into cp(s_mc,s_lb,s_logo,s_jg,s_fre) values(@n,0,'x',5,20)", ("@n", "fr" + n));
            var shopper = site.Browser();
            shopper.Get("cart/buy.aspx?productId=" + pid + "&qty=1");
            Assert.Contains("运费(13)", shopper.Get("cart/default.aspx"));
        }
        finally
        {
            (f["txt11"], f["txt8"], f["url"]) = (freight, keys, logo);
            b.Submit("admin/system/config.aspx", f);
        }
    }

    [Fact]
    public void PaymentAccountsLevelsAndStaticHomePage()
    {
        var b = site.AdminBrowser();
        // Posts the existing key back unchanged so only BankId and the empty partner change.
        var key = Val("select BankKey from bank where id=2");
        // Firing the row's first command switches grid row ctl02 into edit mode before the values
        // are posted.
        var page = b.Submit("admin/system/banktype.aspx", new() { ["__EVENTTARGET"] = "RichData1$ctl02$ctl00" });
        b.PostBack("admin/system/banktype.aspx", page, new() { ["__EVENTTARGET"] = "RichData1$ctl02$ctl00", ["RichData1$ctl02$BankId"] = "m" + n, ["RichData1$ctl02$BankKey"] = key, ["RichData1$ctl02$BankPartner"] = "" });
        // An empty partner is stored as an empty string, which gives the trailing '|'.
        Assert.Equal("m" + n + "|" + key + "|", Row("select BankId,BankKey,BankPartner from bank where id=2"));

        var old = Row("select name,zk from ul where id=4").Split('|');
        page = b.Submit("admin/system/ulManage.aspx", new() { ["__EVENTTARGET"] = "RichData1$ctl04$ctl00" });
        b.PostBack("admin/system/ulManage.aspx", page, new() { ["__EVENTTARGET"] = "RichData1$ctl04$ctl04", ["RichData1$ctl04$ctl00"] = "L" + n, ["RichData1$ctl04$ctl02"] = "0.8" });
        Assert.Equal("L" + n + "|0.8", Row("select name,zk from ul where id=4"));
        // Level 4 is put back by SQL; its old zk was printed with the invariant culture, so it is
        // parsed the same way.
        site.Sql("update ul set name=@a, zk=@z where id=4", ("@a", old[0]), ("@z", double.Parse(old[1], CultureInfo.InvariantCulture)));

        Assert.Contains("已成生首页静态化", b.Get("admin/system/createIndexHtml.aspx"));
        // The static home page is written to index.html in the web root.
        Assert.Contains("<title>", File.ReadAllText(Path.Combine(site.Web, "index.html")));
    }

    [Fact]
    public void PhotoUploadMakesThumbnailsAndPicdelRemovesThem()
    {
        var b = site.AdminBrowser();
        Assert.Contains("上传的文件格式错误", Upload(b, "a.txt"));
        var url = UploadedUrl(b);
        // The file name is everything after the last '/', and the URL must point at
        // attached/image.
        var name = url[(url.LastIndexOf('/') + 1)..];
        Assert.Equal(site.Url + "attached/image/" + name, url);
        // The generated file name is always 23 characters long; AddAndEditProduct relies on this
        // with url[^23..].
        Assert.Equal(23, name.Length);
        var dir = Path.Combine(site.Web, "attached", "image");
        Assert.True(File.Exists(Path.Combine(dir, name)));
        // Each thumbnail folder is named width_height.
        foreach (var size in new[] { "78_62", "158_126", "188_150", "230_184", "260_208" })
        {
            var png = File.ReadAllBytes(Path.Combine(dir, size, name));
            // PNG stores width at bytes 16–19 and height at 20–23 as big-endian values; the low
            // two bytes suffice below 65536, e.g. 0,78 and 0,62 give "78_62".
            Assert.Equal(size, (png[18] * 256 + png[19]) + "_" + (png[22] * 256 + png[23]));
        }
        // picdel takes the full URL, answers "true", and removes the thumbnails as well.
        Assert.Equal("true", b.Get("admin/pic/picdel.aspx?Path=" + url));
        Assert.False(File.Exists(Path.Combine(dir, "78_62", name)));
    }

    /// <summary>
    /// A complete valid product form; lb is the category id, and the name carries n so Dispose
    /// removes the product.
    /// </summary>
    Dictionary<string, string> ProductForm(string lb, string photo) => new()
    {
        ["s_mc"] = "p" + n, ["taobao"] = "", ["dropAddPurview"] = lb, ["s_dw"] = "250", ["s_zl"] = "一级", ["photo"] = photo, ["s_sl"] = "100",
        ["s_jg1"] = "30", ["s_jg"] = "25.5", ["ms"] = "0", ["msj"] = "0", ["mssj"] = "2030-1-1", ["score"] = "0", ["scores"] = "0", ["p1"] = "1", ["s_fre"] = "on",
        ["kzname"] = "包装", ["kzvalue"] = "0,简装|10,礼盒", ["hits"] = "3", ["s_details"] = "<p>好</p>", ["btn_ok"] = "保存",
    };

    /// <summary>Tests share one site: remove the products this test made, so the editor's trial cap is not reached.</summary>
    public void Dispose() => site.Sql("delete from cp where s_mc like @n", ("@n", "%" + n + "%"));

    [Fact]
    public void ProductEditorKeepsItsTrialCap()
    {
        var b = site.AdminBrowser();
        // Fills the product table up to 50 rows with names carrying n; if 50 or more already
        // exist, nothing is added.
        for (var i = Convert.ToInt32(Val("select count(id) from cp")); i < 50; i++)
            site.Sql("insert into cp(s_mc,s_lb,s_logo,s_jg) values(@n,0,'x',5)", ("@n", "cap" + n + i));
        // At the cap the editor refuses the save and shows the trial message, so the count stays
        // at 50.
        Assert.Contains("试用版最多只能发布30件商品", b.Submit("admin/shop/cpedit.aspx", ProductForm("0", UploadedUrl(b))));
        Assert.Equal("50", Val("select count(id) from cp"));
    }

    [Fact]
    public void AddAndEditProduct()
    {
        var b = site.AdminBrowser();
        var lb = Insert("insert into cpc(upid,name,sort,depth) values(0,@n,0,1)", ("@n", "c" + n));
        var url = UploadedUrl(b);
        var f = ProductForm(lb, url);
        Assert.Contains("添加商品成功", b.Submit("admin/shop/cpedit.aspx", f));
        var id = Val("select id from cp where s_mc=@n", ("@n", "p" + n));
        // Stores only the file name (the last 23 characters of the URL) as s_logo, and s_fre reads
        // 0 with the box ticked.
        Assert.Equal(lb + "|250|一级|" + url[^23..] + "|0|25.5|1|0,简装|10,礼盒", Row("select s_lb,s_dw,s_zl,s_logo,s_fre,s_jg,s_ck,kzvalue from cp where id=" + id));
        var page = b.Get("admin/shop/cpedit.aspx?Id=" + id);
        // The editor shows the price with two decimals.
        Assert.Contains("value=\"25.50\" name=\"s_jg\"", page);
        Assert.Contains("name=\"photo\" type=\"hidden\" id=\"inp0\" value=\"" + url + "\"", page);
        f["s_jg"] = "20";
        f.Remove("s_fre");
        // Unticking s_fre and lowering the price must update in place.
        Assert.Contains("更改商品成功", b.PostBack("admin/shop/cpedit.aspx?Id=" + id, page, f));
        // Grouping with count(id) = 1 proves the edit changed the row instead of adding a second
        // one.
        Assert.Equal("20|20|1", Row("select s_jg,s_fre,count(id) from cp where s_mc=@n group by s_jg,s_fre", ("@n", "p" + n)));
    }

    [Fact]
    public void ProductListsFilterPageUnlistApproveDelete()
    {
        var b = site.AdminBrowser();
        var top = Insert("insert into cpc(upid,name,sort,depth) values(0,@n,0,1)", ("@n", "t" + n));
        var sub = Insert("insert into cpc(upid,name,sort,depth) values(@u,@n,0,2)", ("@u", top), ("@n", "s" + n));
        // Twelve products in the subcategory plus one outside it; the \d+ patterns below never
        // match the "other" name.
        for (var i = 0; i < 12; i++) site.Sql("insert into cp(s_mc,s_lb,s_logo,s_jg) values(@n,@l,'x',5)", ("@n", "q" + n + i.ToString("00")), ("@l", sub));
        site.Sql("insert into cp(s_mc,s_lb,s_logo,s_jg) values(@n,0,'x',5)", ("@n", "q" + n + "other"));
        var f = new Dictionary<string, string> { ["s_lb"] = top, ["s_mc"] = "q" + n, ["Button1"] = "搜索" };
        var list = b.Submit("admin/shop/cpmanage.aspx", f);
        // Filtering by the top category includes products of its subcategory; the first page holds
        // 10 of the 12.
        Assert.Equal(10, Cells(list, "<td>(q" + n + "\\d+)</td>").Length);
        f.Remove("Button1");
        f["__EVENTTARGET"] = "Pager1";
        // Page 2 holds the remaining two, listed newest first, so 01 comes before 00.
        f["__EVENTARGUMENT"] = "2";
        list = b.PostBack("admin/shop/cpmanage.aspx", list, f);
        Assert.Equal(new[] { "q" + n + "01", "q" + n + "00" }, Cells(list, "<td>(q" + n + "\\w+)</td>"));
        var ids = Cells(list, "name=\"select1\" value=\"(\\d+)\"");
        // On the main list, plstj=1 unlists the ticked products by setting s_ck to 0.
        b.PostBack("admin/shop/cpmanage.aspx", list, new() { ["s_lb"] = top, ["select1"] = string.Join(",", ids), ["plstj"] = "1", ["btn_ok"] = "执行" });
        Assert.Equal("0|0", Row("select min(s_ck),max(s_ck) from cp where id in (" + string.Join(",", ids) + ")"));
        var off = b.Submit("admin/shop/cpmanages.aspx", new() { ["s_lb"] = sub, ["Button1"] = "搜索" });
        // Only the two unlisted products appear on the unlisted page.
        Assert.Equal(2, Cells(off, "<td>(q" + n + "\\d+)</td>").Length);
        // On this page plstj=1 lists a product again (s_ck back to 1), while plstj=0 below deletes
        // it.
        off = b.PostBack("admin/shop/cpmanages.aspx", off, new() { ["s_lb"] = sub, ["select1"] = ids[0], ["plstj"] = "1", ["btn_ok"] = "执行" });
        b.PostBack("admin/shop/cpmanages.aspx", off, new() { ["s_lb"] = sub, ["select1"] = ids[1], ["plstj"] = "0", ["btn_ok"] = "执行" });
        Assert.Equal("1", Val("select s_ck from cp where id=" + ids[0]));
        Assert.Null(Val("select id from cp where id=" + ids[1]));
    }

    [Fact]
    public void ProductPickerInDialog()
    {
        var b = site.AdminBrowser();
        foreach (var (name, score, ms) in new[] { ("normal", "0", "0"), ("points", "1", "0"), ("sale", "0", "1") })
            site.Sql("insert into cp(s_mc,s_lb,s_logo,s_jg,score,ms) values(@n,0,'x',7,@s,@m)", ("@n", "k" + n + name), ("@s", score), ("@m", ms));
        Assert.Contains("<iframe src=\"productselect.aspx?Id=0\"", b.Get("admin/shop/dialog.aspx?lb=0&Id=0"));
        var f = new Dictionary<string, string> { ["s_lb"] = "0", ["s_mc"] = "k" + n, ["Button1"] = "搜索" };
        // Picker mode 0 hides the points product and lists the sale product first.
        Assert.Equal(new[] { "k" + n + "sale", "k" + n + "normal" }, Cells(b.Submit("admin/shop/productselect.aspx?Id=0", f), "<td>(k" + n + "\\w+)</td>"));
        var sale = Val("select id from cp where s_mc=@n", ("@n", "k" + n + "sale"));
        // Mode 1 lists only the sale product; data-v joins id, the 158_126 thumbnail path, name
        // and the price with two decimals.
        Assert.Equal(new[] { sale + ",../attached/image/158_126/x,k" + n + "sale,7.00" }, Cells(b.Submit("admin/shop/productselect.aspx?Id=1", f), "data-v=\"([^\"]*)\""));
    }

    [Fact]
    public void CategoryTreeEditAndDelete()
    {
        var b = site.AdminBrowser();
        // s_lb is "parentId|depth" of the parent; "0|0" creates a top category at depth 1.
        b.Submit("admin/base/cpedit.aspx", new() { ["s_lb"] = "0|0", ["s_mc"] = "T" + n, ["sort"] = "1", ["btn_ok"] = "保存" });
        var top = Val("select id from cpc where name=@n and upid=0 and depth=1", ("@n", "T" + n));
        b.Submit("admin/base/cpedit.aspx", new() { ["s_lb"] = top + "|1", ["s_mc"] = "S" + n, ["sort"] = "1", ["btn_ok"] = "保存" });
        var sub = Val("select id from cpc where name=@n and upid=@u and depth=2", ("@n", "S" + n), ("@u", top));
        // The edit page preselects the parent option.
        Assert.Contains("selected=\"selected\" value=\"" + top + "|1\"", b.Get("admin/base/cpedit.aspx?Id=" + sub));
        b.Submit("admin/base/cpedit.aspx?Id=" + sub, new() { ["s_lb"] = top + "|1", ["s_mc"] = "S2" + n, ["sort"] = "2", ["btn_ok"] = "保存" });
        Assert.Equal("S2" + n, Val("select name from cpc where id=" + sub));
        var pid = Insert("insert into cp(s_mc,s_lb,s_logo,s_jg) values(@n,@l,'x',5)", ("@n", "c" + n), ("@l", sub));
        var tree = b.Get("admin/base/cpmanage.aspx");
        // Finds the tree check box beside the link to CpEdit for this id, ticks it and posts with
        // the given button.
        string Tick(string button, string id) => b.PostBack("admin/base/cpmanage.aspx", tree, new() { ["__EVENTTARGET"] = button,
            [Regex.Match(tree, "name=\"(YangTreeView1_cs_[\\d_]+)\" type=\"checkbox\" /><a [^>]*href=\"CpEdit.aspx\\?Id=" + id + "\"").Groups[1].Value] = "on" });
        Tick("Btn_Edit", sub);
        Assert.EndsWith("CpEdit.aspx?Id=" + sub, b.LastUrl);
        // A category with children is refused with an alert and both rows stay.
        Assert.Contains("请确保该栏目下没有小栏目存在!');location.href='cpmanage.aspx'", Tick("Btn_Del", top));
        Assert.Equal("2", Val("select count(id) from cpc where id in (" + top + "," + sub + ")"));
        // Deleting a leaf category also deletes its products.
        Tick("Btn_Del", sub);
        Assert.Null(Val("select id from cpc where id=" + sub));
        Assert.Null(Val("select id from cp where id=" + pid));
    }

    [Fact]
    public void PackagesAddEditDelete()
    {
        var b = site.AdminBrowser();
        // pid and pjg are parallel comma lists of product ids and package prices.
        var f = new Dictionary<string, string> { ["s_mc"] = "tc" + n, ["pid"] = "1,2", ["pjg"] = "9,8", ["s_fre"] = "0", ["s_details"] = "d", ["btn_ok"] = "保存" };
        b.Submit("admin/shop/taoedit.aspx", f);
        var id = Val("select id from tc where s_mc=@n and pid='1,2' and pjg='9,8'", ("@n", "tc" + n));
        var page = b.Get("admin/shop/taoedit.aspx?Id=" + id);
        Assert.Contains("value=\"tc" + n + "\" name=\"s_mc\"", page);
        // The editor renders each pid/pjg pair as its own input row.
        Assert.Contains("<input name=\"pid\" value=\"2\" /> 套餐价 <input name=\"pjg\" value=\"8\" />", page);
        (f["pid"], f["pjg"], f["s_fre"]) = ("3", "7", "5");
        Assert.Contains("更新套餐成功", b.PostBack("admin/shop/taoedit.aspx?Id=" + id, page, f));
        // count(id) = 1 shows the update did not insert a second package.
        Assert.Equal("3|7|5|1", Row("select pid,pjg,s_fre,count(id) from tc where s_mc=@n group by pid,pjg,s_fre", ("@n", "tc" + n)));
        var list = b.Get("admin/shop/taomanage.aspx");
        b.PostBack("admin/shop/taomanage.aspx", list, new() { [Box(list, id)] = "on", ["Button1"] = "删除选中" });
        Assert.Null(Val("select id from tc where id=" + id));
    }

    string Order(string uid, string state, string payment, double money, int points)
    {
        // Every order a test makes gets the same order number N+n, so one keyword search finds all
        // of them.
        var oid = Insert("insert into cpo(ono,uid,payment,state,moneys,oscore,otype) values(@o,@u,@p,@s,@m,@c,'0')",
            ("@o", "N" + n), ("@u", uid), ("@p", payment), ("@s", state), ("@m", money), ("@c", points));
        // Adds one order line whose price equals the order total; the order id is returned.
        site.Sql("insert into cpos(oid,pid,pname,psl,pjg,uid) values(@o,1,'x',1,@m,@u)", ("@o", oid), ("@m", money), ("@u", uid));
        return oid;
    }

    [Fact]
    public void OrderFiltersStateStepsAndCredits()
    {
        var b = site.AdminBrowser();
        // The member starts at level 1 with no money2 and no score, so the later credits are
        // exact.
        var uid = Insert("insert into u(username,email,ul,money2,score) values(@n,'a@b.c',1,0,0)", ("@n", "u" + n));
        var oid = Order(uid, "000", "支付宝", 1500, 30);
        var line = Val("select id from cpos where oid=" + oid);
        string Search(string q) => b.Submit("admin/shop/omanage.aspx" + q, new() { ["txtkey"] = "N" + n, ["Button1"] = "搜索" });
        // The order, in state 000, shows only under the matching state filter.
        Assert.Contains(">N" + n + "<", Search("?ty=0&Id=000"));
        Assert.DoesNotContain(">N" + n + "<", Search("?ty=0&Id=100"));
        Assert.DoesNotContain(">N" + n + "<", Search("?ty=1"));
        // Manual payment moves the order to state 100 and redirects to the list filtered on that
        // state.
        b.Submit("admin/shop/odetail.aspx?Id=" + oid, new() { ["moneys"] = "1500", ["Button1"] = "手工付款" });
        Assert.EndsWith("OManage.aspx?ty=0&Id=100", b.LastUrl);
        Assert.Equal("100|手工支付", Row("select state,payment from cpo where id=" + oid));
        Assert.Contains("fhMessageBox('1','" + oid + "')", b.Get("admin/shop/odetail.aspx?Id=" + oid));
        // Shipping moves the order to 110 and records the carrier and number; opening the page
        // again only returns the message.
        b.Submit("admin/shop/oedit.aspx?Id=" + oid, new() { ["kd_sj"] = "2030-1-1", ["kd_name"] = "SF", ["kd_no"] = "123", ["name"] = "k", ["Button1"] = "确认发货" });
        Assert.Equal("110|SF|123", Row("select state,fh_name,fh_no from cpo where id=" + oid));
        Assert.Equal("该订单已经发过货了", b.Get("admin/shop/oedit.aspx?Id=" + oid));
        // Per-line ratings are keyed by letter plus line id; the empty d is stored as the default
        // text.
        b.Submit("admin/shop/op.aspx?Id=" + oid, new() { ["a" + line] = "5", ["b" + line] = "4", ["c" + line] = "3", ["d" + line] = "", ["Button1"] = "确认收货并评价" });
        Assert.Equal("111", Val("select state from cpo where id=" + oid));
        Assert.Equal("5|4|3|默认好评", Row("select pa,pb,pc,pvalue from cpos where id=" + line));
        // Completion credits the total to money2 and the points to score, raises the level from 1
        // to 2 and logs +30.
        Assert.Equal("1500|30|2|+30", Row("select u.money2,u.score,u.ul,us.v from u,us where us.uid=u.id and u.id=" + uid));
        var open = Order(uid, "000", "支付宝", 10, 0);
        var list = Search("");
        Assert.Contains("href=\"odetail.aspx?Id=" + open + "\">处理", list);
        // Both orders are ticked for deletion; the asserts check that the completed one and its
        // lines are gone.
        b.PostBack("admin/shop/omanage.aspx", list, new() { ["txtkey"] = "N" + n, [Box(list, oid)] = "on", [Box(list, open)] = "on", ["Button2"] = "删除选中" });
        Assert.Null(Val("select id from cpo where id=" + oid));
        Assert.Null(Val("select id from cpos where oid=" + oid));
    }

    [Fact]
    public void OrderCompletionOnlyFromShippedAndNoCreditForPoints()
    {
        var b = site.AdminBrowser();
        var uid = Insert("insert into u(username,email,ul,money2,score) values(@n,'a@b.c',1,0,0)", ("@n", "v" + n));
        // A paid order in state 100 is not completed, and an order paid with points is completed
        // without credit.
        foreach (var (state, pay, want) in new[] { ("100", "支付宝", "100"), ("110", "积分兑换", "111") })
        {
            var oid = Order(uid, state, pay, 2000, 20);
            b.Submit("admin/shop/op.aspx?Id=" + oid, new() { ["Button1"] = "确认收货并评价" });
            Assert.Equal(want, Val("select state from cpo where id=" + oid));
        }
        // The member ends with no money2, no score and level 1.
        Assert.Equal("0|0|1", Row("select money2,score,ul from u where id=" + uid));
    }

    [Fact]
    public void MembersSearchApproveEditDelete()
    {
        var b = site.AdminBrowser();
        var uid = Insert("insert into u(username,email,state,ul) values(@n,@e,'0',1)", ("@n", "m" + n), ("@e", "m" + n + "@x.cn"));
        site.Sql("insert into udz(uid,name) values(@u,'a')", ("@u", uid));
        // Searches by the email column with a prefix that only this member matches.
        var f = new Dictionary<string, string> { ["dropAddPurview"] = "u.email", ["txtkey"] = "m" + n + "@", ["Button1"] = "搜索" };
        var found = b.Submit("admin/shop/umanage.aspx", f);
        Assert.Equal(new[] { "m" + n }, Cells(found, "<td>(m" + n + ")</td>"));
        f.Remove("Button1");
        f[Box(found, uid)] = "on";
        // new(f) copies the search fields and the tick into each postback, so every button acts on
        // the same filtered list.
        b.PostBack("admin/shop/umanage.aspx", found, new(f) { ["Button3"] = "审核选中" });
        Assert.Equal("1", Val("select state from u where id=" + uid));
        // Saves a new password as an MD5 hash and the province as dq1.
        b.Submit("admin/shop/uedit.aspx?Id=" + uid, new() { ["username"] = "m" + n, ["email"] = "m" + n + "@x.cn", ["state"] = "on", ["ul"] = "3", ["Money1"] = "88.5", ["score"] = "99",
            ["class1_chk"] = "on", ["password"] = "pw9", ["name"] = "n", ["sex"] = "女", ["cmbProvince"] = "浙江", ["btn_ok"] = "保存" });
        Assert.Equal("3|88.5|99|" + Site.Md5("pw9") + "|浙江", Row("select ul,money1,score,password,dq1 from u where id=" + uid));
        // Deleting a member also removes the member's udz rows.
        b.PostBack("admin/shop/umanage.aspx", found, new(f) { ["Button2"] = "删除选中" });
        Assert.Null(Val("select id from u where id=" + uid));
        Assert.Null(Val("select id from udz where uid=" + uid));
    }

    [Fact]
    public void TopUpRecordsDateFilterAndDelete()
    {
        var b = site.AdminBrowser();
        // Four top-up records around March; the ids come back in insert order.
        var ids = new[] { "2001-03-01 00:00", "2001-03-10 10:00", "2001-03-20 10:00", "2001-04-05 10:00" }
            .Select(t => Insert("insert into pay(uid,moneys,addtime) values(0,1,@t)", ("@t", DateTime.Parse(t, CultureInfo.InvariantCulture)))).ToArray();
        var f = new Dictionary<string, string> { ["BeginTime"] = "3/1/2001", ["EndTime"] = "3/20/2001", ["Button1"] = "查询" };
        var list = b.Submit("admin/shop/pay.aspx", f);
        // From 3/1 to 3/20 only ids[1] is shown: the record at exactly 3/1 00:00 and the one at
        // 3/20 10:00 both fall outside.
        Assert.Equal(new[] { ids[1] }, Cells(list, "<td>(\\d+)</td><td><a"));
        (f["BeginTime"], f["EndTime"]) = ("2/28/2001", "4/30/2001");
        list = b.PostBack("admin/shop/pay.aspx", list, f);
        // The wider range returns all four, newest first.
        Assert.Equal(Enumerable.Reverse(ids), Cells(list, "<td>(\\d+)</td><td><a"));
        f.Remove("Button1");
        // Deletes only the ticked record; its neighbour stays.
        b.PostBack("admin/shop/pay.aspx", list, new(f) { [Box(list, ids[2])] = "on", ["Button2"] = "删除选中" });
        Assert.Null(Val("select id from pay where id=" + ids[2]));
        Assert.NotNull(Val("select id from pay where id=" + ids[1]));
    }
}
