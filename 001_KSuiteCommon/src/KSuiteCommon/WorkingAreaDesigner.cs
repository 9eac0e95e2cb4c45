/*
 * Removes Dock from the design-time property list before the base designer processes it, so Dock
 * cannot be edited in the designer.
 */
using System.Windows.Forms.Design;
using System.Collections;

namespace KSuiteCommon
{
    internal class WorkingAreaDesigner : ScrollableControlDesigner
    {
        protected override void PreFilterProperties(System.Collections.IDictionary properties)
        {
            properties.Remove("Dock");
            base.PreFilterProperties(properties);
        }
    }
}
