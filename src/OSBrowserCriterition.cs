/*
 * Decides whether the current visitor's operating system and browser match the editor's settings.
 * When subscribed, a request-start handler stores the browser name and platform reported by
 * ASP.NET in that request's Items, and IsMatch compares those with the model values. A match
 * needs both checks to pass.
 */
using System;
using System.Security.Principal;
using System.Web;
using EPiServer.Personalization.VisitorGroups;

namespace CriteriaPack.BrowserOSCriterion
{
    [VisitorGroupCriterion(DisplayName = "OS & Browser", Description = "Match Operating sytem & Browser name with specified value", Category = "Technical Criteria")]
    public class OSBrowserCriterition : CriterionBase<OSBrowserModel>
    {
        /// <summary>
        /// Keys of the request Items filled on each request start and read by IsMatch, so they stay
        /// empty until the handler has run.
        /// </summary>
        readonly object _operatingSystem = new object();
        readonly object _browser = new object();
        public override bool IsMatch(IPrincipal principal, HttpContextBase httpContext)
        {
            // An empty target skips its check; for example, with OperatingSystem empty and Browser
            // set, only the browser is compared.
            return
             (String.IsNullOrEmpty(Model.OperatingSystem) || StringMatchHelper.IsMatch(httpContext.Items[_operatingSystem] as string,
                Model.OperatingSystem, Model.OSMatchType)) &&
             (String.IsNullOrEmpty(Model.Browser) || StringMatchHelper.IsMatch(httpContext.Items[_browser] as string, Model.Browser,
                Model.BrowserMatchType))
            ;
        }

        public override void Subscribe(ICriterionEvents criterionEvents)
        {
            base.Subscribe(criterionEvents);
            criterionEvents.StartRequest += criterionEvents_StartRequest;
        }

        void criterionEvents_StartRequest(object sender, CriterionEventArgs e)
        {
            e.HttpContext.Items[_browser] = e.HttpContext.Request.Browser.Browser;
            e.HttpContext.Items[_operatingSystem] = e.HttpContext.Request.Browser.Platform;
        }

        public override void Unsubscribe(ICriterionEvents criterionEvents)
        {
            // Detaches the handler first, the reverse of the order used in Subscribe.
            criterionEvents.StartRequest -= criterionEvents_StartRequest;
            base.Unsubscribe(criterionEvents);
        }


    }
}
