// Stand-in for the EasyEditor inspector plug-in (not EasyEditor itself): the attribute that marks a method as an inspector button.
using System;

namespace EasyEditor
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property)]
    public class InspectorAttribute : Attribute
    {
    }
}
