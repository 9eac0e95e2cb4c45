using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace KSuiteCommon
{
    /// <summary>
    /// Descriptive a component of GUI to be localizated in any components
    /// </summary>
    internal class PropertyBagObject
    {
        // Target objects where to set properties
        public object Target { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_target">Target object</param>
        public PropertyBagObject(object i_target)
        {
            // The target may be null; TargetType then returns null and IsA and SetProperty will
            // fail on it, so callers should pass a real object.
            Target = i_target;
        }

        /// <summary>
        /// Returns the type of the target object
        /// </summary>
        private Type TargetType
        {
            get { return Target != null ? Target.GetType() : null; }
        }

        /// <summary>
        /// Checks if the object is of the specified type
        /// </summary>
        /// <param name="i_type"></param>
        /// <returns></returns>
        public bool IsA(Type i_type)
        {
            // True when the target's runtime type is i_type or derives from it, so a Form counts
            // as a Control.
            return i_type.IsAssignableFrom(TargetType);
        }

        /// <summary>
        /// Gets the target name 
        /// </summary>
        private string TargetName
        {
            get
            {
                // manage specifically some targets
                if (IsA(typeof(Control)))
                {
                    // Controls, DataGridView columns and XtraGrid columns are named by their Name
                    // property; any other target falls back to ToString(), which is used only for
                    // the log line.
                    return (Target as Control).Name;    // considering the form name (constant)
                }
                if (IsA(typeof(DataGridViewColumn)))
                {
                    return (Target as DataGridViewColumn).Name;
                }
                if (IsA(typeof(DevExpress.XtraGrid.Columns.GridColumn)))
                {
                    return (Target as DevExpress.XtraGrid.Columns.GridColumn).Name;
                }
                // default
                return Target.ToString();
            }
        }

        /// <summary>
        /// Sets property of the target
        /// </summary>
        /// <param name="i_propertyName">Name of the property</param>
        /// <param name="i_value">Value of the property</param>
        public void SetProperty(string i_propertyName, object i_value)
        {
            // skip property items
            if (i_propertyName.StartsWith("Items"))
            {
                // Properties whose names begin with "Items" are never set here, so list contents
                // are not replaced through this path.
                return;
            }

            // get property info
            var pi = TargetType.GetProperty(i_propertyName);
            if (pi == null)
            {
                Console.WriteLine("Property not found: {0}.{1}", TargetName, i_propertyName);
                return;
            }

            // try assign
            try
            {
                // A value the property already takes (an enum, an int for an int?, a Bitmap for an
                // Image) is set as it is. Otherwise Convert.ChangeType, to the underlying type of a
                // nullable, needs the value to implement IConvertible; a string "12" becomes an int
                // 12 for an int property.
                var type = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
                var value = type.IsInstanceOfType(i_value) ? i_value : Convert.ChangeType(i_value, type);
                pi.SetValue(Target, value, null);
            }
            catch (InvalidCastException)
            {
                // A value that cannot become the property's type is skipped, like a missing
                // property, and the property is left unchanged.
                Console.WriteLine("Value not valid for property: {0}.{1}", TargetName, i_propertyName);
            }
        }

    }
}
