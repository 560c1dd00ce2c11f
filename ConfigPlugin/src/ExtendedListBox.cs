/*
 * Edits a list of strings kept as one comma-separated text. The constructor splits pubStringList
 * into list items. The Add button opens an AddDID dialog and appends its pubDID, and the Remove
 * button deletes the selected item. After each change, prvRecalcString rebuilds pubStringList,
 * which callers read as the result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ConfigPlugin
{
	/// <summary>
	/// Listbox для списков в CConfigDialog.
	/// </summary>
	public class ExtendedListBox : System.Windows.Forms.UserControl
	{
		#region fields
		public string pubStringList;

		private System.Windows.Forms.ListBox prvDIDList;
		private System.Windows.Forms.Button prvAddButton;
		private System.Windows.Forms.Button prvRemoveButton;
		private System.ComponentModel.Container components = null;
		#endregion fields

		#region public methods
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="parStringList">Строка инициализации из парсера.</param>
		public ExtendedListBox(string parStringList)
		{
			InitializeComponent();
			pubStringList=parStringList;
			// A null or empty text gives an empty list. Empty pieces are kept, so "a,,b" gives
			// three items, one of them empty.
			if(pubStringList!=null) if(pubStringList!="")
			{
				char[] lcSeparator={','};
				string[] lcArray=pubStringList.Split(lcSeparator);
				for(int i=0; i<lcArray.Length; i++) prvDIDList.Items.Add(lcArray[i]);
			}
		}
		#endregion public methods

		#region | Windows Form Designer generated code | 
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.prvDIDList = new System.Windows.Forms.ListBox();
			this.prvAddButton = new System.Windows.Forms.Button();
			this.prvRemoveButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// prvDIDList
			// 
			this.prvDIDList.FormattingEnabled = true;
			this.prvDIDList.Location = new System.Drawing.Point(12, 12);
			this.prvDIDList.Name = "prvDIDList";
			this.prvDIDList.Size = new System.Drawing.Size(120, 95);
			this.prvDIDList.TabIndex = 0;
			// 
			// prvAddButton
			// 
			this.prvAddButton.Location = new System.Drawing.Point(148, 12);
			this.prvAddButton.Name = "prvAddButton";
			this.prvAddButton.Size = new System.Drawing.Size(80, 26);
			this.prvAddButton.TabIndex = 1;
			this.prvAddButton.Text = "Add...";
			this.prvAddButton.UseVisualStyleBackColor = true;
			this.prvAddButton.Click+=new System.EventHandler(this.prvAddButton_Click);
			// 
			// prvRemoveButton
			// 
			this.prvRemoveButton.Location = new System.Drawing.Point(148, 50);
			this.prvRemoveButton.Name = "prvRemoveButton";
			this.prvRemoveButton.Size = new System.Drawing.Size(80, 26);
			this.prvRemoveButton.TabIndex = 2;
			this.prvRemoveButton.Text = "Remove";
			this.prvRemoveButton.UseVisualStyleBackColor = true;
			this.prvRemoveButton.Click+=new System.EventHandler(this.prvRemoveButton_Click);
			// 
			// ExtendedListBox
			// 
			this.ClientSize = new System.Drawing.Size(240, 126);
			this.Controls.Add(this.prvRemoveButton);
			this.Controls.Add(this.prvAddButton);
			this.Controls.Add(this.prvDIDList);
			this.Name = "ExtendedListBox";
			this.ResumeLayout(false);
		}
		#endregion

		#region handlers
		private void prvAddButton_Click(object sender, EventArgs e)
		{
			// The dialog receives the control's top-left corner in screen coordinates.
			AddDID lcAddDid=new AddDID(this.PointToScreen(new Point(0,0)));
			lcAddDid.ShowDialog();
			if(lcAddDid.DialogResult==DialogResult.OK)
			{
				prvDIDList.Items.Add(lcAddDid.pubDID);
				prvRecalcString();
			}
			// The dialog is disposed only after pubDID has been read.
			lcAddDid.Dispose();
		}

		private void prvRemoveButton_Click(object sender, EventArgs e)
		{
			int lcIndex=prvDIDList.SelectedIndex;
			// With nothing selected the index is -1, so nothing is removed.
			if(lcIndex>=0 && lcIndex<prvDIDList.Items.Count)
			{
				prvDIDList.Items.RemoveAt(lcIndex);
				prvRecalcString();
			}
		}
		#endregion handlers

		private void prvRecalcString()
		{
			// Example: items "A", "B" and "C" give "A,B,C", with no trailing comma; an empty list
			// gives "".
			pubStringList="";
			for(int i=0; i<prvDIDList.Items.Count; i++)
			{
				pubStringList+=prvDIDList.Items[i].ToString();
				if(i!=(prvDIDList.Items.Count-1)) pubStringList+=",";
			}
		}
	}
}
