// Stand-in for the AdvancedInspector editor package: the attributes and help items that src/ uses, no drawing.
using System;

namespace AdvancedInspector
{
    /// <summary>
    /// The constructor drops the method name in this stub; Advanced Inspector calls that method to
    /// get the help item it shows.
    /// </summary>
    public enum EnumDisplay { Button }
    public enum CollectionDisplay { DropDown }
    public enum HelpType { Info }

    public class AdvancedInspectorAttribute : Attribute
    {
        public AdvancedInspectorAttribute(bool inspectDefaultItems, bool showScript)
        {
        }
    }

    public class InspectAttribute : Attribute
    {
    }

    public class SpacingAttribute : Attribute
    {
        public int Before { get; set; }
        public int After { get; set; }
    }

    public class TabAttribute : Attribute
    {
        public TabAttribute(object tab)
        {
        }
    }

    public class HelpAttribute : Attribute
    {
        public HelpAttribute(string methodName)
        {
        }
    }

    public class EnumAttribute : Attribute
    {
        public EnumAttribute(EnumDisplay display)
        {
        }
    }

    public class CollectionAttribute : Attribute
    {
        public CollectionDisplay Display { get; set; }
    }

    /// <summary>
    /// A help line that the inspector shows
    /// </summary>
    public class HelpItem
    {
        public HelpType type;
        public string message;

        public HelpItem(HelpType type, string message)
        {
            this.type = type;
            this.message = message;
        }
    }
}
