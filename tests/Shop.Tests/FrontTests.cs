/*
 * Checks the shop's public pages by seeding categories, products, news, reviews and settings
 * straight into the database, then fetching pages and matching their HTML. Seeded names start with
 * a per-test prefix followed by a tag and two digits. Names can therefore read back which seeded
 * items a list shows and in what order, while Part cuts out the region of the page to look in. Add
 * builds every insert from column-value pairs. Cat and Product build on it and take the site as an
 * argument, so the last test can seed a second install that uses URL rewriting.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Shop.Tests;

[Collection("site")]
public class FrontTests(Site site) : IDisposable
{
    /// <summary>
    /// Per instance, and xUnit makes one instance per test, so each test's names differ and Dispose
    /// removes only its own products.
    /// </summary>
    readonly string u = "f" + Guid.NewGuid().ToString("N")[..6];

    /// <summary>Tests share one site: remove the products this test made, so the product editor's trial cap is not reached.</summary>
    public void Dispose() => site.Sql("delete from cp where s_mc like @u", ("@u", u + "%"));

    static int Add(Site s, string table, params (string Col, object Value)[] cols) =>
        s.Insert("insert into " + table + "(" + string.Join(",", cols.Select(c => c.Col)) + ") values(" + string.Join(",", cols.Select(c => "@" + c.Col)) + ")",
            cols.Select(c => ("@" + c.Col, c.Value)).ToArray());

    /// <summary>
    /// upid 0 makes a top-level category; a sub-category passes its parent's id.
    /// </summary>
    static int Cat(Site s, string name, int upid) => Add(s, "cpc", ("upid", upid), ("name", name), ("sort", 0));

    /// <summary>
    /// s_jg1 is always the price plus 10, so 50 gives the 60 shown as market price on the points
    /// page. Extra pairs are appended after the defaults.
    /// </summary>
    static int Product(Site s, string name, int lb, double jg, params (string, object)[] more) =>
        Add(s, "cp", new[] { ("s_mc", (object)name), ("s_lb", lb), ("s_jg", jg), ("s_jg1", jg + 10), ("s_logo", "a.jpg") }.Concat(more).ToArray());

    /// <summary>
    /// Returns the text from the first from up to, not including, the next to after it. A missing
    /// marker throws.
    /// </summary>
    static string Part(string html, string from, string to)
    {
        var i = html.IndexOf(from);
        return html[i..html.IndexOf(to, i)];
    }

    /// <summary>
    /// Lists every occurrence of prefix, tag and two digits in page order, duplicates included,
    /// which is what the order asserts compare.
    /// </summary>
    List<string> Names(string html, string tag) => Regex.Matches(html, u + tag + @"\d\d").Select(m => m.Value).ToList();

    static void Has(string html, params string[] parts)
    {
        foreach (var part in parts) Assert.Contains(part, html);
    }

    object Col(string sql, int id) => site.Scalar(sql + " where id=@i", ("@i", id));

    /// <summary>
    /// Returns the href of the first anchor whose text begins with text, or an empty string when
    /// there is none; that empty string ends the page walk in the points mall test.
    /// </summary>
    static string Link(string html, string text) => Regex.Match(html, "href=[\"']([^\"']*)[\"'][^>]*>" + text).Groups[1].Value;

    [Fact]
    public void HomeShowsBannersNewsFloorsBlocksAndFlashSale()
    {
        int top = Cat(site, u + "top", 0), sub = Cat(site, u + "sub", top);
        // Midnight two days ahead, so the countdown span must show that moment in Unix seconds.
        var end = DateTime.Now.AddDays(2).Date;
        int p = Product(site, u + "h01", sub, 50, ("p1", "2"), ("ms", "1"), ("msPrice", 30), ("msTime", end), ("s_sl", 5));
        Add(site, "ad", ("s_lb", "0"), ("s_mc", u + "banner"), ("s_logo", "/b.jpg"), ("s_url", "http://x/"), ("state", "1"));
        int n = Add(site, "news", ("s_lb", 1), ("s_mc", u + "notice"));
        Add(site, "indexlb", ("s_lb", top), ("s_mc", u + "block"), ("sort", 0));
        site.Sql("update indexad set cpid=@p where id=1", ("@p", p.ToString()));
        var html = site.Browser().Get("aspx/mbindex.aspx");
        Has(html, "alt=\"" + u + "banner\"", "href=\"/aspx/article.aspx?Id=" + n + "\" target=\"_blank\">" + u + "notice");
        // The product with p1 set to 2 must appear between the 2F and 3F headings.
        Assert.Contains("href=\"/product/details.aspx?Id=" + p + "\"", Part(html, "<h2>2F", "<h2>3F"));
        var block = Part(html, u + "block", "<div class=\"hot\">");
        Has(block, "href=\"/aspx/category.aspx?bigId=" + top + "&smallId=" + sub + "&page=0\"", u + "h01");
        Assert.Contains("<span id=\"timeEnd\">" + new DateTimeOffset(end).ToUnixTimeSeconds() + "</span>", html);
    }

    [Fact]
    public void CategoryFiltersSortsAndPages()
    {
        int top = Cat(site, u + "top", 0), s1 = Cat(site, u + "s1", top), s2 = Cat(site, u + "s2", top);
        // Seventeen products in s1, priced 110 to 270 with hits 1 to 17, and one in s2 priced
        // 5000. The s2 product has different s_zl and s_dw values, which the filters below tell
        // apart.
        for (var i = 1; i <= 17; i++) Product(site, $"{u}c{i:00}", s1, 100 + i * 10, ("hits", i), ("s_zl", "一级"), ("s_dw", 200));
        Product(site, u + "c99", s2, 5000, ("s_zl", "特级"), ("s_dw", 600));
        var b = site.Browser();
        List<string> List(string page) => Names(Part(page, "<div class=\"list\">", "<div class=\"pager\">"), "c");
        List<string> Query(string q) => List(b.Get("aspx/category.aspx?bigId=" + top + "&" + q));

        var html = b.Get("aspx/category.aspx?bigId=" + top + "&smallId=0&page=1");
        Assert.Contains("共<span class=\"num\">2</span>页", html);
        // Two pages. The first holds 15 items, c17 down to c03, and the second holds c02, c01 and
        // then c99.
        Assert.Equal(Enumerable.Range(3, 15).Reverse().Select(i => $"{u}c{i:00}"), List(html));
        var page2 = b.Get(Link(html, "下一页"));
        Assert.Equal(new[] { u + "c02", u + "c01", u + "c99" }, List(page2));
        // Following the link labelled with c99's s_zl value leaves only c99.
        Assert.Equal(new[] { u + "c99" }, List(b.Get(Link(page2, "特级"))));

        // P5=1 puts the cheapest, c01 at 110, first, and P5=2 puts the dearest, c99 at 5000,
        // first.
        Assert.Equal(u + "c01", Query("smallId=0&P5=1")[0]);
        Assert.Equal(u + "c99", Query("smallId=0&P5=2")[0]);
        Assert.Equal(new[] { u + "c99" }, Query("smallId=" + s2));
        Assert.Equal(new[] { u + "c99" }, Query("smallId=0&P2=1"));
        Assert.Equal(new[] { u + "c99" }, Query("smallId=0&P3=4"));
        Assert.Equal(new[] { u + "c01", u + "c02" }, Query("smallId=" + s1 + "&P4=1&P5=1").Take(2));
        Assert.Equal(new[] { u + "c99" }, Query("smallId=0&P4=6"));
        Assert.Empty(Query("smallId=0&P4=5"));

        // An unknown or missing bigId yields an empty body.
        Assert.Equal("", b.Get("aspx/category.aspx?bigId=999999"));
        Assert.Equal("", b.Get("aspx/category.aspx"));
    }

    [Fact]
    public void SearchFindsSortsPagesAndSaysNothingFound()
    {
        int lb = Cat(site, u + "top", 0);
        // Prices fall as the number rises: 999 for s01 down to 983 for s17.
        for (var i = 1; i <= 17; i++) Product(site, $"{u}s{i:00}", lb, 1000 - i);
        var b = site.Browser();
        var html = b.Get("aspx/catalogsearch.aspx?P4=" + u + "s&P5=1");
        // Sixteen per page, with the cheapest, s17, first under P5=1. The second page holds only
        // s01, and P5=2 puts s01 first.
        Assert.Equal(16, Names(html, "s").Count);
        Assert.Equal(u + "s17", Names(html, "s")[0]);
        Assert.Equal(new[] { u + "s01" }, Names(b.Get(Link(html, "下一页")), "s"));
        Assert.Equal(u + "s01", Names(b.Get("aspx/catalogsearch.aspx?P4=" + u + "s&P5=2"), "s")[0]);
        Assert.Contains("很报歉，没有找到与<span class=\"green\">zz" + u + "</span>", b.Get("aspx/catalogsearch.aspx?P4=zz" + u));
        Assert.Contains("很报歉，没有找到", b.Get("aspx/catalogsearch.aspx"));

        int k = Add(site, "soso", ("title", u + "s01"));
        var header = b.Get("aspx/All.aspx");
        Assert.Contains("<form method=\"get\" action=\"/aspx/catalogsearch.aspx\"><input type=\"text\" name=\"P4\"", header);
        // Only when the new soso row is among the first five by id is its header link expected and
        // followed, to a result list holding just s01.
        if (Convert.ToInt32(site.Scalar("select count(*) from soso where id<@k", ("@k", k))) < 5)
            Assert.Equal(new[] { u + "s01" }, Names(Part(b.Get(Link(header, u + "s01")), "<ul class=\"list\">", "</ul>"), "s"));
    }

    [Fact]
    public void ProductPageShowsPricesFlashSalePackagesAndBuyForm()
    {
        int lb = Cat(site, u + "sub", Cat(site, u + "top", 0));
        // Two images: the first is the main picture and the second appears as a 78_62 thumbnail.
        // The first kzvalue option is expected as the s_bz value.
        int p = Product(site, u + "p01", lb, 12.5, ("s_logo", "p1.jpg,p2.jpg"), ("kzname", "包装"), ("kzvalue", "2,礼盒|0,简装"));
        int live = Product(site, u + "p02", lb, 40, ("ms", "1"), ("msPrice", 25), ("msTime", DateTime.Now.AddDays(1)), ("s_sl", 3));
        int over = Product(site, u + "p03", lb, 40, ("ms", "1"), ("msPrice", 25), ("msTime", DateTime.Now.AddDays(-1)), ("s_sl", 3));
        int tc = Add(site, "tc", ("s_mc", u + "tc"), ("pid", live + "," + p), ("pjg", "30,10"), ("state", "1"));
        var b = site.Browser();
        var html = b.Get("product/details.aspx?Id=" + p);
        Has(html, "<h1>" + u + "p01</h1>", "<img src=\"../attached/image/p1.jpg\"", "../attached/image/78_62/p2.jpg", "<span id=\"zjg\">12.5</span>",
            "会员价:￥<span class=\"vipjg\">12.5</span>", "name=\"s_bz\" value=\"2,礼盒\"", "<form method=\"get\" action=\"/cart/buy.aspx\">",
            "name=\"productId\" value=\"" + p + "\"", "src=\"/tool/evaluate.aspx?Id=" + p + "\"", "href=\"/passport/wishlist.aspx?Id=" + p + "&amp;Lx=0\">收藏");
        // A single visit must leave hits at 1.
        Assert.Equal(1, Convert.ToInt32(Col("select hits from cp", p)));

        // The live flash sale shows 25.0 and keeps ms at 1. Viewing the expired one says it has
        // ended and resets its ms flag to 0.
        Assert.Contains("限时特价：￥<span id=\"zjg\">25.0</span>", html = b.Get("product/details.aspx?Id=" + live));
        // The package price is 30 + 10 = 40, against 40 + 12.5 = 52.5, saving 12.5.
        Has(html, "class=\"endtime\"", "套餐价格：<span>￥40.0</span><br />节省：<span>￥12.5</span>", "href=\"/aspx/Packages.aspx?Id=" + tc + "\"");
        Assert.Equal("1", Col("select ms from cp", live));
        Assert.Contains("活动已结束", b.Get("product/details.aspx?Id=" + over));
        Assert.Equal("0", Col("select ms from cp", over));
        // A missing product and a missing Id are answered with text rather than a page.
        Assert.StartsWith("该商品已经下架;", b.Get("product/details.aspx?Id=999999"));
        Assert.StartsWith("找不到商品;", b.Get("product/details.aspx"));

        var pack = b.Get("aspx/Packages.aspx?Id=" + tc);
        Has(pack, "原价:￥<span class=\"yuanjia\">52.5</span> 套餐价:￥<span class=\"xianjia\">40</span> 节省:￥<span class=\"jieyue\">12.5</span>",
            "<form method=\"post\" action=\"/cart/tbuy.aspx\">", "name=\"productId\" value=\"" + tc + "\"", "name=\"bz" + p + "\"");
        // On the package page p01 shows its package price of 10.
        Assert.Matches(u + "p01</a><br />原价:[^<]*现价:￥10<", pack);
    }

    [Fact]
    public void ReviewsAverageAndPageWithTheProductId()
    {
        int p = Product(site, u + "r", Cat(site, u + "top", 0), 9);
        for (var i = 1; i <= 10; i++)
        {
            int uid = Add(site, "u", ("username", $"{u}u{i:00}"));
            // pc is 3 for odd i and 2 for even i, averaging 2.5, which the page is expected to
            // show as 2; pa is always 5. ptime rises with i, so u10 is the newest.
            Add(site, "cpos", ("pid", p), ("uid", uid), ("pa", 5), ("pb", 4), ("pc", i % 2 + 2), ("ptime", DateTime.Now.AddMinutes(i)), ("pvalue", "ok"));
        }
        var b = site.Browser();
        var html = b.Get("tool/evaluate.aspx?Id=" + p);
        Has(html, "<span class=\"count\">10</span>", "<span class=\"sta1\">5</span>", "<span class=\"sta3\">2</span>");
        // Eight reviews per page, so the second page holds the two oldest, u02 then u01.
        Assert.Equal(8, Names(Part(html, "<ul class=\"pl\">", "</ul>"), "u").Count);
        // The pager link here is a bare query string, so the path is put in front of it.
        var page2 = b.Get("tool/evaluate.aspx" + Link(html, "下一页"));
        Assert.Equal(new[] { u + "u02", u + "u01" }, Names(Part(page2, "<ul class=\"pl\">", "</ul>"), "u"));
        Assert.Contains("暂无该商品的相关评价", b.Get("tool/evaluate.aspx?Id=999999"));
    }

    [Fact]
    public void AllCategoriesNewsArticleAndHelp()
    {
        var b = site.Browser();
        int top = Cat(site, u + "top", 0), sub = Cat(site, u + "sub", top);
        var all = b.Get("aspx/All.aspx");
        Has(all, "<a href=\"/aspx/category.aspx?bigId=" + top + "&smallId=0&page=0\">" + u + "top</a>",
            "<a href=\"/aspx/category.aspx?bigId=" + top + "&smallId=" + sub + "&page=0\">" + u + "sub</a>");

        int col = Add(site, "newsc", ("upid", 0), ("name", u + "col"), ("sort", 0), ("depth", 1));
        // Twelve articles a minute apart, so n12 is the newest, and ten per page leaves n02 and
        // n01 for page two.
        var ids = Enumerable.Range(1, 12).Select(i => Add(site, "news", ("s_lb", col), ("s_mc", $"{u}n{i:00}"), ("s_ly", "src"), ("s_details", "body" + i), ("addtime", DateTime.Now.AddMinutes(i)))).ToArray();
        var list = b.Get("aspx/news.aspx?Id=" + col);
        Assert.Equal(10, Names(list, "n").Count);
        Assert.Equal(u + "n12", Names(list, "n")[0]);
        Assert.Equal(new[] { u + "n02", u + "n01" }, Names(b.Get(Link(list, "下一页")), "n"));

        // n05 is ids[4]. Its next link must point at ids[5] and its previous link at ids[3], and
        // opening it counts one hit.
        var art = b.Get(Link(list, u + "n05"));
        Has(art, "<h1>" + u + "n05</h1>", "body5", "<a href='/aspx/news.aspx?Id=" + col + "'>" + u + "col</a>",
            "下一篇：<a href='/aspx/article.aspx?Id=" + ids[5] + "'>", "上一篇：<a href='/aspx/article.aspx?Id=" + ids[3] + "'>");
        Assert.Equal(1, Convert.ToInt32(Col("select hits from news", ids[4])));
        Assert.Equal("URL参数传递有误", b.Get("aspx/article.aspx"));

        // The help entry must be reachable through the help page's link and be listed when that
        // page is opened with its id.
        int h = Add(site, "c", ("s_lb", "3"), ("s_mc", u + "help"), ("s_details", "helpbody" + u));
        var help = b.Get("aspx/help.aspx");
        Assert.Contains("<h3>配送方式</h3>", help);
        var page = b.Get(Link(help, u + "help"));
        Assert.Contains("<h1>" + u + "help</h1><div>helpbody" + u + "</div>", page);
        Assert.Contains("<li>" + u + "help</li>", b.Get("aspx/help.aspx?id=" + h));
    }

    [Fact]
    public void PointsMallSortsPagesAndShowsTheExchangeForm()
    {
        int lb = Cat(site, u + "top", 0);
        // Points costs run from 101 to 117, and item is the third product, i03 at 103 points.
        int item = Enumerable.Range(1, 17).Select(i => Product(site, $"{u}i{i:00}", lb, 50, ("score", "1"), ("scores", 100 + i))).ToArray()[2];
        var b = site.Browser();
        // With P5=2 the walk must see i17 down to i01 across all pages. The guard stops it after
        // 50 pages.
        var html = b.Get("aspx/Integration.aspx?P5=2");
        Assert.Contains("普通会员", html);
        var seen = new List<string>();
        var pages = "";
        for (var guard = 0; guard < 50; guard++)
        {
            seen.AddRange(Names(html, "i"));
            pages += html;
            var next = Link(html, "下一页");
            if (next == "") break;
            html = b.Get(next);
        }
        Assert.Equal(Enumerable.Range(1, 17).Reverse().Select(i => $"{u}i{i:00}"), seen);
        // From the last page, the first-page link inside the pager span leads back to a list
        // starting with i17.
        Assert.Equal(u + "i17", Names(b.Get(Link(html[html.IndexOf("<span class=\"all-page\">")..], "首页")), "i")[0]);
        Assert.Contains("href=\"/aspx/Score.aspx?Id=" + item + "\"", pages);

        var score = b.Get("aspx/Score.aspx?Id=" + item);
        // The market price of 60.0 is the 50 price plus the 10 that Product adds.
        Has(score, "<h1>" + u + "i03</h1>", "<span id=\"zjg\">103</span>", "<form method=\"get\" action=\"/cart/sbuy.aspx\">", "市场价：￥60.0", "商城价:￥50.0");
        Assert.Equal(1, Convert.ToInt32(Col("select hits from cp", item)));
        // A product without the points flag is refused on the points page.
        int normal = Product(site, u + "x", lb, 5);
        Assert.StartsWith("该商品已经下架;", b.Get("aspx/Score.aspx?Id=" + normal));
    }

    [Fact]
    public void HeaderFooterLoginStripMiniCartBestSellersAndCaptcha()
    {
        int top = Cat(site, u + "top", 0), sub = Cat(site, u + "sub", top);
        // A huge s_buy puts this product in its category page's hot list.
        Product(site, u + "b01", sub, 8, ("s_buy", 999999));
        var b = site.Browser();
        var html = b.Get("aspx/All.aspx");
        foreach (var link in new[] { "/aspx/mbindex.aspx", "/aspx/All.aspx", "/aspx/Integration.aspx", "/aspx/news.aspx?Id=1", "/aspx/help.aspx", "/cart/default.aspx", "/passport/default.aspx" })
            Assert.Contains("href=\"" + link + "\"", html);
        Has(html, "src=\"/tools/AjaxUser.aspx\"", "src=\"/tool/CartList.aspx\"",
            "<a href=\"/aspx/category.aspx?bigId=" + top + "&smallId=" + sub + "&page=0\">" + u + "sub</a>", "Copyright 网上商城");
        // The home page's nav must not list the sub-category.
        Assert.DoesNotContain(u + "sub</a>", Part(b.Get("aspx/mbindex.aspx"), "<div class=\"nav\">", "</div>"));
        Assert.Contains(u + "b01", Part(b.Get("aspx/category.aspx?bigId=" + top), "<div class=\"hot\">", "</div>\n</div>"));

        // Anonymous visitors get a login link and an empty mini cart whose count is 0.
        Assert.Contains("passport/login.aspx", b.Get("tools/AjaxUser.aspx"));
        var cart = Regex.Unescape(b.Get("tool/CartList.aspx"));
        Assert.StartsWith("document.write('<div class=\"no_cart\">", cart);
        Assert.EndsWith("jQuery('#PublicCartCount').append('0');", cart);

        // Raw is used because the captcha is binary, and its first three bytes must read GIF.
        var img = b.Raw("Ajax/ValidateCode.aspx");
        Assert.Equal("GIF", System.Text.Encoding.ASCII.GetString(img.Content.ReadAsByteArrayAsync().Result[..3]));
        Assert.Matches("^\\d{4}$", b.Get("code.aspx"));
        // Fetching the codes must not set the admin login cookie.
        Assert.Null(b.Cookies.GetCookies(new Uri(site.Url))["ADMIN_LOGIN_CODE"]);
    }

    [Fact]
    public void FriendLinksAndServiceContactsShowWhenEnabled()
    {
        var b = site.AdminBrowser();
        // Saves site settings with kefu and link switched on, before the home page is expected to
        // show either list.
        Assert.Contains("设置成功", b.Submit("admin/system/config.aspx", new()
        {
            ["txt1"] = "网上商城", ["txt2"] = site.Url, ["txt8"] = "网上商城", ["txt9"] = "网上商城", ["txt10"] = "Copyright 网上商城",
            ["txt11"] = "10", ["url"] = "", ["kefu"] = "on", ["link"] = "on", ["ext"] = "aspx", ["btn_ok"] = "保存",
        }));
        Add(site, "link", ("s_mc", u + "link"), ("s_url", "http://l.example/"), ("state", "1"));
        // state 0 keeps this link off the page.
        Add(site, "link", ("s_mc", u + "off"), ("s_url", "http://o.example/"), ("state", "0"));
        Add(site, "kefu", ("s_lb", "0"), ("s_mc", u + "qq"), ("s_details", "12345"));
        var home = b.Get("aspx/mbindex.aspx");
        Assert.Contains("<a href=\"http://l.example/\">" + u + "link</a>", home);
        Assert.DoesNotContain(u + "off", home);
        // The contact entry shows its name and a message link built from s_details.
        Assert.Contains(u + "qq<br /><a href=\"tencent://message/?uin=12345", home);
    }

    [Fact]
    public void RewrittenLinksReachTheirPages()
    {
        // A second install with URL rewriting, disposed at the end; the static helpers take it as
        // the site to seed.
        using var rw = new RewriteSite();
        Assert.Contains("站点安装成功", rw.InstallAnswer);
        Assert.Contains("path=\"*.aspx\" type=\"URLRewriter.RewriterFactoryHandler, URLRewriter\"", File.ReadAllText(Path.Combine(rw.Web, "web.config")));
        var b = rw.Browser();
        int top = Cat(rw, u + "top", 0), sub = Cat(rw, u + "sub", top);
        int p = Product(rw, u + "p01", sub, 10, ("p1", "1"));
        int q = Product(rw, u + "q01", sub, 10, ("score", "1"), ("scores", 7));
        int n = Add(rw, "news", ("s_lb", 1), ("s_mc", u + "n01"));
        int h = Add(rw, "c", ("s_lb", "2"), ("s_mc", u + "h01"));
        int tc = Add(rw, "tc", ("s_mc", u + "t01"), ("pid", p + "," + q), ("pjg", "5,5"), ("state", "1"));

        var home = b.Get("aspx/mbindex.aspx");
        // Rewritten forms are products/id, article/id and category/top_sub_page, with the filter
        // query kept on the category, mall and search pages.
        Has(home, "href=\"/products/" + p + ".aspx\"", "href=\"/article/" + n + ".aspx\"", "href=\"/news/1.aspx\"");
        var product = b.Get("products/" + p + ".aspx");
        Has(product, "<h1>" + u + "p01</h1>", "href=\"/category/" + top + "_0_1.aspx\"", "href=\"/Packages/" + tc + ".aspx\"");
        var cat = b.Get("category/" + top + "_" + sub + "_1.aspx?P2=0&P3=0&P4=0&P5=1");
        Has(cat, u + "p01", "href='/category/" + top + "_" + sub + "_1.aspx?P2=0&P3=0&P4=0&P5=0'");
        Assert.Contains("<h1>" + u + "q01</h1>", b.Get("score/" + q + ".aspx"));
        Assert.Contains("<h1>" + u + "n01</h1>", b.Get("article/" + n + ".aspx"));
        Assert.Contains(u + "n01", b.Get("news/1.aspx?page=1"));
        Assert.Contains("<h1>" + u + "h01</h1>", b.Get("help/" + h + ".aspx"));
        Assert.Contains("<h1>" + u + "t01</h1>", b.Get("Packages/" + tc + ".aspx"));
        var mall = b.Get("Integration/1.aspx?P5=1");
        Has(mall, u + "q01", "href='/Integration/1.aspx?P5=2'");
        var search = b.Get("catalogsearch/1.aspx?P4=" + u + "p");
        Has(search, u + "p01", "href='/catalogsearch/1.aspx?P4=" + u + "p&P5=1'");

        // Switching the extension to html must rewrite web.config with a single httpHandlers
        // section whose handler takes *.html.
        Assert.Contains("设置成功", rw.AdminBrowser().Submit("admin/system/config.aspx", new()
        {
            ["txt1"] = "网上商城", ["txt2"] = rw.Url, ["txt8"] = "网上商城", ["txt9"] = "网上商城", ["txt10"] = "Copyright 网上商城",
            ["txt11"] = "10", ["url"] = "", ["wurl"] = "on", ["ext"] = "html", ["btn_ok"] = "保存",
        }));
        var config = File.ReadAllText(Path.Combine(rw.Web, "web.config"));
        Assert.Single(Regex.Matches(config, "<httpHandlers>"));
        Assert.Contains("path=\"*.html\" type=\"URLRewriter.RewriterFactoryHandler, URLRewriter\"", config);
        // The saved web.config restarts the site.
        for (var until = DateTime.Now.AddMinutes(2); b.Raw("products/" + p + ".html").StatusCode != System.Net.HttpStatusCode.OK; Thread.Sleep(1000))
            Assert.True(DateTime.Now < until, "the .html links do not answer");
        Has(b.Get("products/" + p + ".html"), "<h1>" + u + "p01</h1>", "href=\"/category/" + top + "_0_1.html\"");
        Has(b.Get("category/" + top + "_" + sub + "_1.html"), u + "p01", "href=\"/products/" + p + ".html\"");
        // Generating the static home page must leave index.html linking to the .html product
        // pages.
        Assert.Contains("已成生首页静态化", rw.AdminBrowser().Get("admin/system/createIndexHtml.aspx"));
        Assert.Contains("href=\"/products/" + p + ".html\"", b.Get("index.html"));
    }
}
