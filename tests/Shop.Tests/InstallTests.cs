using System.Xml;
using Xunit;

namespace Shop.Tests;

[Collection("site")]
public class InstallTests(Site site)
{
    [Fact]
    public void InstallBuildsTheDatabaseAndWritesTheSettings()
    {
        Assert.Contains("站点安装成功", site.InstallAnswer);
        Assert.Equal(Site.Md5(site.AdminPassword), site.Scalar("select s_mm from gl where s_mc=@n", ("@n", site.Admin)));
        var config = new XmlDocument();
        config.Load(Path.Combine(site.Web, "web.config"));
        Assert.Contains("database=shop", config.SelectSingleNode("/configuration/appSettings/add[@key='MsSqlConnStr']/@value").Value);
        var settings = File.ReadAllText(Path.Combine(site.Web, "attached", "web.xml"));
        Assert.Contains("<domainName>" + site.Url + "</domainName>", settings);
    }

    [Fact]
    public void AWrongDatabaseAddressShowsTheErrorInsteadOfSuccess()
    {
        var browser = site.Browser();
        var page = browser.Get("install/default.aspx");
        var error = Assert.ThrowsAny<Exception>(() => browser.PostBack("install/default.aspx", page, new()
        {
            ["dataip"] = "127.0.0.1,1", ["dataname"] = "other", ["datauser"] = "sa", ["datapass"] = "sa",
            ["username"] = "x", ["password"] = "x", ["domain"] = site.Url, ["ext"] = "aspx", ["btn3"] = "安装",
        }));
        Assert.DoesNotContain("站点安装成功", error.Message);
        Assert.Contains("SqlException", error.Message);
    }
}
