// Stand-in for the CMS host's editor widget attribute and enum selection factory.
using System;

namespace EPiServer.Web.Mvc.VisitorGroups;

public class DojoWidgetAttribute : Attribute
{
    public Type SelectionFactoryType { get; set; }
    public string AdditionalOptions { get; set; }
}

public class EnumSelectionFactory
{
    public string[] GetOptions(Type enumType)
    {
        return Enum.GetNames(enumType);
    }
}
