/*
 * Drives the obtania page's date and time controls through the site browser: rendering, embedded
 * script resources, day/month/year parsing, the hour/minute/second selects and a host-dependent
 * alert.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Shop.Tests;

[Collection("site")]
public class ObtaNiaTests(Site site)
{
    const string Page = "obtania/Default.aspx";

    /// <summary>
    /// Posts the date box with Show and keeps only the echoed SelectedDate/ValidDateSelected
    /// fragment; a page without it yields an empty string.
    /// </summary>
    string Show(Browser browser, string text) =>
        Regex.Match(browser.PostBack(Page, browser.Get(Page), new() { ["dtDate"] = text, ["btnShow"] = "Show" }), "SelectedDate: [^,]*, ValidDateSelected: \\w+").Value;

    [Fact]
    public void DaintyDateRendersItsCalendarAndPostsThePickedDate()
    {
        var browser = site.Browser();
        var html = browser.Get(Page);
        Assert.Contains("new DateControl(", html);
        // Collects every WebResource.axd URL in the markup, HTML-decoding its query and prefixing
        // obtania/ so it resolves from the page folder.
        var resources = Regex.Matches(html, "[^'\"/]*WebResource\\.axd[^'\"]*").Select(m => "obtania/" + WebUtility.HtmlDecode(m.Value)).ToList();
        // Duplicates are counted once here, but every occurrence is still fetched below.
        Assert.Equal(6, resources.Distinct().Count());
        Assert.All(resources, url => Assert.Equal(HttpStatusCode.OK, browser.Raw(url).StatusCode));
        Assert.Contains(resources, url => browser.Get(url).Contains("function DateControl("));
        // Input is day/month/year, so 15/01/2027 is echoed as 2027-01-15.
        Assert.Equal("SelectedDate: 2027-01-15, ValidDateSelected: True", Show(browser, "15/01/2027"));
    }

    [Fact]
    public void TextThatIsNoDayMonthYearDateIsNotAValidDate()
    {
        var browser = site.Browser();
        Assert.EndsWith("ValidDateSelected: False", Show(browser, "not a date"));
        // 31 February does not exist and 01/13 means month 13, so both fail although the format
        // matches.
        Assert.EndsWith("ValidDateSelected: False", Show(browser, "31/02/2021"));
        Assert.EndsWith("ValidDateSelected: False", Show(browser, "01/13/2021"));
    }

    [Fact]
    public void TimeMachineListsHoursMinutesAndSeconds()
    {
        var html = site.Browser().Get(Page);
        // The pattern refuses to cross the closing select tag, so it looks only inside the hours
        // list: 23 is present and 24 is not.
        Assert.Matches("name=\"tmTimeHours\">(?:(?!</select>)[\\s\\S])*<option value=\"23\">", html);
        Assert.DoesNotMatch("name=\"tmTimeHours\">(?:(?!</select>)[\\s\\S])*<option value=\"24\">", html);
        Assert.Matches("name=\"tmTimeMinutes\">(?:(?!</select>)[\\s\\S])*<option value=\"59\">", html);
        Assert.Contains("name=\"tmTimeSeconds\"", html);
        var browser = site.Browser();
        // An empty seconds field is read as zero, giving 14:30:00.
        html = browser.PostBack(Page, browser.Get(Page), new() { ["tmTimeHours"] = "14", ["tmTimeMinutes"] = "30", ["tmTimeSeconds"] = "", ["btnShow"] = "Show" });
        Assert.Contains("Time: 14:30:00", html);
        Assert.Matches("name=\"tmTimeHours\">(?:(?!</select>)[\\s\\S])*<option value=\"14\" selected=\"selected\">", html);
        Assert.DoesNotContain("alert(", html);
        using var http = new HttpClient();
        var request = new HttpRequestMessage(HttpMethod.Get, site.Url + Page);
        // Requested under another Host header the page carries an alert that the requests through
        // the site URL do not.
        request.Headers.Host = "shop.example.test";
        Assert.Contains("alert(", http.Send(request).Content.ReadAsStringAsync().Result);
    }
}
