// Stand-in for the CMS host's visitor-group types and its request events.
using System;
using System.Security.Principal;
using System.Web;
using System.Web.Hosting;

namespace EPiServer.Personalization.VisitorGroups;

public class VisitorGroupCriterionAttribute : Attribute
{
    public string DisplayName { get; set; }
    public string Description { get; set; }
    public string Category { get; set; }
}

public enum MatchStringType
{
    Equals,
    StartsWith,
    EndsWith,
    Contains
}

public static class StringMatchHelper
{
    public static bool IsMatch(string value, string target, MatchStringType matchType)
    {
        return value != null && (matchType == MatchStringType.StartsWith ? value.StartsWith(target)
            : matchType == MatchStringType.EndsWith ? value.EndsWith(target)
            : matchType == MatchStringType.Contains ? value.Contains(target)
            : value == target);
    }
}

public interface ICriterionModel
{
    ICriterionModel Copy();
}

public abstract class CriterionModelBase : ICriterionModel
{
    public abstract ICriterionModel Copy();

    protected ICriterionModel ShallowCopy()
    {
        return (ICriterionModel)MemberwiseClone();
    }
}

public abstract class CriterionBase<TModel>
{
    public TModel Model { get; set; }

    public abstract bool IsMatch(IPrincipal principal, HttpContextBase httpContext);

    public virtual void Subscribe(ICriterionEvents criterionEvents)
    {
    }

    public virtual void Unsubscribe(ICriterionEvents criterionEvents)
    {
    }
}

public class CriterionEventArgs : EventArgs
{
    public HttpContextBase HttpContext { get; set; }
}

public interface ICriterionEvents
{
    event EventHandler<CriterionEventArgs> StartRequest;
}

public class CriterionEvents : SimpleWorkerRequest, ICriterionEvents
{
    string _userAgent;

    public CriterionEvents()
        : base("/", "/", "", "", null)
    {
    }

    public event EventHandler<CriterionEventArgs> StartRequest;

    public HttpContextBase RaiseStartRequest(string userAgent)
    {
        _userAgent = userAgent;
        var context = new HttpContextWrapper(new HttpContext(this));
        StartRequest?.Invoke(this, new CriterionEventArgs { HttpContext = context });
        return context;
    }

    /// <summary>
    /// Supplies the User-Agent header, which SimpleWorkerRequest itself leaves null like every
    /// other known header; all other headers still read as null here.
    /// </summary>
    public override string GetKnownRequestHeader(int index)
    {
        return index == HeaderUserAgent ? _userAgent : null;
    }
}
