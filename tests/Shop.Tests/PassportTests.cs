/*
 * Drives the passport member area end to end. Each test registers its own member through the form,
 * seeds orders, products or balances directly with Site.Sql and Site.Scalar, then checks both
 * rendered pages and stored rows. Name adds random suffixes so tests sharing the one site fixture
 * never clash on names, products or order numbers. Member leaves its browser logged in, Order
 * builds a cpo row with one cpos line for a new cp product, and Login posts the login form of
 * whatever page the browser landed on. Smtp takes the reset mail as a one-shot mail server.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Shop.Tests;

[Collection("site")]
public class PassportTests(Site site)
{
    /// <summary>
    /// Appends the first eight hex digits of a new GUID, so every call gives a different name.
    /// </summary>
    static string Name(string p) => p + Guid.NewGuid().ToString("N")[..8];

    /// <summary>Registers a new member through reg.aspx; the browser stays logged in.</summary>
    (Browser, string Id) Member(string name = null)
    {
        name ??= Name("m");
        var b = site.Browser();
        Assert.Contains("注册成功", b.PostBack("passport/reg.aspx", b.Get("passport/reg.aspx"), new() { ["uid"] = name, ["pwd1"] = "pw123", ["pwd2"] = "pw123", ["btn_ok"] = "注册" }));
        // The id is looked up by name because the registration answer carries none; it is returned
        // as text for reuse in parameters and URLs.
        return (b, site.Scalar("select id from u where username=@n", ("@n", name)).ToString());
    }

    /// <summary>
    /// Posts to usercheck.aspx using the HTML of the page the browser was sent to; sku defaults to
    /// "0".
    /// </summary>
    string Login(Browser b, string page, string name, string pwd, string sku = "0") =>
        b.PostBack("passport/usercheck.aspx", page, new() { ["username11"] = name, ["password11"] = pwd, ["sku"] = sku });

    /// <summary>
    /// Inserts a product priced at moneys, an order with the given state and points, and one line
    /// of quantity 1 at that price. The random order number is used to find the new order's id,
    /// which is returned as text.
    /// </summary>
    string Order(string uid, string state, double moneys, int oscore = 0)
    {
        var ono = Name("o");
        var pid = site.Scalar("insert into cp(s_mc,s_jg) values(@n,@j); select max(id) from cp", ("@n", Name("p")), ("@j", moneys));
        var id = site.Scalar("insert into cpo(ono,uid,state,moneys,oscore) values(@o,@u,@s,@m,@sc); select id from cpo where ono=@o",
            ("@o", ono), ("@u", uid), ("@s", state), ("@m", moneys), ("@sc", oscore)).ToString();
        site.Sql("insert into cpos(oid,pid,pname,psl,pjg,uid) values(@o,@p,'item',1,@m,@u)", ("@o", id), ("@p", pid), ("@m", moneys), ("@u", uid));
        return id;
    }

    [Fact]
    public void RegisterStoresTheMemberAndRefusesATakenName()
    {
        var name = Name("r");
        var (_, id) = Member(name);
        var row = site.Sql("select password,ul from u where id=@i", ("@i", id)).Rows[0];
        Assert.Equal(Site.Md5("pw123"), row["password"]);
        // Registration stores the MD5 of the password and starts the member at level 1.
        Assert.Equal(1, Convert.ToInt32(row["ul"]));
        var b = site.Browser();
        Assert.Contains("此用户名已经被注册", b.PostBack("passport/reg.aspx", b.Get("passport/reg.aspx"), new() { ["uid"] = name, ["pwd1"] = "x", ["pwd2"] = "x", ["btn_ok"] = "注册" }));
        // The refused registration must add no row, so the count stays at one.
        Assert.Equal(1, Convert.ToInt32(site.Scalar("select count(*) from u where username=@n", ("@n", name))));
    }

    [Fact]
    public void LoginCheckSendsToLoginAndBackAndLoginOutWork()
    {
        var name = Name("l");
        var (_, uid) = Member(name);
        // The wishlist row is inserted directly so the removal request (Lx=1) has something to
        // delete once login completes.
        var wid = site.Scalar("insert into wishlist(uid,pid) values(@u,1); select max(id) from wishlist where uid=@u", ("@u", uid));
        var b = site.Browser();
        var page = b.Get($"passport/wishlist.aspx?Id={wid}&Lx=1");
        // Without a session the page redirects to login with the original URL in redirect.
        Assert.Contains("passport/login.aspx?redirect=", b.LastUrl);
        Assert.Contains("用户名错误", Login(b, page, Name("nobody"), "pw123"));
        Assert.Contains("密码不正确", Login(b, page, name, "wrong"));
        // A correct login carries on to the wishlist removal, whose deleted row is checked next.
        Assert.Contains("取消收藏成功", Login(b, page, name, "pw123", "7"));
        Assert.Equal(0, Convert.ToInt32(site.Scalar("select count(*) from wishlist where id=@w", ("@w", wid))));
        var cookie = b.Cookies.GetCookies(new Uri(site.Url))["shop_user_id"];
        // The login cookie lasts about seven days; the range allows for test run time.
        Assert.InRange((cookie.Expires - DateTime.Now).TotalDays, 6.9, 7.1);
        var again = site.Browser();
        // A fresh browser holding only the cookie value is recognised as the member.
        again.Cookies.Add(new Uri(site.Url), new Cookie("shop_user_id", cookie.Value));
        Assert.Contains(name, again.Get("passport/default.aspx"));
        Assert.Contains(name, b.Get("passport/default.aspx"));
        b.Get("passport/exit.aspx");
        Assert.Contains("passport/login.aspx", b.LastUrl);
        b.Get("passport/default.aspx");
        // After exit the member page sends to login again, with its path URL-encoded in redirect.
        Assert.Contains("passport/login.aspx?redirect=%2fpassport%2fdefault.aspx", b.LastUrl);
    }

    [Fact]
    public void RetrievePasswordMailsANewPasswordAndStoresIt()
    {
        var name = Name("f");
        site.Sql("insert into u(username,password,email) values(@n,@p,'f@example.test')", ("@n", name), ("@p", Site.Md5("old")));
        var b = site.Browser();
        var page = b.Get("passport/retrievepassword.aspx");
        b.Get("Ajax/ValidateCode.aspx");
        // ValidateCode.aspx is requested first in the same browser; code.aspx then returns the
        // code the form expects.
        var code = b.Get("code.aspx");
        // Gives a value that differs from the real code whatever it is.
        var wrong = code == "0000" ? "1111" : "0000";
        Assert.Contains("验证码错误", b.PostBack("passport/retrievepassword.aspx", page, new() { ["username"] = name, ["code"] = wrong, ["btn_state1"] = "x" }));
        // The reset mail is expected on loopback port 25, so the listener starts before the valid
        // post.
        var listener = new TcpListener(IPAddress.Loopback, 25);
        listener.Start();
        var mail = Task.Run(() => Smtp(listener));
        Assert.Contains("新的密码已经成功发送", b.PostBack("passport/retrievepassword.aspx", page, new() { ["username"] = name, ["code"] = code, ["btn_state1"] = "x" }));
        // Waiting here blocks until the server side has read the whole exchange up to QUIT or end
        // of stream.
        var text = mail.Result;
        listener.Stop();
        Assert.Contains("f@example.test", text);
        // The new password is six lowercase hex digits from the mail; both the stored hash and a
        // real login must accept it.
        var pwd = Regex.Match(text, "您的新密码为：([0-9a-f]{6})").Groups[1].Value;
        Assert.Equal(Site.Md5(pwd), site.Scalar("select password from u where username=@n", ("@n", name)));
        Assert.Contains(name, Login(b, b.Get("passport/login.aspx"), name, pwd));
    }

    /// <summary>Takes one mail as a plain SMTP server would; returns the envelope and the decoded message.</summary>
    static string Smtp(TcpListener listener)
    {
        using var client = listener.AcceptTcpClient();
        var r = new StreamReader(client.GetStream());
        var w = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
        var all = new StringBuilder();
        // Greets first, then answers 250 to each command until QUIT or end of stream.
        w.WriteLine("220 localhost");
        for (string line; (line = r.ReadLine()) != null && !line.StartsWith("QUIT");)
        {
            all.Append(line).Append('\n');
            if (line.StartsWith("DATA"))
            {
                w.WriteLine("354 go on");
                // Message lines are copied until the lone dot that ends DATA; the following 250
                // acknowledges the message.
                for (string data; (data = r.ReadLine()) != ".";) all.Append(data).Append('\n');
            }
            w.WriteLine("250 ok");
        }
        w.WriteLine("221 bye");
        var s = all.ToString();
        // Base64 bodies follow a blank line; each candidate is decoded and appended so the
        // password text can be searched, and invalid blocks are skipped.
        foreach (Match m in Regex.Matches(s, @"\n\n([A-Za-z0-9+/=\n]{8,})")) // base64 parts
            try { s += Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[1].Value)); } catch (FormatException) { }
        return s;
    }

    [Fact]
    public void HomeShowsLevelAmountsAndLastTenOrdersAndOrderListPages()
    {
        var (b, uid) = Member();
        site.Sql("update u set ul=2,money1=50,money2=1200,score=30 where id=@u", ("@u", uid));
        // Eleven orders of 10 each; the home page lists the last ten, so only the first order
        // number is missing there.
        var onos = Enumerable.Range(0, 11).Select(_ => site.Scalar("select ono from cpo where id=@i", ("@i", Order(uid, "000", 10))).ToString()).ToList();
        var home = b.Get("passport/default.aspx");
        // With level 2 and 1200 spent the page shows 3800 more to go, so the next threshold is
        // 5000, plus discount 0.98, balance and points.
        foreach (var s in new[] { "铜牌会员", "累计消费：1200.0 元，再消费 3800 元", "折扣：0.98", "帐户余额：50.0 元　积分：30" }) Assert.Contains(s, home);
        Assert.DoesNotContain(onos[0], home);
        Assert.All(onos.Skip(1), o => Assert.Contains(o, home));
        var list = b.Get("passport/order.aspx");
        Assert.DoesNotContain(onos[0], list);
        // The first order sits on page 2 of order.aspx, reached by a Pager1 postback with argument
        // 2.
        Assert.Contains(onos[0], b.PostBack("passport/order.aspx", list, new() { ["__EVENTTARGET"] = "Pager1", ["__EVENTARGUMENT"] = "2" }));
    }

    [Fact]
    public void BalancePaymentIsRefusedWhenShortAndPaysWhenEnough()
    {
        var (b, uid) = Member();
        site.Sql("update u set money1=50 where id=@u", ("@u", uid));
        var id = Order(uid, "000", 80);
        var page = b.Get("passport/orders.aspx?Id=" + id);
        Assert.Contains("btn_state2", page);
        // An 80 order against a 50 balance is refused and stays in state 000.
        Assert.Contains("余额不足", b.PostBack("passport/orders.aspx?Id=" + id, page, new() { ["btn_state1"] = "用余额支付" }));
        Assert.Equal("000", site.Scalar("select state from cpo where id=@i", ("@i", id)));
        site.Sql("update u set money1=100 where id=@u", ("@u", uid));
        Assert.Contains("支付成功", b.PostBack("passport/orders.aspx?Id=" + id, page, new() { ["btn_state1"] = "用余额支付" }));
        var row = site.Sql("select state,payment,time2 from cpo where id=@i", ("@i", id)).Rows[0];
        Assert.Equal("100 站内支付", $"{row["state"]} {row["payment"]}");
        Assert.NotEqual(DBNull.Value, row["time2"]);
        // Paying 80 from 100 leaves 20.
        Assert.Equal(20.0, Convert.ToDouble(site.Scalar("select money1 from u where id=@u", ("@u", uid))));
        var big = Order(uid, "000", 12345678.9);
        site.Sql("update u set money1=12345679 where id=@u", ("@u", uid));
        Assert.Contains("支付成功", b.PostBack("passport/orders.aspx?Id=" + big, b.Get("passport/orders.aspx?Id=" + big), new() { ["btn_state1"] = "用余额支付" }));
        // 12345679 − 12345678.9 leaves 0.1, compared to six decimals so floating rounding does not
        // fail the test.
        Assert.Equal(0.1, Convert.ToDouble(site.Scalar("select money1 from u where id=@u", ("@u", uid))), 6);
        var other = Member().Item1;
        // Another member viewing the same order gets no pay button.
        Assert.DoesNotContain("btn_state1", other.Get("passport/orders.aspx?Id=" + id));
    }

    [Fact]
    public void ConfirmReceiptRatesItemsCreditsTheMemberAndRaisesTheLevel()
    {
        var (b, uid) = Member();
        site.Sql("update u set money2=990 where id=@u", ("@u", uid));
        // An order in state 110 carrying 8 points; confirming receipt should move it to 111.
        var id = Order(uid, "110", 80, 8);
        var page = b.Get("passport/orders.aspx?Id=" + id);
        page = b.PostBack("passport/orders.aspx?Id=" + id, page, new() { ["btn_state3"] = "确认收货" });
        Assert.Contains("orderok.aspx?Id=" + id, b.LastUrl);
        var item = site.Scalar("select id from cpos where oid=@o", ("@o", id));
        // Rating fields are named by a letter plus the order line id; posting them to orderok.aspx
        // completes receipt.
        Assert.Contains("收货完成", b.PostBack(b.LastUrl, page, new() { ["a" + item] = "4", ["b" + item] = "5", ["c" + item] = "3", ["d" + item] = "very good", ["Button1"] = "确认收货" }));
        Assert.Equal("111", site.Scalar("select state from cpo where id=@i", ("@i", id)));
        var u = site.Sql("select money2,score,ul from u where id=@u", ("@u", uid)).Rows[0];
        // money2 goes 990 + 80 = 1070, points rise by the order's 8, and the member reaches level
        // 2.
        Assert.Equal("1070 8 2", $"{u["money2"]} {u["score"]} {u["ul"]}");
        Assert.Contains("very good", b.Get("passport/pinlun.aspx"));
        Assert.Contains("订单编号:" + id, b.Get("passport/score.aspx"));
    }

    [Fact]
    public void ProfileSavesAndPasswordChangeNeedsTheOldPassword()
    {
        var (b, uid) = Member();
        var page = b.Get("passport/userinfo.aspx");
        Assert.Contains("资料修改成功", b.PostBack("passport/userinfo.aspx", page, new() { ["name"] = "张三", ["sex"] = "女", ["tel"] = "010-1", ["phone"] = "139", ["cmbProvince"] = "北京", ["cmbCity"] = "北京", ["cmbArea"] = "东城", ["address"] = "一号", ["code"] = "100000", ["btn_state1"] = "保存" }));
        var u = site.Sql("select name,sex,dq1,address,code from u where id=@u", ("@u", uid)).Rows[0];
        Assert.Equal("张三 女 北京 一号 100000", $"{u["name"]} {u["sex"]} {u["dq1"]} {u["address"]} {u["code"]}");
        page = b.Get("passport/password.aspx");
        Assert.Contains("旧密码不正确", b.PostBack("passport/password.aspx", page, new() { ["PWD1"] = "bad", ["PWD2"] = "new1", ["PWD3"] = "new1", ["btn_state1"] = "修改" }));
        // A wrong old password leaves the stored hash unchanged.
        Assert.Equal(Site.Md5("pw123"), site.Scalar("select password from u where id=@u", ("@u", uid)));
        Assert.Contains("修改成功", b.PostBack("passport/password.aspx", page, new() { ["PWD1"] = "pw123", ["PWD2"] = "new1", ["PWD3"] = "new1", ["btn_state1"] = "修改" }));
        Assert.Equal(Site.Md5("new1"), site.Scalar("select password from u where id=@u", ("@u", uid)));
    }

    [Fact]
    public void AddressesAreAddedEditedListedAndDeleted()
    {
        var (b, uid) = Member();
        var fields = new Dictionary<string, string> { ["ONAME"] = "李四", ["OPHONE"] = "138", ["OTEL"] = "", ["cmbProvince"] = "上海", ["cmbCity"] = "上海", ["cmbArea"] = "黄浦", ["OADDRESS"] = "二号", ["OCODE"] = "200000", ["btn_state1"] = "保存" };
        // Without Id the edit page adds an address; with Id it updates that same row.
        Assert.Contains("编辑收货地址成功", b.PostBack("passport/addressedit.aspx", b.Get("passport/addressedit.aspx"), fields));
        var id = site.Scalar("select id from udz where uid=@u", ("@u", uid));
        fields["OADDRESS"] = "三号";
        Assert.Contains("编辑收货地址成功", b.PostBack("passport/addressedit.aspx?Id=" + id, b.Get("passport/addressedit.aspx?Id=" + id), fields));
        Assert.Equal("三号", site.Scalar("select address from udz where id=@i", ("@i", id)));
        var list = b.Get("passport/address.aspx");
        Assert.Contains("三号", list);
        // The delete postback target may be written with &#39; or with plain quotes, so one of the
        // two groups holds it and they are concatenated.
        var target = Regex.Match(list, @"__doPostBack\(&#39;(data1[^&]*)&#39;|__doPostBack\('(data1[^']*)'");
        b.PostBack("passport/address.aspx", list, new() { ["__EVENTTARGET"] = target.Groups[1].Value + target.Groups[2].Value });
        Assert.Equal(0, Convert.ToInt32(site.Scalar("select count(*) from udz where uid=@u", ("@u", uid))));
    }

    [Fact]
    public void FeedbackIsSentListedAndItsAnswerShownToItsAuthorOnly()
    {
        var (b, uid) = Member();
        var title = Name("t");
        Assert.Contains("谢谢您的反馈", b.PostBack("passport/feedback.aspx", b.Get("passport/feedback.aspx"), new() { ["title"] = title, ["stype"] = "咨询", ["details"] = "hello", ["email"] = "a@b.c", ["btn_state1"] = "提交" }));
        var id = site.Scalar("select id from fb where s_mc=@t and uid=@u and s_lb='咨询'", ("@t", title), ("@u", uid));
        Assert.Contains(title, b.Get("passport/feedback.aspx"));
        Assert.Contains("尚未回复", b.Get("passport/feedbackview.aspx?Id=" + id));
        // The answer is written straight into fb, marking the feedback answered.
        site.Sql("update fb set state='1',s_answer='answered',time2=getdate() where id=@i", ("@i", id));
        Assert.Contains("answered", b.Get("passport/feedbackview.aspx?Id=" + id));
        // A different member opening the same feedback id does not see its title.
        Assert.DoesNotContain(title, Member().Item1.Get("passport/feedbackview.aspx?Id=" + id));
    }

    [Fact]
    public void FavouritesPointsAndBalancePages()
    {
        var (b, uid) = Member();
        var product = Name("p");
        var pid = site.Scalar("insert into cp(s_mc,s_jg) values(@n,12.5); select max(id) from cp where s_mc=@n", ("@n", product));
        // Lx=0 with a product id adds a favourite; Lx=1 with a wishlist id removes it.
        Assert.Contains("alert('收藏成功", b.Get($"passport/wishlist.aspx?Id={pid}&Lx=0"));
        var list = b.Get("passport/wishlist.aspx");
        Assert.Contains(product, list);
        Assert.Contains($"../cart/buy.aspx?productId={pid}&qty=1", list);
        var wid = site.Scalar("select id from wishlist where uid=@u", ("@u", uid));
        Assert.Contains("取消收藏成功", b.Get($"passport/wishlist.aspx?Id={wid}&Lx=1"));
        Assert.DoesNotContain(product, b.Get("passport/wishlist.aspx"));
        // Balances, a recharge in pay and a −5 points entry in us are seeded directly; ye.aspx
        // shows the balance with two decimals, and score.aspx shows the entry.
        site.Sql("update u set money1=66,money2=7,score=9 where id=@u; insert into pay(uid,moneys) values(@u,66); insert into us(uid,vt,v,bz) values(@u,'兑换','-5','x')", ("@u", uid));
        var ye = b.Get("passport/ye.aspx");
        Assert.Contains("帐户余额：<span id=\"lab_m1\">66.00</span>", ye);
        Assert.Contains("<td>66</td>", ye);
        Assert.Contains("<td>-5</td>", b.Get("passport/score.aspx"));
    }
}
