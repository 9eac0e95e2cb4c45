using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace KSuiteCommon
{
    //
    //  Provides custom properties and behavior to control in a design/runtime environment
    //
    internal class DockControlDesigner : ParentControlDesigner
    {
        #region --- Methods ---

        //
        //  Initializes the control and the designer
        //
        public override void Initialize (IComponent component)
        {
            // Initialize the base ParentControlDesigner
            base.Initialize(component);

            // Check if this control is a panel
            if ((this.Control.GetType()).Equals(typeof(DockPanel)))
            {
                // Enable the Panel container
                this.EnableDesignMode(((DockPanel)this.Control).ControlsContainer, "ControlsContainer");
            }
        }

        #endregion
    }
}
