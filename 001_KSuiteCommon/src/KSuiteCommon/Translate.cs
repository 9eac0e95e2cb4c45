using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace KSuiteCommon
{
    /// <summary>
    /// The project's localizer: strings come from the resource set "assembly.folder.resource" of
    /// the named assembly, in the culture given to SetLanguage.
    /// </summary>
    public class Translate : ILocalizer
    {
        private readonly string m_AssemblyName;
        private readonly string m_BaseName;
        private ResourceManager m_Resources;
        /// <summary>
        /// Until SetLanguage runs, lookups use the UI culture that was current when this object was
        /// created.
        /// </summary>
        private CultureInfo m_Culture = CultureInfo.CurrentUICulture;

        public event EventHandler CultureChanged;

        public Translate(string i_assembly, string i_folder, string i_resource)
        {
            m_AssemblyName = i_assembly;
            // For example, ("App", "Resources", "Strings") gives the base name
            // "App.Resources.Strings".
            m_BaseName = string.Join(".", i_assembly, i_folder, i_resource);
        }

        private ResourceManager Resources
        {
            get
            {
                // Created on first lookup. An assembly already loaded under that simple name is
                // preferred; otherwise Assembly.Load runs and throws if it cannot find one.
                if (m_Resources == null)
                {
                    Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.GetName().Name == m_AssemblyName) ?? Assembly.Load(m_AssemblyName);
                    m_Resources = new ResourceManager(m_BaseName, assembly);
                }
                return m_Resources;
            }
        }

        public void SetLanguage(string cultureId)
        {
            m_Culture = new CultureInfo(cultureId);
            // Also sets the calling thread's UI culture, and only that thread's, so forms
            // localised afterwards on it follow the new language.
            Thread.CurrentThread.CurrentUICulture = m_Culture;
            if (CultureChanged != null)
                CultureChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Localizes every open form again in the current language.
        /// </summary>
        public void TranslateAll()
        {
            // The forms are copied to a list first, so forms opened or closed during Localize
            // cannot break the enumeration.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                BaseForm baseForm = form as BaseForm;
                if (baseForm != null && baseForm.Localizer != null)
                    baseForm.Localize();
            }
        }

        /// <summary>
        /// No id gives an empty text; an id the resource set lacks gives the id itself.
        /// </summary>
        public string GetString(string i_stringID, params object[] i_parameters)
        {
            if (i_stringID == null)
                return string.Empty;
            string text = Resources.GetString(i_stringID, m_Culture) ?? i_stringID;
            // With no parameters the text is returned as is, so braces in it are never read as
            // format items.
            return i_parameters.Length > 0 ? string.Format(text, i_parameters) : text;
        }

        public DialogResult WaitMessage(string IDS)
        {
            return MessageBox.Show(GetString(IDS), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public DialogResult WarningMessage(string IDS)
        {
            return MessageBox.Show(GetString(IDS), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public DialogResult ErrorMessage(string IDS)
        {
            return MessageBox.Show(GetString(IDS), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public DialogResult QuestionMessage(string IDS)
        {
            return MessageBox.Show(GetString(IDS), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
