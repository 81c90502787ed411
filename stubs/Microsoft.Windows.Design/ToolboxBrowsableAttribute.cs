// Stand-in for the Visual Studio designer's API (Microsoft.Windows.Design), which ships with Visual Studio only.
using System;

namespace Microsoft.Windows.Design
{
    /// <summary>
    /// Tells the designer whether a type is shown in the toolbox.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ToolboxBrowsableAttribute : Attribute
    {
        internal readonly bool browsable;

        public ToolboxBrowsableAttribute(bool browsable)
        {
            this.browsable = browsable;
        }
    }
}
