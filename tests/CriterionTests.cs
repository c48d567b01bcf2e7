// Tests the OS & Browser criterion as the CMS host joins it.
using CriteriaPack.BrowserOSCriterion;
using EPiServer.Personalization.VisitorGroups;
using EPiServer.Web.Mvc.VisitorGroups;
using Xunit;

namespace Tests;

public class CriterionTests
{
    /// <summary>
    /// The rows below expect this to read as browser IE on platform WinVista, e.g. OS EndsWith
    /// "Vista" plus browser StartsWith "I" matches.
    /// </summary>
    const string IEOnVista = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0)";
    /// <summary>
    /// xUnit makes a fresh class instance per test, so subscriptions never carry from one test to
    /// the next.
    /// </summary>
    CriterionEvents _events = new CriterionEvents();

    [Fact]
    public void IsRegistered()
    {
        Assert.Equal("OS & Browser", ((VisitorGroupCriterionAttribute)typeof(OSBrowserCriterition).GetCustomAttributes(false)[0]).DisplayName);
    }

    [Fact]
    public void SettingsOfferMatchTypesAndCopy()
    {
        Assert.Equal(typeof(EnumSelectionFactory), ((DojoWidgetAttribute)typeof(OSBrowserModel).GetProperty("BrowserMatchType").GetCustomAttributes(false)[0]).SelectionFactoryType);
        // Changing the copy must leave the original's Browser as "IE", so Copy has to return a
        // separate object.
        var model = new OSBrowserModel { Browser = "IE" };
        ((OSBrowserModel)model.Copy()).Browser = "F";
        Assert.Equal("IE", model.Browser);
    }

    /// <summary>
    /// Rows with an empty OS or browser expect a match, so an empty target puts no condition on
    /// that side; omitted match types default to Equals.
    /// </summary>
    [Theory]
    [InlineData("Vista", "I", true, MatchStringType.EndsWith, MatchStringType.StartsWith)]
    [InlineData("XP", "IE", false)]
    [InlineData("WinVista", "F", false)]
    [InlineData("", "IE", true)]
    [InlineData("WinVista", "", true)]
    public void MatchesSetTargetsAfterRequestStart(string os, string browser, bool expected, MatchStringType osMatchType = MatchStringType.Equals, MatchStringType browserMatchType = MatchStringType.Equals)
    {
        var criterion = new OSBrowserCriterition { Model = new OSBrowserModel { OperatingSystem = os, OSMatchType = osMatchType, Browser = browser, BrowserMatchType = browserMatchType } };
        criterion.Subscribe(_events);
        Assert.Equal(expected, criterion.IsMatch(null, _events.RaiseStartRequest(IEOnVista)));
    }

    [Fact]
    public void MatchesEachRequestOnItsOwnUntilUnsubscribed()
    {
        var criterion = new OSBrowserCriterition { Model = new OSBrowserModel { OperatingSystem = "WinVista" } };
        criterion.Subscribe(_events);
        // The first context must keep its own result after a second request with an unknown agent
        // is raised.
        var context = _events.RaiseStartRequest(IEOnVista);
        _events.RaiseStartRequest("Unknown");
        Assert.True(criterion.IsMatch(null, context));
        criterion.Unsubscribe(_events);
        // Once unsubscribed, even the matching agent is expected to give no match.
        Assert.False(criterion.IsMatch(null, _events.RaiseStartRequest(IEOnVista)));
    }
}
