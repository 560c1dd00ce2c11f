/*
 * A small modal dialog for the two event view options. The caller sets pubMaximumEventsNumber and
 * pubShowOnlyLoggerEvents, calls ShowDialog, and reads both back afterwards. The properties map
 * directly onto the up-down control and the check box, and the Close button only closes the
 * window, so there is no separate cancel path.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CSharpUtils;

namespace EventPlugin
{
	public class EventsFilterForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.NumericUpDown prvMaxEventsNumberControl;
        private System.Windows.Forms.CheckBox prvShowOnlyLoggerEvents;
        private System.Windows.Forms.Label prvMaximumEventNumberLabel;
        private System.Windows.Forms.Button prvCloseButton;
 
		private System.ComponentModel.Container components = null;
		//---------------------------------------------------------------------------
        public EventsFilterForm()
		{
			InitializeComponent();
		}
		//---------------------------------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		//---------------------------------------------------------------------------
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.prvMaxEventsNumberControl = new System.Windows.Forms.NumericUpDown();
			this.prvMaximumEventNumberLabel = new System.Windows.Forms.Label();
			this.prvShowOnlyLoggerEvents = new System.Windows.Forms.CheckBox();
			this.prvCloseButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.prvMaxEventsNumberControl)).BeginInit();
			this.SuspendLayout();
			// 
			// prvMaxEventsNumberControl
			// 
			this.prvMaxEventsNumberControl.Location = new System.Drawing.Point(184, 56);
			this.prvMaxEventsNumberControl.Maximum = new System.Decimal(new int[] {
																					  2000,
																					  0,
																					  0,
																					  0});
			this.prvMaxEventsNumberControl.Name = "prvMaxEventsNumberControl";
			this.prvMaxEventsNumberControl.TabIndex = 0;
			// 
			// prvMaximumEventNumberLabel
			// 
			this.prvMaximumEventNumberLabel.Location = new System.Drawing.Point(24, 60);
			this.prvMaximumEventNumberLabel.Name = "prvMaximumEventNumberLabel";
			this.prvMaximumEventNumberLabel.Size = new System.Drawing.Size(144, 16);
			this.prvMaximumEventNumberLabel.TabIndex = 1;
			this.prvMaximumEventNumberLabel.Text = "Maximum Event Number:";
			// 
			// prvShowOnlyLoggerEvents
			// 
			this.prvShowOnlyLoggerEvents.Location = new System.Drawing.Point(24, 16);
			this.prvShowOnlyLoggerEvents.Name = "prvShowOnlyLoggerEvents";
			this.prvShowOnlyLoggerEvents.Size = new System.Drawing.Size(160, 24);
			this.prvShowOnlyLoggerEvents.TabIndex = 2;
			this.prvShowOnlyLoggerEvents.Text = "Show Only Logger Events";
			// 
			// prvCloseButton
			// 
			this.prvCloseButton.Location = new System.Drawing.Point(108, 90);
			this.prvCloseButton.Name = "prvCloseButton";
			this.prvCloseButton.Size = new System.Drawing.Size(112, 24);
			this.prvCloseButton.TabIndex = 3;
			this.prvCloseButton.Text = "Close";
			this.prvCloseButton.Click += new System.EventHandler(this.prvCloseButton_Click);
			// 
			// EventsFilterForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 126);
			this.Controls.Add(this.prvCloseButton);
			this.Controls.Add(this.prvShowOnlyLoggerEvents);
			this.Controls.Add(this.prvMaximumEventNumberLabel);
			this.Controls.Add(this.prvMaxEventsNumberControl);
			this.Name = "EventsFilterForm";
			this.Text = "Events Filter";
			((System.ComponentModel.ISupportInitialize)(this.prvMaxEventsNumberControl)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
        private void prvCloseButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        //---------------------------------------------------------------------------
        public int pubMaximumEventsNumber
        {
            set
            {
                // The up-down range runs from 0 to 2000, so assigning a value outside it throws.
                prvMaxEventsNumberControl.Value = value;
            }
            get
            {
                // The decimal value is cast to int; since no decimal places are configured, it
                // holds whole numbers.
                return (int)prvMaxEventsNumberControl.Value;
            }
        }
        //---------------------------------------------------------------------------
        public bool pubShowOnlyLoggerEvents
        {
            set
            {
                // The check box state is the only storage, so the value is read back from it after
                // the dialog closes.
                prvShowOnlyLoggerEvents.Checked = value;
            }
            get
            {
                return prvShowOnlyLoggerEvents.Checked;
            }
        }
	}
}
