// Does the CMS host's part for one request with a given User-Agent.
using System;
using CriteriaPack.BrowserOSCriterion;
using EPiServer.Personalization.VisitorGroups;
using EPiServer.Web.Mvc.VisitorGroups;

// Builds an OSBrowserCriterition from the arguments, subscribes it to request events, and raises
// one request carrying the given User-Agent. It prints the parsed browser and platform and whether
// the criterion matches, then unsubscribes.
if (args.Length < 5)
{
    // The usage line takes its list of match modes from the selection factory named on
    // OSMatchType's widget attribute.
    var widget = (DojoWidgetAttribute)typeof(OSBrowserModel).GetProperty("OSMatchType").GetCustomAttributes(false)[0];
    var factory = (EnumSelectionFactory)Activator.CreateInstance(widget.SelectionFactoryType);
    Console.WriteLine($"usage: Example.exe \"<user agent>\" <os> <{String.Join("|", factory.GetOptions(typeof(MatchStringType)))}> <browser> <mode>");
    return 1;
}
// Enum.Parse is case-sensitive and throws on an unknown name, so "Contains" works but "contains"
// fails.
MatchStringType Mode(string name) => (MatchStringType)Enum.Parse(typeof(MatchStringType), name);
var model = new OSBrowserModel { OperatingSystem = args[1], OSMatchType = Mode(args[2]), Browser = args[3], BrowserMatchType = Mode(args[4]) };
var criterion = new OSBrowserCriterition { Model = (OSBrowserModel)model.Copy() };
var events = new CriterionEvents();
criterion.Subscribe(events);
var context = events.RaiseStartRequest(args[0]);
Console.WriteLine($"{context.Request.Browser.Browser} on {context.Request.Browser.Platform}");
Console.WriteLine(criterion.IsMatch(null, context) ? "match" : "no match");
criterion.Unsubscribe(events);
return 0;
