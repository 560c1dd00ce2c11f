/*
 * Modal dialog that takes a string of digits, at most 16 long, and opens at a screen point the
 * caller gives; after an OK result the caller reads the text through pubDID.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ConfigPlugin
{
	/// <summary>
	/// Summary description for AddDID.
	/// </summary>
	public class AddDID : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button prvAddButton;
		private System.Windows.Forms.Button prvCancelButton;
		private System.Windows.Forms.TextBox prvTextBox;

		private System.ComponentModel.IContainer components = null;

		public AddDID(Point p)
		{
			InitializeComponent();

			// StartPosition is Manual in InitializeComponent, so this Location takes effect.
			this.Location = p;
		}

		public string pubDID
		{
			get{return prvTextBox.Text;}
		}

		/// <summary>
		/// Closes with OK only for 1 to 16 characters that Char.IsDigit accepts, and otherwise the
		/// dialog stays open. For example, 17 digits fail at counter 16, and empty text closes
		/// nothing and shows no message.
		/// </summary>
		private void prvAddButton_Click(object sender, System.EventArgs e)
		{
			char[] chars = prvTextBox.Text.ToCharArray();

			for (int counter = 0; counter < chars.Length; counter++)
			{
				if (!Char.IsDigit(chars[counter]))
				{
					MessageBox.Show("Wrong symbol, it must contain only digits.");
					return;
				}
				if (counter >= 16)
				{
					MessageBox.Show("Too long string, it shouldn't exceed 16 symbols.");
					return;
				}
			}

			if (chars.Length > 0)
			{
				DialogResult = DialogResult.OK;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.prvAddButton = new System.Windows.Forms.Button();
			this.prvCancelButton = new System.Windows.Forms.Button();
			this.prvTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// prvAddButton
			// 
			this.prvAddButton.Location = new System.Drawing.Point(142, 12);
			this.prvAddButton.Name = "prvAddButton";
			this.prvAddButton.Size = new System.Drawing.Size(75, 23);
			this.prvAddButton.TabIndex = 1;
			this.prvAddButton.Text = "Add";
			this.prvAddButton.UseVisualStyleBackColor = true;
			this.prvAddButton.Click += new System.EventHandler(this.prvAddButton_Click);
			this.prvAddButton.DialogResult = System.Windows.Forms.DialogResult.None;
			// 
			// prvCancelButton
			// 
			this.prvCancelButton.Location = new System.Drawing.Point(142, 41);
			this.prvCancelButton.Name = "prvCancelButton";
			this.prvCancelButton.Size = new System.Drawing.Size(75, 23);
			this.prvCancelButton.TabIndex = 2;
			this.prvCancelButton.Text = "Cancel";
			this.prvCancelButton.UseVisualStyleBackColor = true;
			this.prvCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// prvTextBox
			// 
			this.prvTextBox.Location = new System.Drawing.Point(23, 15);
			this.prvTextBox.Name = "prvTextBox";
			this.prvTextBox.Size = new System.Drawing.Size(98, 20);
			this.prvTextBox.TabIndex = 0;
			// 
			// AddDID
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(229, 74);
			this.Controls.Add(this.prvTextBox);
			this.Controls.Add(this.prvCancelButton);
			this.Controls.Add(this.prvAddButton);
			this.Name = "AddDID";
			this.Text = "Add DID";
			this.ResumeLayout(false);
			this.PerformLayout();

			this.AcceptButton = prvAddButton;
			this.CancelButton = prvCancelButton;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.Manual;
		}
		#endregion
	}
}
