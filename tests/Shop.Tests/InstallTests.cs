/*
 * Checks the installer through the shared site fixture. The first test reads the install answer,
 * the stored admin row and both written config files. The second posts a new install form and
 * confirms the installer refuses it and leaves the database and web.config as they were.
 */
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
        // The admin password is expected as an MD5 hash, so the comparison goes through Site.Md5.
        Assert.Equal(Site.Md5(site.AdminPassword), site.Scalar("select s_mm from gl where s_mc=@n", ("@n", site.Admin)));
        var config = new XmlDocument();
        config.Load(Path.Combine(site.Web, "web.config"));
        Assert.Contains("database=shop", config.SelectSingleNode("/configuration/appSettings/add[@key='MsSqlConnStr']/@value").Value);
        var settings = File.ReadAllText(Path.Combine(site.Web, "attached", "web.xml"));
        Assert.Contains("<domainName>" + site.Url + "</domainName>", settings);
    }

    [Fact]
    public void AnInstalledSiteRefusesASecondInstall()
    {
        var browser = site.Browser();
        // A different database name is posted, so a second install that went through would show up
        // in the connection string checked below.
        var answer = browser.PostBack("install/default.aspx", browser.Get("install/default.aspx"), new()
        {
            ["dataip"] = "127.0.0.1,1", ["dataname"] = "other", ["datauser"] = "sa", ["datapass"] = "sa",
            ["username"] = "x", ["password"] = "x", ["domain"] = site.Url, ["ext"] = "aspx", ["btn3"] = "安装",
        });
        Assert.Contains("站点已经安装", answer);
        Assert.DoesNotContain("站点安装成功", answer);
        Assert.Null(site.Scalar("select id from gl where s_mc='x'"));
        Assert.Contains("database=shop", File.ReadAllText(Path.Combine(site.Web, "web.config")));
    }
}
