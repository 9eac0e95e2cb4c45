/*
 * Loads .resx files from a resx folder and applies their entries to a live form's controls and
 * grid columns by name, with separate files per window size. ApplyResources gathers file names for
 * every Control type in the inheritance chain, base first: first with the size suffix, then
 * without it. It reads each file that exists and sends each "name.Property" key through FindTarget
 * to a PropertyBagObject wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using log4net;
using System.Globalization;
using System.IO;

namespace KSuiteCommon
{
	/// <summary>
	/// Resource Manager for localization and resizable window.
	/// </summary>
	public class WindowSizeResourceManager : ComponentResourceManager
	{
		public WindowSizeManager.Size Size { get; set; }

		private Type m_targetType;

        /// <summary>
        /// Uses the control's runtime type, so a derived form looks for files named after itself.
        /// </summary>
        public WindowSizeResourceManager(Control i_form, WindowSizeManager.Size i_size)
			: this(i_form.GetType(), i_size)
		{
		}

		public WindowSizeResourceManager(Type i_type, WindowSizeManager.Size i_size)
			: base(i_type)
		{
			Size = i_size;
			m_targetType = i_type;
		}

		protected override string GetResourceFileName(CultureInfo culture)
		{
            return GetResourceFileName(culture, Size, m_targetType);
		}

		private string GetResourceFileName(CultureInfo i_culture, WindowSizeManager.Size? i_size, Type i_type)
		{
			// Example: type MainForm, size value S and culture it-IT give
			// resx\MainForm_S.it-IT.resx. A null size drops the underscore part and a null culture
			// drops the dotted part, giving resx\MainForm.resx.
			return String.Format(@"resx\{0}{1}{2}.resx", i_type.Name, i_size != null ? String.Format("_{0}", i_size) : "", i_culture != null ? String.Format(".{0}", i_culture.Name) : "");
		}
		
        // Supports Inheritated forms and Base Window.
        protected List<string> GetResourceFileNames(CultureInfo culture)
        {
            return GetResourceFileNames(culture, Size);
        }

        private List<string> GetResourceFileNames(CultureInfo i_culture, WindowSizeManager.Size? i_size)
        {
            List<string> fileNames = new List<string>();

            // Climbs BaseType while the type is still a Control, so Control itself is included and
            // the loop stops at its base. A target type that is not a Control yields an empty
            // list.
            for (Type type = m_targetType; typeof(Control).IsAssignableFrom(type); type = type.BaseType)
            {
                fileNames.Add(GetResourceFileName(i_culture, i_size, type));
            }

            fileNames.Reverse();  // Loads Base class first then derived class.

            return fileNames;
        }

		
        public virtual void ApplyResources(object i_form)
        {
            List<String> GeneralFiles = new List<string>();

            // Culture is null here, so no culture suffix is used. The general files are applied
            // after the size-specific ones.
            GeneralFiles.AddRange(GetResourceFileNames(null)); // size based resource
            GeneralFiles.AddRange(GetResourceFileNames(null, null)); // general base resource

            for (int i = 0; i < GeneralFiles.Count; i++)
            {
                try
                {
                    // A missing file is skipped by the FileNotFoundException catch, so every
                    // listed file is optional.
                    using (ResXResourceReader reader = new ResXResourceReader(GeneralFiles[i]))
                        ApplyResources(i_form, reader);
                }
                catch (FileNotFoundException)
                {
                }
            }
        }

		private void ApplyResources(Object i_form, ResXResourceReader reader)
		{
			foreach (DictionaryEntry resource in reader)
			{
				string propertyPlusMaybePath = resource.Key.ToString();
				string[] words = propertyPlusMaybePath.Split(".".ToCharArray());
				// Only keys with exactly one dot are used: button1.Text splits into target button1
				// and property Text. Keys with no dot or with more dots are ignored.
				if (words.Length == 2)
				{
					string targetPath = words[0];
                    if (targetPath.StartsWith(">>")) // Probably WindowsFormsLocalizationAdapter.SmartLocalizableControlResourceSource.WillNotLocalizeMarker
                        continue;

					PropertyBagObject target = FindTarget(i_form, targetPath);
					if (target == null)
					{
						Console.WriteLine("No suitable object found: {0}", targetPath);
						continue;
					}

					string propertyName = words[1];
                    target.SetProperty(propertyName, resource.Value);
				}
			}
		}

		private PropertyBagObject FindTarget(Object i_container, string i_controlName)
		{
			PropertyBagObject res;

            // Grid types are tested before Control because DataGridView is itself a Control. For a
            // grid, only its columns are searched by Name.
            if (i_container is DataGridView)
            {
                DataGridView dgv = i_container as DataGridView;

                foreach (DataGridViewColumn col in dgv.Columns)
                    if (col.Name == i_controlName)
                        return new PropertyBagObject(col);
                return null;
            }
            else if (i_container is DevExpress.XtraGrid.Views.Grid.GridView)
            {
                DevExpress.XtraGrid.Views.Grid.GridView grid = i_container as DevExpress.XtraGrid.Views.Grid.GridView;

                foreach (GridColumn gcol in grid.Columns)
                    if (gcol.Name == i_controlName)
                        return new PropertyBagObject(gcol);
                return null;
            }
            else if (i_container is Control)
			{
				Control parent = i_container as Control;

                if (i_controlName == "$this" || parent.Name == i_controlName)
                    return new PropertyBagObject(i_container);

				Control ctrl = parent.Controls[i_controlName];
				if (ctrl != null)
					return new PropertyBagObject(ctrl);
				
				// Depth-first search once the direct-child lookup fails; the first match in
				// control order wins.
				foreach (Control nextParent in parent.Controls)
				{
					res = FindTarget(nextParent, i_controlName);
					if (res != null)
						return res;
				}
			}

			return null;
		}
	}
}
