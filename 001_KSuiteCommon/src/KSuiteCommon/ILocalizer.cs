/*
 * Resolves string IDs to text with optional format parameters, shows wait, warning, error and
 * question messages by ID, and raises CultureChanged.
 */
using System;
using System.Windows.Forms;

namespace KSuiteCommon
{
    public interface ILocalizer
    {
        event EventHandler CultureChanged;
        String GetString(String i_stringID, params object[] i_parameters);

        DialogResult WaitMessage(String IDS);
        DialogResult WarningMessage(String IDS);
        DialogResult ErrorMessage(String IDS);
        DialogResult QuestionMessage(String IDS);
    }
}
