/*
 * Drives the shop's cart, checkout, points exchange and online payment pages over HTTP against one
 * shared site, seeding rows straight into its database and reading results back with SQL. Each
 * test builds its own products, members and orders, and their names end in a per-run suffix so
 * Dispose can remove them. The constructor and Banks change shared static state under one lock.
 * The constructor waits once per site until sessions survive. Banks sets the bank keys on every
 * call, but only once per site starts a local verification listener and rewrites web.config to
 * point at it. Payment tests sign gateway messages with the MD5 schemes the pages use and check
 * that the order's state moves from 000 to 100.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using Xunit;

namespace Shop.Tests;

/// <summary>
/// Shares the site fixture with the other classes of the collection, so xUnit never runs their
/// tests in parallel with these.
/// </summary>
[Collection("site")]
public class CartTests : IDisposable
{
    /// <summary>
    /// Static, so it is fixed for the whole run and every test of this class shares it; Dispose
    /// after any test therefore removes the products of all of them.
    /// </summary>
    static readonly string U = Guid.NewGuid().ToString("N")[..6];
    /// <summary>
    /// Works as a set of notify_ids the local listener answers true for. The object is also the
    /// lock guarding settled and gateway.
    /// </summary>
    static readonly ConcurrentDictionary<string, bool> Verified = new();
    /// <summary>
    /// Url of the site last settled, and of the site whose Alipay gateway setting was redirected,
    /// so each step runs once per site rather than once per test.
    /// </summary>
    static string settled, gateway;
    readonly Site site;

    public CartTests(Site site)
    {
        this.site = site;
        // xUnit makes a new instance for every test, so without this check every test would wait
        // through Settle.
        lock (Verified)
            if (settled != site.Url) { Settle(null); settled = site.Url; }
    }

    /// <summary>A changed web.config (the wizard's, or change's) restarts the site, maybe twice, leaving a request unanswered for a minute: waits for a session that lasts.</summary>
    void Settle(Action change)
    {
        // The probe is a product priced 1 with no freight, bought once. Its name in the cart shows
        // that the session still holds.
        var (probe, buy) = (site.Browser(), $"cart/buy.aspx?productId={Product("探针", 1, 0)}&qty=1&url=1");
        probe.Get(buy);
        // The change runs only after the probe's session holds the item, so a later empty cart can
        // only mean the site restarted.
        change?.Invoke();
        // The assert in the iterator runs after each pass that does not break, failing the test
        // once three minutes have gone by.
        for (var until = DateTime.Now.AddMinutes(3); ; Assert.True(DateTime.Now < until, "the site did not settle"))
        {
            Thread.Sleep(3000);
            var cart = probe.Get("cart/default.aspx");
            // While a change is pending, finding the item proves nothing, because the restart may
            // not have happened yet. A filled cart ends the wait only after an empty one has been
            // seen, or when there was no change.
            if (cart.Contains("探针" + U) && change == null) break;
            // An empty cart means a restart lost the session, so the pending change is cleared and
            // the item bought again. If a second restart empties the cart, this repeats.
            if (cart.Contains("您的购物车为空")) { change = null; probe.Get(buy); }
        }
    }
    const string Finished = "TRADE_FINISHED", Notice = "OnlinePayment/Alipay/Alipay_Notify.aspx";

    /// <summary>
    /// Drops sign, sign_type and empty values, sorts the key=value pairs ordinally, joins them with
    /// &amp; and appends the key before hashing. For a=1, b=2 and key k the hashed text is
    /// a=1&amp;b=2k.
    /// </summary>
    static string AliSign(IDictionary<string, string> p, string key) =>
        Site.Md5(string.Join("&", p.Where(kv => kv.Key != "sign" && kv.Key != "sign_type" && kv.Value != "").Select(kv => kv.Key + "=" + kv.Value).Order(StringComparer.Ordinal)) + key);
    /// <summary>
    /// Sorts by key, ends each pair with &amp;, appends key= and the key, and upper-cases the MD5.
    /// For a=1, b=2 and key k the hashed text is a=1&amp;b=2&amp;key=k.
    /// </summary>
    static string TenSign(IDictionary<string, string> p, string key) =>
        Site.Md5(string.Concat(p.Where(kv => kv.Key != "sign" && kv.Value != "").OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => kv.Key + "=" + kv.Value + "&")) + "key=" + key).ToUpper();
    /// <summary>
    /// Writes sign into the same dictionary and returns it. Both schemes skip sign, so a dictionary
    /// can be changed and signed again, as the notice loop does.
    /// </summary>
    static Dictionary<string, string> Signed(Dictionary<string, string> p, string key, bool ten = false) { p["sign"] = ten ? TenSign(p, key) : AliSign(p, key); return p; }
    /// <summary>
    /// Reads the parameters a payment page put into its redirect's query, that is the request it
    /// sends toward the gateway.
    /// </summary>
    static Dictionary<string, string> Sent(HttpResponseMessage r) { var q = HttpUtility.ParseQueryString(r.Headers.Location.Query); return q.AllKeys.ToDictionary(k => k, k => q[k]); }
    /// <summary>
    /// Uses a fresh browser with no session, as a gateway's redirect back would, and URL-encodes
    /// each value.
    /// </summary>
    string Get(string path, Dictionary<string, string> p) => site.Browser().Get(path + "?" + string.Join("&", p.Select(kv => kv.Key + "=" + HttpUtility.UrlEncode(kv.Value))));
    /// <summary>
    /// POSTs the parameters as a form, the way a gateway's server-side notice arrives, and returns
    /// the text the page answers with.
    /// </summary>
    string Notify(Dictionary<string, string> p) => Send(site.Browser(), Notice, p).Content.ReadAsStringAsync().Result;

    /// <summary>Tests share one site: remove the products made here, so the product editor's trial cap is not reached.</summary>
    public void Dispose() => site.Sql("delete from cp where s_mc like @u", ("@u", "%" + U));

    /// <summary>
    /// Every product starts with stock 10, which is why buying 2 leaves 8. ms and msPrice set a
    /// flash sale; score and scores make it a points item.
    /// </summary>
    int Product(string name, double jg, int fre, string ms = "0", double msPrice = 0, string score = "0", int scores = 0) =>
        site.Insert("insert into cp(s_mc,s_jg,s_fre,ms,msPrice,score,scores,s_sl,s_logo,s_ck) values(@n,@j,@f,@m,@mp,@s,@ss,10,'a.jpg','1')",
            ("@n", name + U), ("@j", jg), ("@f", fre), ("@m", ms), ("@mp", msPrice), ("@s", score), ("@ss", scores));
    /// <summary>A member with one saved default address; returns (id, address id).</summary>
    (int, string) Member(string name, int score = 0, int ul = 1)
    {
        // The password is the MD5 of x, the plain text As logs in with. ul picks the member level
        // row.
        var id = site.Insert("insert into u(username,password,ul,score,name) values(@n,@p,@ul,@s,@n)", ("@n", name + U), ("@p", Site.Md5("x")), ("@ul", ul), ("@s", score));
        // The address id is returned as text because it goes straight into the udz1 form field.
        return (id, site.Insert("insert into udz(uid,name,phone,dq1,address,state) values(@u,'收货人','138','北京','长安街1号','1')", ("@u", id)).ToString());
    }
    /// <summary>
    /// Logs in through the site's own login form on a fresh browser, so the returned browser
    /// carries the member's session cookie.
    /// </summary>
    Browser As(int uid) { var b = site.Browser(); b.Post("passport/usercheck.aspx", new() { ["username11"] = site.Scalar("select username from u where id=@i", ("@i", uid)).ToString(), ["password11"] = "x" }); return b; }
    /// <summary>
    /// Inserts an unpaid order (state 000) with a random T-prefixed number, for payment pages that
    /// look orders up by number.
    /// </summary>
    string Order(double moneys) { var ono = "T" + Guid.NewGuid().ToString("N")[..12]; site.Sql("insert into cpo(ono,state,moneys) values(@o,'000',@m)", ("@o", ono), ("@m", moneys)); return ono; }
    string Col(string col, string ono) => Convert.ToString(site.Scalar("select " + col + " from cpo where ono=@o", ("@o", ono)));
    /// <summary>
    /// Joins the named columns of the first row with |, formatting numbers in the invariant culture
    /// so a decimal reads as 123.46 on any machine. Throws when the query finds no row.
    /// </summary>
    string Row(string sql, object id, params string[] cols) { var r = site.Sql(sql, ("@i", id)).Rows[0]; return string.Join("|", cols.Select(c => Convert.ToString(r[c], System.Globalization.CultureInfo.InvariantCulture))); }
    /// <summary>
    /// Matches either the cart's total label or the confirmation page's, and returns only the
    /// number after the currency sign. Empty when neither appears.
    /// </summary>
    static string Total(string page) => Regex.Match(page, @"(商品总金额: <span class='green'>|订单总计：)￥([\d.]+)").Groups[2].Value;

    /// <summary>GET, or POST of form with the hidden fields of html, not following redirects (they lead to the gateways).</summary>
    HttpResponseMessage Send(Browser b, string path, Dictionary<string, string> form = null, string html = "")
    {
        // Shares the browser's cookie container so requests run in its session. Redirects are not
        // followed, so tests can read Location.
        using var http = new HttpClient(new HttpClientHandler { CookieContainer = b.Cookies, AllowAutoRedirect = false }) { BaseAddress = new Uri(site.Url) };
        if (form == null) return http.GetAsync(path).Result;
        // TryAdd keeps the test's own values and adds only those hidden fields of the page that
        // the form does not already name.
        foreach (var kv in Browser.Hidden(html)) form.TryAdd(kv.Key, kv.Value);
        return http.PostAsync(path, new FormUrlEncodedContent(form)).Result;
    }

    /// <summary>Bank keys, and Alipay's verify address pointed at a listener here that says "true" only for notify_ids in Verified
    /// (keeping the connection open, as a gateway does).</summary>
    void Banks()
    {
        // Runs on every call, so each test finds the keys it signs with even if another test
        // changed the bank rows.
        foreach (var (n, id, k) in new[] { ("支付宝", "seller@shop", "alikey"), ("网银在线", "1001", "cbkey"), ("财付通", "1200000001", "tenkey") })
            site.Sql("update bank set BankId=@i,BankPartner='2088',BankKey=@k where name=@n", ("@i", id), ("@k", k), ("@n", n));
        lock (Verified)
        {
            // The listener and the web.config change are made only once per site.
            if (gateway == site.Url) return;
            // Binding to port 0 lets the system pick a free port. The listener is then stopped so
            // HttpListener can take that port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // A background thread, so the endless accept loop does not keep the test process
            // alive. A request gets true only when its notify_id was added to Verified; it gets
            // false otherwise, and also when the id is missing.
            new Thread(() =>
            {
                for (HttpListenerContext c; ; )
                    (c = listener.GetContext()).Response.Close(Encoding.ASCII.GetBytes(Verified.ContainsKey(c.Request.QueryString["notify_id"] ?? "") ? "true" : "false"), false);
            }) { IsBackground = true }.Start();
            var config = Path.Combine(site.Web, "web.config");
            // PreserveWhitespace keeps the rest of the file's layout as it was when saved.
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.Load(config);
            ((XmlElement)doc.SelectSingleNode("/configuration/appSettings/add[@key='AlipayGateway']")).SetAttribute("value", $"http://127.0.0.1:{port}/gateway.do?");
            // Saving web.config restarts the site, so the save runs inside Settle, which waits
            // until a session survives it.
            Settle(() => doc.Save(config));
            gateway = site.Url;
        }
    }

    [Fact]
    public void CartAddsChangesRemovesAndClears()
    {
        // a has no freight and b carries freight. Two of a plus one of b gives 2×100 + 40 +
        // freight 10 = 250.
        int a = Product("包邮", 100, 0), b = Product("运费", 40, 20);
        var g = site.Browser();
        // url=0 answers with a page naming the product, while url=1 answers with a page that
        // closes its window.
        Assert.Contains("包邮" + U, g.Get($"cart/buy.aspx?productId={a}&qty=2&url=0"));
        Assert.Contains("window.close", g.Get($"cart/buy.aspx?productId={b}&qty=1&url=1"));
        // The mini cart is script, so its escaped quotes are unescaped before looking for the
        // product link.
        Assert.Contains("href=\"/product/details.aspx?Id=" + a + "\"", Regex.Unescape(g.Get("tool/CartList.aspx")));
        var cart = g.Get("cart/default.aspx");
        Assert.Equal("运费(10)|250", Regex.Match(cart, @"运费\(\d+\)").Value + "|" + Total(cart));
        // As the asserts that follow show, Type=2 sets a line's quantity, Type=1 removes a line
        // and Type=3 clears the cart. Three of a makes 300 + 40 + 10 = 350.
        g.Get($"cart/Operation.aspx?Type=2&Id={a}&psl=3");
        Assert.Equal("350", Total(g.Get("cart/default.aspx")));
        // Deleting the product row rather than the cart line drops b from the total, freight
        // included, leaving 3×100 = 300.
        site.Sql("delete from cp where id=@i", ("@i", b));
        Assert.Equal("300", Total(g.Get("cart/default.aspx")));
        g.Get($"cart/Operation.aspx?Type=1&Id={b}");
        cart = g.Get("cart/default.aspx");
        Assert.Equal("运费(0)|300", Regex.Match(cart, @"运费\(\d+\)").Value + "|" + Total(cart));
        g.Get("cart/Operation.aspx?Type=3&Id=0");
        Assert.Contains("您的购物车为空", g.Get("cart/default.aspx"));
    }

    [Fact]
    public void DiscountFlashSaleAndFreightGiveOneTotalInCartAndCheckout()
    {
        // The member level has zk 0.8, so the flash-sale price of 60 shows as 48.0. The expected
        // 90 is 48 + 40×0.8 + freight 10, and the confirmation page must agree with the cart.
        var m = As(Member("zk", 0, site.Insert("insert into ul(name,exp,zk,score) values(@n,999999,0.8,2)", ("@n", "八折" + U))).Item1);
        m.Get($"cart/buy.aspx?productId={Product("秒杀", 100, 0, "1", 60)}&qty=1&url=1");
        m.Get($"cart/buy.aspx?productId={Product("运费", 40, 20)}&qty=1&url=1");
        var cart = m.Get("cart/default.aspx");
        Assert.Contains("￥48.0", cart);
        Assert.Contains("<span>96</span>", cart);
        Assert.Equal("90", Total(cart));
        Assert.Equal("90", Total(m.Get("cart/Confirmation.aspx")));
    }

    [Fact]
    public void MemberChecksOutWithASavedAddress()
    {
        var (uid, udz) = Member("buyer");
        int a = Product("结算", 100, 0);
        var m = As(uid);
        m.Get($"cart/buy.aspx?productId={a}&qty=2&url=1");
        // Posts the confirmation form with the member's saved address and online payment.
        var done = m.PostBack("cart/Confirmation.aspx", m.Get("cart/Confirmation.aspx"), new() { ["udz1"] = udz, ["uzffs"] = "在线支付", ["fpiao"] = "on", ["s_bz"] = "请快递", ["btn_ok"] = "提交订单" });
        var oid = Regex.Match(done, @"succeed\.aspx\?Id=(\d+)").Groups[1].Value;
        // oaddress is the saved address's region and street joined, and moneys is 2×100 = 200.
        Assert.Equal(uid + "|在线支付|000|200|收货人|北京长安街1号|1|请快递", Row("select * from cpo where id=@i", oid, "uid", "payment", "state", "moneys", "oname", "oaddress", "invoice", "bz"));
        Assert.Equal(a + "|2|100", Row("select * from cpos where oid=@i", oid, "pid", "psl", "pjg"));
        // Stock falls from 10 to 8 and the sold count rises to 2, and the cart is empty after the
        // order.
        Assert.Equal("8|2", Row("select s_sl,s_buy from cp where id=@i", a, "s_sl", "s_buy"));
        Assert.Contains("您的购物车为空", m.Get("cart/default.aspx"));
        var shown = m.Get("cart/succeed.aspx?Id=" + oid);
        // The payment link carries the order number and the amount written with one decimal.
        Assert.Contains($"/OnlinePayment/Alipay/pay.aspx?Id={site.Scalar("select ono from cpo where id=@i", ("@i", oid))}&Je=200.0", shown);
        Assert.Contains("请立即支付", shown);
    }

    [Fact]
    public void GuestCheckoutRegistersHimAndNumbersFollowThoseOfTheSameSecond()
    {
        var g = site.Browser();
        g.Get($"cart/buy.aspx?productId={Product("游客", 30, 0)}&qty=1&url=1");
        // Seconds from the site's own clock, which the first number shows.
        var now = DateTime.ParseExact(Regex.Match(g.Get("cart/Confirmation.aspx"), @"订购单号：(\d{14})").Groups[1].Value, "yyyyMMddHHmmss", null);
        // Fills every second from the shown one onward with a number ending in 0041. Whichever of
        // those 40 seconds the next page lands in, the site must take that second's largest number
        // and add one, giving 0042.
        for (var s = 0; s < 40; s++)
            site.Sql("insert into cpo(ono,uid) values(@o,-1)", ("@o", now.AddSeconds(s).ToString("yyyyMMddHHmmss") + "0041"));
        var page = g.Get("cart/Confirmation.aspx");
        var ono = Regex.Match(page, @"订购单号：(\d+)").Groups[1].Value;
        Assert.True(Regex.IsMatch(ono, @"^\d{14}0042$"), page);
        // A second guest in a separate session must not be handed the same number.
        var other = site.Browser();
        other.Get($"cart/buy.aspx?productId={Product("游客乙", 30, 0)}&qty=1&url=1");
        Assert.NotEqual(ono, Regex.Match(other.Get("cart/Confirmation.aspx"), @"订购单号：(\d+)").Groups[1].Value);
        var form = new Dictionary<string, string> { ["udz1"] = "0", ["ONAME"] = "guest", ["OADDRESS"] = "路1号", ["OPHONE"] = "", ["cmbProvince"] = "浙江", ["cmbCity"] = "杭州", ["uzffs"] = "货到付款", ["btn_ok"] = "提交订单" };
        // With the phone left empty the order is refused, and nothing is saved under the shown
        // number.
        page = g.PostBack("cart/Confirmation.aspx", page, form);
        Assert.Contains("收货地址资料不完整", page);
        Assert.Null(site.Scalar("select id from cpo where ono=@o", ("@o", ono)));
        // With a phone, the guest is registered under it with the MD5 of the phone as password.
        // The order's address is province, city and street joined.
        form["OPHONE"] = "139" + U;
        var done = g.PostBack("cart/Confirmation.aspx", page, form);
        var user = site.Sql("select * from u where username=@n", ("@n", "139" + U)).Rows[0];
        Assert.Equal(Site.Md5("139" + U), user["password"]);
        Assert.Equal(user["id"] + "|浙江杭州路1号", Row("select * from cpo where ono=@i", ono, "uid", "oaddress"));
        Assert.Equal("guest", site.Scalar("select name from udz where uid=@u", ("@u", user["id"])));
        Assert.Contains("订单已提交", g.Get("cart/" + Regex.Match(done, @"succeed\.aspx\?Id=\d+").Value));
    }

    [Fact]
    public void PackagePutsItsProductsInTheCartAtPackagePrices()
    {
        int first = Product("套餐甲", 100, 0);
        // pid lists the freight product first and then first, and pjg pairs its prices in that
        // order, so first gets 50 and the other 30. Together with freight 10 that gives 90.
        var tc = site.Insert("insert into tc(s_mc,pid,pjg,state) values(@n,@p,'30,50','1')", ("@n", "套餐" + U), ("@p", Product("套餐乙", 40, 20) + "," + first));
        var page = site.Browser().Post("cart/tbuy.aspx", new() { ["productId"] = tc.ToString(), ["qty"] = "1" });
        // The lookahead stops the match from reaching past the other product's name, so ￥50.0 must
        // follow the first product's name before the other one appears.
        Assert.Matches("套餐甲" + U + "(?:(?!套餐乙)[\\s\\S])*￥50.0", page);
        Assert.Equal("90", Total(page));
    }

    [Fact]
    public void PointsAreExchangedForItems()
    {
        // 1000 points and an item at 300 points each. Two of it cost 600, leaving 400 and a points
        // record of -600, and the order is saved in state 100 with moneys 600.
        var (uid, udz) = Member("points", 1000);
        var p = Product("积分品", 99, 0, score: "1", scores: 300);
        var m = As(uid);
        Assert.Contains("积分品" + U, m.Get($"cart/sbuy.aspx?productId={p}&qty=1"));
        Assert.Contains("href=\"/aspx/Score.aspx?Id=" + p + "\"", Regex.Unescape(m.Get("tool/CartList.aspx")));
        m.Get($"cart/sOperation.aspx?Type=2&Id={p}&psl=2");
        Assert.Contains("商品总积分: <span class='green'>600", m.Get("cart/sdefault.aspx"));
        var done = m.PostBack("cart/sConfirmation.aspx", m.Get("cart/sConfirmation.aspx"), new() { ["udz1"] = udz, ["btn_ok"] = "确认兑换" });
        var oid = Regex.Match(done, @"ssucceed\.aspx\?Id=(\d+)").Groups[1].Value;
        Assert.Equal("400|-600", Row("select score,v from u,us where u.id=us.uid and vt='兑换' and u.id=@i", uid, "score", "v"));
        Assert.Equal("积分兑换|100|600", Row("select * from cpo where id=@i", oid, "payment", "state", "moneys"));
        Assert.Equal("8|2", Row("select s_sl,s_buy from cp where id=@i", p, "s_sl", "s_buy"));
        Assert.Contains("使用积分：600", m.Get("cart/ssucceed.aspx?Id=" + oid));
        Assert.Contains("马上去找可兑换的商品", m.Get("cart/sdefault.aspx"));
    }

    [Fact]
    public void TooFewPointsAreRefused()
    {
        var p = Product("贵积分", 99, 0, score: "1", scores: 300);
        // 299 points is one short of the 300 the item needs, so adding it to the cart is refused.
        Assert.Contains("所需积分大于您当前可用积分", As(Member("poor", 299).Item1).Get($"cart/sbuy.aspx?productId={p}&qty=1"));
        var (uid, udz) = Member("spent", 300);
        var m = As(uid);
        var page = m.Get($"cart/sbuy.aspx?productId={p}&qty=1");
        // The points drop after the item is already in the cart, so the confirmation step must
        // check again. The score stays 299 and no order is written.
        site.Sql("update u set score=299 where id=@u", ("@u", uid));
        Assert.Contains("您的积分不够", m.PostBack("cart/sConfirmation.aspx", page, new() { ["udz1"] = udz, ["btn_ok"] = "确认兑换" }));
        Assert.Equal("299", Row("select score from u where id=@i", uid, "score"));
        Assert.Null(site.Scalar("select id from cpo where uid=@u", ("@u", uid)));
    }

    [Fact]
    public void AlipayPaysAnOrder()
    {
        Banks();
        // 123.456 is sent as 123.46. The Je of 1 in the query does not change the price, which
        // comes from the order.
        var ono = Order(123.456);
        var go = Send(site.Browser(), $"OnlinePayment/Alipay/pay.aspx?Id={ono}&Je=1");
        Assert.StartsWith("https://www.alipay.com/cooperate/gateway.do?", go.Headers.Location.ToString());
        var sent = Sent(go);
        // The notify address is built from the site's own base URL.
        Assert.Equal($"{ono}|123.46|seller@shop|{site.Url}{Notice}", string.Join("|", sent["out_trade_no"], sent["price"], sent["seller_email"], sent["notify_url"]));
        Assert.Equal(AliSign(sent, "alikey"), sent["sign"]);
        // Marks this notify_id as verified, so the listener answers true when the return page
        // checks it.
        Verified["n" + ono] = true;
        Assert.Contains("window.close", Get("OnlinePayment/Alipay/Alipay_Return.aspx", Signed(new() { ["notify_id"] = "n" + ono, ["out_trade_no"] = ono, ["total_fee"] = "123.46", ["body"] = "", ["trade_status"] = Finished }, "alikey")));
        // count(time2) is 1 when the payment time was written.
        Assert.Equal("100|支付宝[即时到帐]|1", Row("select state,payment,count(time2) t from cpo where ono=@i group by state,payment", ono, "state", "payment", "t"));
    }

    [Fact]
    public void AlipayReturnAndNoticeNeedTheKeyAndTheGatewaysWord()
    {
        Banks();
        var ono = Order(10);
        Verified["v" + ono] = true;
        // Two bad cases: a verified id signed with the wrong key, and the right key with an id the
        // listener denies. Both must fail on the return page and on the notice, leaving the order
        // unpaid.
        foreach (var (id, key) in new[] { ("v" + ono, "wrong"), ("u" + ono, "alikey") })
        {
            var back = new Dictionary<string, string> { ["notify_id"] = id, ["out_trade_no"] = ono, ["trade_status"] = Finished };
            Assert.Contains("校验失败", Get("OnlinePayment/Alipay/Alipay_Return.aspx", Signed(back, key)));
            // The notice carries body, so the same dictionary is signed again after adding it.
            back["body"] = "在线购买产品";
            Assert.Equal("fail", Notify(Signed(back, key)));
            Assert.Equal("000", Col("state", ono));
        }
        // Only a good signature with a verified id makes the notice answer success and mark the
        // order paid.
        Assert.Equal("success", Notify(Signed(new() { ["notify_id"] = "v" + ono, ["out_trade_no"] = ono, ["trade_status"] = Finished, ["body"] = "在线购买产品", ["total_fee"] = "10.00", ["trade_no"] = "A" + ono }, "alikey")));
        Assert.Equal("100", Col("state", ono));
    }

    [Fact]
    public void ATopUpWithAlipayIsCountedOncePerTrade()
    {
        Banks();
        var uid = Member("topup").Item1;
        var m = As(uid);
        // The .x and .y fields post the image button, and Send adds the page's hidden fields.
        var sent = Sent(Send(m, "OnlinePayment/Alipay/Default.aspx", new() { ["PRICE"] = "50", ["btn_ok.x"] = "1", ["btn_ok.y"] = "1" }, m.Get("OnlinePayment/Alipay/Default.aspx")));
        // body carries the member id and 1, and the price is the amount typed in.
        Assert.Equal(uid + ",1|50", sent["body"] + "|" + sent["price"]);
        Assert.Equal(AliSign(sent, "alikey"), sent["sign"]);
        Verified["t" + uid] = true;
        var notice = Signed(new() { ["notify_id"] = "t" + uid, ["out_trade_no"] = sent["out_trade_no"], ["body"] = sent["body"], ["total_fee"] = "50.00", ["trade_no"] = "2088" + U + uid, ["trade_status"] = Finished }, "alikey");
        // Sending the same notice twice must answer success both times, yet leave one payment row
        // and a balance of 50, not 100.
        Assert.Equal("success|success", Notify(notice) + "|" + Notify(notice));
        Assert.Equal("1|50|50|1", Row("select count(p.id) n,max(p.moneys) m,max(u.money1) b,count(p.addtime) t from pay p,u where p.uid=u.id and u.id=@i", uid, "n", "m", "b", "t"));
    }

    [Fact]
    public void ChinabankPaysAnOrderWithAGoodSignature()
    {
        Banks();
        var ono = Order(88.5);
        var form = site.Browser().Get($"OnlinePayment/chinabank/pay.aspx?Id={ono}&Je=1");
        // Reads a hidden field's value from the form the page posts onward to the bank.
        string F(string n) => Regex.Match(form, $"name=\"{n}\" value=\"([^\"]*)\"").Groups[1].Value;
        Assert.Equal($"{ono}|88.5|1001", F("v_oid") + "|" + F("v_amount") + "|" + F("v_mid"));
        // The outgoing digest is the upper-cased MD5 of amount, currency, order number, merchant
        // id, receive address and key.
        Assert.Equal(Site.Md5("88.5CNY" + ono + "1001" + site.Url + "OnlinePayment/chinabank/Receive.aspxcbkey").ToUpper(), F("v_md5info"));
        foreach (var (key, answer, state) in new[] { ("wrong", "校验失败", "000"), ("cbkey", "window.close", "100") })
        {
            // The incoming digest hashes order number, status, amount, currency and key, so
            // 2088.5CNY is status 20 followed by the amount 88.5 and CNY. Only cbkey makes the
            // page accept it and mark the order paid.
            Assert.Contains(answer, site.Browser().Get($"OnlinePayment/chinabank/Receive.aspx?v_oid={ono}&v_pstatus=20&v_amount=88.5&v_moneytype=CNY&v_md5str={Site.Md5(ono + "2088.5CNY" + key).ToUpper()}"));
            Assert.Equal(state, Col("state", ono));
        }
    }

    [Fact]
    public void TenpayPaysAnOrderWithAGoodSignature()
    {
        Banks();
        var ono = Order(12.5);
        var sent = Sent(Send(site.Browser(), $"OnlinePayment/tenpay/pay.aspx?Id={ono}&Je=1"));
        // total_fee is in cents, so 12.5 becomes 1250.
        Assert.Equal($"{ono}|1250|{site.Url}OnlinePayment/tenpay/return_url.aspx", string.Join("|", sent["sp_billno"], sent["total_fee"], sent["return_url"]));
        Assert.Equal(TenSign(sent, "tenkey"), sent["sign"]);
        // transaction_id is echoed back from the outgoing request.
        var back = new Dictionary<string, string> { ["sp_billno"] = ono, ["transaction_id"] = sent["transaction_id"], ["total_fee"] = "1250", ["pay_result"] = "0" };
        Assert.Contains("认证签名失败", Get("OnlinePayment/tenpay/return_url.aspx", Signed(back, "wrong", true)));
        Assert.Equal("000", Col("state", ono));
        // new(back) copies the dictionary, so back keeps 1250. A good signature over a total of
        // 1000 still leaves the order unpaid.
        Get("OnlinePayment/tenpay/return_url.aspx", Signed(new(back) { ["total_fee"] = "1000" }, "tenkey", true));
        Assert.Equal("000", Col("state", ono));
        Assert.Contains("show.aspx", Get("OnlinePayment/tenpay/return_url.aspx", Signed(back, "tenkey", true)));
        Assert.Equal("100|财付通[已经支付]", Col("state", ono) + "|" + Col("payment", ono));
        var escrow = Order(5);
        // The show page takes different fields, with status 3 and the order number in mch_vno, and
        // marks that order paid as well.
        Assert.Contains("支付成功", Get("OnlinePayment/tenpay/show_url.aspx", Signed(new() { ["retcode"] = "0", ["status"] = "3", ["mch_vno"] = escrow }, "tenkey", true)));
        Assert.Equal("100", Col("state", escrow));
    }
}
