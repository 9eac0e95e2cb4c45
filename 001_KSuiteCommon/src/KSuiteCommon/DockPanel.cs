/*
 * Provides a collapsible side panel. When expanded, it is MaximumWidth wide and shows the right
 * strip with its hide button and the working area. When collapsed, only the left strip with the
 * show button remains, at minimumWidth. ShowControlArea and the two buttons both drive
 * ShowWorkingArea and HideWorkingArea. Child controls go into the working area exposed by
 * ControlsContainer, which fills the space between the strips.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing;

namespace KSuiteCommon
{
    [Designer(typeof(DockControlDesigner))]
	public class DockPanel : System.Windows.Forms.UserControl 
	{
		#region --- Members ---

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button ShowPanelButton;
		private System.Windows.Forms.Panel LeftSidePanel;
		private System.Windows.Forms.Panel RightSidePanel;
		private System.Windows.Forms.Button HidePanelButton;
		private WorkingAreaPanel WorkingArea;

		//-- Members
		private bool showControlArea = true;

        /// <summary>
        /// The collapsed width equals the 20-pixel side strip, so only the show button remains
        /// visible.
        /// </summary>
        private int minimumWidth = 20;
        private int maximumWidth = 300;

		#endregion

		#region --- Properties ---
		
		[Description("Visualizza o nasconde l'area di lavoro"),
		Browsable(true)]
		public bool ShowControlArea
		{
			get
			{
				return showControlArea;
			}
			set
			{
				showControlArea = value; 
				
				// Update interface
				if (showControlArea)
				{
					ShowWorkingArea();
				}
				else
				{
					HideWorkingArea();
				}

				// Redraw
				Refresh();
			}
		}
	
		//
		// Gets the children container
		//
		[Description("Contiene i controlli figli"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Panel ControlsContainer
		{
			get
			{
				return WorkingArea;
			}
		}

		//
		// Gets the hide button
		//
		[Description("Nasconde il pannello"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Button ButtonHide
		{
			get
			{
				return this.HidePanelButton;
			}
		}

		//
		// Gets the show button
		//
		[Description("Mostra il pannello"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Button ButtonShow
		{
			get
			{
				return this.ShowPanelButton;
			}
		}

		[Browsable(true)]
		public int MaximumWidth
		{
			get{ return maximumWidth; }
			set { 
					maximumWidth = value; 
					// The new width is applied at once, even while the panel is collapsed.
					this.Size = new Size(maximumWidth, this.Size.Height);
				}
		}
		#endregion

		#region --- Methods ---

		#region Initialization

		public DockPanel()
		{
			InitializeComponent();

            // Double buffering reduces flicker while the panel is resized.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			
			// This runs ShowWorkingArea, so the width becomes maximumWidth, which is 300, instead
			// of the 425 set in InitializeComponent.
			ShowControlArea = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// WorkingArea is added first and the strips last, so docking places the strips first and
		/// the fill area takes the width between them.
		/// </summary>
		private void InitializeComponent()
		{
			this.ShowPanelButton = new System.Windows.Forms.Button();
			this.LeftSidePanel = new System.Windows.Forms.Panel();
			this.RightSidePanel = new System.Windows.Forms.Panel();
			this.HidePanelButton = new System.Windows.Forms.Button();
			this.WorkingArea = new WorkingAreaPanel();
			this.LeftSidePanel.SuspendLayout();
			this.RightSidePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ShowPanelButton
			// 
			this.ShowPanelButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.ShowPanelButton.Location = new System.Drawing.Point(0, 0);
			this.ShowPanelButton.Name = "ShowPanelButton";
			this.ShowPanelButton.Size = new System.Drawing.Size(20, 357);
			this.ShowPanelButton.TabIndex = 0;
			this.ShowPanelButton.UseVisualStyleBackColor = true;
			this.ShowPanelButton.Click += new System.EventHandler(this.ShowPanelButton_Click);
			// 
			// LeftSidePanel
			// 
			this.LeftSidePanel.BackColor = System.Drawing.Color.Transparent;
			this.LeftSidePanel.Controls.Add(this.ShowPanelButton);
			this.LeftSidePanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.LeftSidePanel.Location = new System.Drawing.Point(0, 0);
			this.LeftSidePanel.Name = "LeftSidePanel";
			this.LeftSidePanel.Size = new System.Drawing.Size(20, 357);
			this.LeftSidePanel.TabIndex = 1;
			// 
			// RightSidePanel
			// 
			this.RightSidePanel.BackColor = System.Drawing.Color.Transparent;
			this.RightSidePanel.Controls.Add(this.HidePanelButton);
			this.RightSidePanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.RightSidePanel.Location = new System.Drawing.Point(405, 0);
			this.RightSidePanel.Name = "RightSidePanel";
			this.RightSidePanel.Size = new System.Drawing.Size(20, 357);
			this.RightSidePanel.TabIndex = 2;
			// 
			// HidePanelButton
			// 
			this.HidePanelButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.HidePanelButton.Location = new System.Drawing.Point(0, 0);
			this.HidePanelButton.Name = "HidePanelButton";
			this.HidePanelButton.Size = new System.Drawing.Size(20, 357);
			this.HidePanelButton.TabIndex = 0;
			this.HidePanelButton.UseVisualStyleBackColor = true;
			this.HidePanelButton.Click += new System.EventHandler(this.HidePanelButton_Click);
			// 
			// WorkingArea
			// 
			this.WorkingArea.AutoScroll = true;
			this.WorkingArea.Location = new System.Drawing.Point(20, 0);
			this.WorkingArea.Name = "WorkingArea";
			this.WorkingArea.Size = new System.Drawing.Size(385, 357);
			this.WorkingArea.TabIndex = 3;
			// 
			// DockPanel
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.WorkingArea);
			this.Controls.Add(this.RightSidePanel);
			this.Controls.Add(this.LeftSidePanel);
			this.Name = "DockPanel";
			this.Size = new System.Drawing.Size(425, 357);
			this.LeftSidePanel.ResumeLayout(false);
			this.RightSidePanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Event handlers

		private void HideWorkingArea ()
		{
			Application.DoEvents();

			// SuspendLayout groups the visibility and size changes into one layout pass, and
			// DoEvents on either side processes pending messages.
			this.SuspendLayout();
			
			LeftSidePanel.Visible = true; //!
			RightSidePanel.Visible = false; //!
			WorkingArea.Visible = false; //!
			
			this.Size = new Size(minimumWidth, this.Size.Height);

			this.ResumeLayout();
			Application.DoEvents();

		}

		private void ShowWorkingArea ()
		{
			Application.DoEvents();

			this.SuspendLayout();

			LeftSidePanel.Visible = false;  //!
			RightSidePanel.Visible = true; //!
			WorkingArea.Visible = true; //!

            this.Size = new Size(maximumWidth, this.Size.Height);

			this.ResumeLayout();
			Application.DoEvents();
		}

		private void ShowPanelButton_Click(object sender, EventArgs e)
		{
			// Sets the field directly, so, unlike the property setter, no Refresh follows.
			showControlArea = true;
			ShowWorkingArea();
		}

		private void HidePanelButton_Click(object sender, EventArgs e)
		{
			showControlArea = false;
			HideWorkingArea();
		}

		#endregion

		#endregion
	}
    
    [Designer(typeof(WorkingAreaDesigner))]
    internal class WorkingAreaPanel : Panel
    {
        public WorkingAreaPanel()
        {
 	        // Dock is fixed to Fill here, and WorkingAreaDesigner removes Dock from the designer,
 	        // so it cannot be changed there.
 	        this.Dock = DockStyle.Fill;
            this.AutoScroll = true;
        }
    }
}
