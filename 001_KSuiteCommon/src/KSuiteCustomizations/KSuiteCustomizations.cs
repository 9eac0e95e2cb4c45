/*
 * Applies per-ID visual overrides to open Windows Forms. The two-argument GetCustomInterface
 * stores one s_Custom chosen by ID. The parameterless overload then matches each open form by name
 * and sets attributes on matching controls. The selecting call must come first, because the walk
 * reads SelectedCustomGraphic.Forms.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;

namespace KSuiteCustomizations
{
	public class KSuiteCustomizations
	{

		/// <summary>
		/// AttributeID holds these codes as int: Size is 0 and the rest follow as 1, 2 and 3. The
		/// switch ignores any other code.
		/// </summary>
		private enum AttributesId
		{
			Size = 0,
			Location,
			Visible,
			ForeColor 
		};

		/// <summary>
		/// Value is unboxed to the exact type its attribute needs (Size, Point, bool or Color). A
		/// value of any other type throws InvalidCastException.
		/// </summary>
		public struct s_Attributes
		{
			public int AttributeID;
			public object Value;
		};

		public struct s_Control
		{
			public string ControlName;
			public s_Attributes[] Attributes;
		};

		public struct s_Form
		{
			public string FormName;
			public s_Control[] Controls;
		};

		public struct s_Custom
		{
			public UInt32 ID;
			public string ApplicationTitle;
			public string SetupName;
			public string IdLanguage;
			public string[] SupportedLanguages;
			public s_Form[] Forms;
		};

		s_Custom SelectedCustomGraphic;

		/// <summary>
		/// An empty array leaves the selection unchanged. Otherwise First throws
		/// InvalidOperationException when no entry has the ID, and the first of any duplicate IDs
		/// wins.
		/// </summary>
		public void GetCustomInterface(s_Custom[] Customs, UInt32 ID)
		{
		   // Cerchiamo tra le personalizzazioni disponibili se ce ne è una per quell'ID
		   if (Customs.Length > 0)
				SelectedCustomGraphic = Customs.First(x => x.ID.Equals(ID));
		}

		public void GetCustomInterface()
		{

		   int FormIndex;

				foreach (Form CurrentForm in Application.OpenForms)
				{

					FormIndex = SelectedCustomGraphic.Forms.ToList().FindIndex(x => x.FormName.Equals(CurrentForm.Name));

					// Se esiste una personalizzazione per la form
					if (FormIndex >= 0)
					{
						// Only the form's direct child controls are matched; controls nested
						// inside containers are not reached.
						foreach (Control CurrentControl in CurrentForm.Controls)
						{
								int ControlIndex = 0;

								// Cerchiamo se esiste il controllo
								ControlIndex = SelectedCustomGraphic.Forms[FormIndex].Controls.ToList().FindIndex(x => x.ControlName.Equals(CurrentControl.Name));

								// Abbiamo trovami un controllo a nostra disposizione
								if (ControlIndex >= 0)
								{
									// Settiamo le caratteristiche del controllo
									foreach (s_Attributes CurrentAttribute in SelectedCustomGraphic.Forms[FormIndex].Controls[ControlIndex].Attributes)
									{
										switch (CurrentAttribute.AttributeID)
										{
											case (int)AttributesId.Size: 
												CurrentControl.Size = (Size)CurrentAttribute.Value;
												break;
											case (int)AttributesId.Location: 
												CurrentControl.Location = (Point)CurrentAttribute.Value;
												break;
											case (int)AttributesId.Visible: 
												CurrentControl.Visible = (bool)CurrentAttribute.Value;
												break;
											case (int)AttributesId.ForeColor: 
												CurrentControl.ForeColor = (Color)CurrentAttribute.Value;
												break;

										}
									}
								}
						}
					}
				}
		}
	}
}
