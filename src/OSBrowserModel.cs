/*
 * Holds the editor-entered settings for the OS and browser rule: a target operating system and a
 * target browser name, each with its own matching mode, plus a data identity. The two match-mode
 * properties are shown to editors as selectors whose options come from the enum values. Copy hands
 * back the base class's shallow copy.
 */
using EPiServer.Data;
using EPiServer.Personalization.VisitorGroups;
using EPiServer.Web.Mvc.VisitorGroups;
namespace CriteriaPack.BrowserOSCriterion
{
    public class OSBrowserModel : CriterionModelBase
    {
        string _operating;
        string _browser;
        MatchStringType _browserMatchType;
        MatchStringType _osMatchType;
        Identity _id;

        public string OperatingSystem
        {
            get { return _operating; }
            set { _operating = value; }
        }

        public string Browser
        {
            get { return _browser; }
            set { _browser = value; }
        }

        public EPiServer.Data.Identity Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Each target string has its own mode, so the browser can be matched one way and the OS
        /// another.
        /// </summary>
        [DojoWidget(SelectionFactoryType = typeof(EnumSelectionFactory), AdditionalOptions = "{ selectOnClick: true }")]
        public MatchStringType BrowserMatchType
        {
            get { return _browserMatchType; }
            set { _browserMatchType = value; }
        }

        [DojoWidget(SelectionFactoryType = typeof(EnumSelectionFactory), AdditionalOptions = "{ selectOnClick: true }")]
        public MatchStringType OSMatchType
        {
            get { return _osMatchType; }
            set { _osMatchType = value; }
        }

        public override ICriterionModel Copy()
        {
            return ShallowCopy();
        }
    }
}
