/*
 * Contract for controls whose text is looked up by ID through a localizer.
 */
using System;
using System.Windows.Forms;

namespace KSuiteCommon
{
    internal interface ILocalizableControl
    {
        ILocalizer Localizer { get; set; }
        String TextID { get; set; }

        void Localize();
    }
}
