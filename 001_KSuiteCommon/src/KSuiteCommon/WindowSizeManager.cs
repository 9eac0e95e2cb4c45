/*
 * Process-wide size setting for open forms, reached only through the lazily created Instance.
 * SetSize records the new size, raises SizeChanging, pushes the size to every open BaseForm, then
 * raises SizeChanged. ApplySize can also be called on its own to reapply the current size.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace KSuiteCommon
{
	public class WindowSizeManager
	{
		#region Size

		public enum Size
		{
			Small = 0,
			Medium,
			Large
		}

        #endregion


		#region CreatedHandler
		public delegate void CreatedHandler(Object sender, EventArgs args);
		public event CreatedHandler Created;
		#endregion

		#region SizeChangedHandler (event)
		public delegate void SizeChangedHandler(Object sender, SizeEventArgs args);
		public event SizeChangedHandler SizeChanged;
		public event SizeChangedHandler SizeChanging;
		#endregion

		#region SizeEventArgs
		public class SizeEventArgs : EventArgs
		{
			public Size OldSize { get; set; }
			public Size NewSize { get; set; }
		}
		#endregion

		#region Singleton pattern
		private static WindowSizeManager s_instance;

		// private constructor
		private WindowSizeManager()
		{
            if (Created != null)
            {
                Created(this, new EventArgs());

            }
		}

		// public instance method
		public static WindowSizeManager Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new WindowSizeManager();
				}

				return s_instance;
			}
		}
		#endregion

		#region Window size engine

		/// <summary>
		/// Until SetSize is called, CurrentSize and ApplySize use Large.
		/// </summary>
		private Size m_currentSize = Size.Large;

        //Change the current size and apply the potential changes on all the (opened) forms.
		public void SetSize(Size i_size)
		{
			// An unchanged size returns here without raising either event or touching any form.
			if (i_size == m_currentSize)
			{
				return;
			}

			SizeEventArgs arg = new SizeEventArgs();
			arg.OldSize = m_currentSize;
			arg.NewSize = i_size;
			// The field is updated before SizeChanging fires, so handlers reading CurrentSize
			// already see the new size; OldSize in the arguments is the only record of the
			// previous one.
			m_currentSize = i_size;

			if (SizeChanging != null)
			{
				SizeChanging(this, arg);
			}

            //Search all the opened forms and update them if they are BaseForm.
            ApplySize();

			if (SizeChanged != null)
			{
				SizeChanged(this, arg);
			}
		}

		public Size CurrentSize { get {
            return m_currentSize;
        }}

        public void ApplySize()
        {
            // Only forms derived from BaseForm are updated; all other forms in
            // Application.OpenForms are skipped.
            foreach (Form win in Application.OpenForms)
            {
                if (win is BaseForm)
                {
                    ((BaseForm)win).ApplySize(m_currentSize);
                }
            }
        }
        #endregion
        }
}
