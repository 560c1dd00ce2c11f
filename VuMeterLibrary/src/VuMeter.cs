/*
 * Builds one strip of a level display: a row of labels for line number, recording mode, line name
 * and numeric level, followed by a VuMeterProgressBar that takes the remaining width. Most pubSet
 * methods store a value or pass it to the bar and then repaint. Layout is recomputed on resize and
 * when a width, the postfix or mode visibility changes, and every label is hidden when the height
 * is too small. User actions leave through three public handler fields, each called with the line
 * number: trigger level changes relayed from the bar, a mode picked from the mode label's context
 * menu, and a name typed into an inline text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using Microsoft.VisualBasic;

namespace VuMeterLibrary
{
  /// <summary>
  /// Indicator of loudness for an audio signal.
  /// </summary>
  public class VuMeter : Control
  {
    public TriggerLevelHandlerI pubTriggerLevelHandler = null;
    public LineModeHandlerI pubLineModeHandler = null;
    public LineNameHandlerI pubLineNameHandler = null;
    
    /// <summary>
    /// Last array passed to pubSetRecModes, kept so an identical list does not rebuild the menu.
    /// </summary>
    private string[] currentModes = new string[0];

    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Text appended after the formatted level in the level label.
    /// </summary>
    private string prvLevelPostfix = "";
    private int prvLevelWidth = 40;
    private int prvLineNameLabelWidth = 200;
    private bool prvShowRecMode = true;

    /// <summary>
    /// Zero-based line number, -1 until set. It is passed unchanged to every handler, while the
    /// label shows it plus one.
    /// </summary>
    private int    prvLineNumber = -1;
    /// <summary>
    /// Cached level, so the label text is rebuilt only when the value changes.
    /// </summary>
    private float  prvdBmLevel = 0;
    private string prvLineMode = "";
    private string prvLineName = "";
    private ToolTip prvToolTip;
    /// <summary>
    /// Numeric format string for float.ToString; "f1" shows one decimal place, so -12.345 is shown
    /// as -12.3.
    /// </summary>
    private string prvPrecision = "f1";
    /// <summary>
    /// Level label color when recording is disabled; prvLevelHangOffColor is used when it is
    /// enabled (see pubSetEnabledRecord).
    /// </summary>
    private Color prvLevelHangOnColor;
    private Color prvLevelHangOffColor;
    private Color prvCommonColor;
    /// <summary>
    /// Root folder of the line's records, used by prvMakeCurrentPath for the tooltip and the
    /// Explorer shortcut.
    /// </summary>
    private string prvLinePath = "";
    /// <summary>
    /// Remembers the caller's choice, so the layout can restore trigger text after hiding it when
    /// space ran out.
    /// </summary>
    private bool prvEnableTriggerLevelText = true;

    private VuMeterProgressBar prvProgressBar = new VuMeterProgressBar();
    private Label  prvLevelLabel = new Label();
    private Label  prvLineNameLabel = new Label();
    private Label  prvLineNumberLabel = new Label();
    private Label  prvLineModeLabel = new Label();
    private TextBox prvLineNameTextBox = new TextBox();
    /// <summary>
    /// Attached to the mode label by prvInitializeRecModeMenu, so a right-click on that label lists
    /// the modes.
    /// </summary>
    private ContextMenu prvRecModeMenu = new ContextMenu();

    /// <summary>
    /// Hooks SizeChanged, so every resize recomputes the layout and repaints.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.SizeChanged += new EventHandler(this.VuMeter_SizeChanged);
    }

    //-----------------------
    // Public methodes
    //-----------------------
    public VuMeter() {
      // Order matters: components must exist before prvInitializeComponent builds the ToolTip on
      // it. The layout call returns at once while the control still has zero width or height.
      this.InitializeComponent();
      prvInitializeComponent();
      prvComputeInternalSizes();
    }

    /// <summary>
    /// Subscribed to the progress bar's trigger handler in prvInitializeComponent. It adds this
    /// meter's line number before passing the level on.
    /// </summary>
    public void pubTriggerLevelEvents(float parTriggerLevel) {
      if(pubTriggerLevelHandler != null) 
        pubTriggerLevelHandler(prvLineNumber, parTriggerLevel);
    }

    /// <summary>
    /// The path goes both to the bar and to this control's own field, which drives the tooltip and
    /// Explorer.
    /// </summary>
    public void pubSetLinePath(string parLinePath) {
      prvProgressBar.pubSetLinePath(parLinePath);
      prvLinePath = parLinePath;
    }
    public void pubSetLineNumber(int parLineNumber) {
      if(prvLineNumber != parLineNumber) {
        prvLineNumber = parLineNumber;
        prvLineNumberLabel.Text = (prvLineNumber + 1).ToString();
      }
      Refresh();
    }
    public void pubSetLineName(string parLineName) {
      if(prvLineName != parLineName) {
        prvLineName = parLineName;
        prvLineNameLabel.Text = prvLineName;
      }
      Refresh();
    }
    public void pubSetLineMode(string parLineMode) {
      if(prvLineMode != parLineMode) {
        prvLineMode = parLineMode;
        prvLineModeLabel.Text = prvLineMode;
      }
      Refresh();
    }

    public void pubSetLevel(int parLevel) {
    }

    /// <summary> Setting of a current sound level in db </summary>
    public void pubSetdBmLevel(float pardBmLevel) {
      // Exact float comparison guards only the label text; the bar receives every value, changed
      // or not.
      if(prvdBmLevel != pardBmLevel) {
        prvdBmLevel = pardBmLevel;
        // A null precision falls back to "f1" at this point only.
        prvLevelLabel.Text = prvdBmLevel.ToString(prvPrecision ?? "f1") + prvLevelPostfix;
      }
      prvProgressBar.pubSetValue(pardBmLevel);
    }

    /// <summary> Enabling record mode. unabled by default </summary>
    public void pubSetEnabledRecord(bool parEnableRecord) {
      // The bar's coloured state mirrors the record flag. The label then takes the "off" color
      // when recording is enabled (yellow by default) and the "on" color otherwise (gray
      // 195,195,195).
      prvProgressBar.pubSetColoured(parEnableRecord);
      prvLevelLabel.ForeColor = (parEnableRecord) ? prvLevelHangOffColor : prvLevelHangOnColor;
    }
    /// <summary> Setting of type of indicator </summary>
    public void pubSetBarType(bool parUnbrokenBar) {
      prvProgressBar.pubSetBarType(parUnbrokenBar);
      Refresh();
    }
    /// <summary> check enabling of a change of the level of activating </summary>
    public bool pubIsChangingTriggerLevel() {
      // Each trigger-level method below passes straight through to the progress bar, which holds
      // the trigger state.
      return(prvProgressBar.pubIsChangingTriggerLevel());
    }
    /// <summary> switch on / off point activating the level </summary>
    public void pubEnableTriggerLevel(bool parEnableTriggerLevel) {
      // The bar is updated and the control repainted only when the requested state differs from
      // the bar's current state.
      if(prvProgressBar.pubGetEnableTriggerLevel() != parEnableTriggerLevel) {
        prvProgressBar.pubEnableTriggerLevel(parEnableTriggerLevel);
        Refresh();
      }
    }
    /// <summary> switch on / off possibility of change of the level of activating </summary>
    public void pubEnableChangeTriggerLevel(bool parEnableChangeTriggerLevel) {
      if(prvProgressBar.pubGetEnableChangeTriggerLevel() != parEnableChangeTriggerLevel) {
        prvProgressBar.pubEnableChangeTriggerLevel(parEnableChangeTriggerLevel);
        Refresh();
      }
    }
    /// <summary> Returns the current level of activating </summary>
    public float pubGetTriggerLevel() {
      return(prvProgressBar.pubGetTriggerLevel());
    }
    /// <summary> Setting of the level of activating </summary>
    public void pubSetTriggerLevel(float parTriggerLevel) {
      prvProgressBar.pubSetTriggerLevel(parTriggerLevel);
      Refresh();
    }
    /// <summary> Setting of the shortest Vu level </summary>
    public void pubSetVuLevelMin(float parVuLevelMin) {
      prvProgressBar.pubSetVuLevelMin(parVuLevelMin);
      Refresh();
    }
    /// <summary> Setting of the range of Vu level </summary>
    public void pubSetVuLevelRange(float parVuLevelRange) {
      prvProgressBar.pubSetVuLevelRange(parVuLevelRange);
      Refresh();
    }
    /// <summary> Setting border between first and second brushes </summary>
    public void pubSetGreenVuLevel(float parGreenVuLevel) {
      prvProgressBar.pubSetGreenVuLevel(parGreenVuLevel);
      Refresh();
    }
    /// <summary> Setting border between second and thirst brushes </summary>
    public void pubSetYellowVuLevel(float parYellowVuLevel) {
      prvProgressBar.pubSetYellowVuLevel(parYellowVuLevel);
      Refresh();
    }
    /// <summary> Setting of the first brush color </summary>
    public void pubSetFirstBrushColor(Color parFirstBrushColor) {
      prvProgressBar.pubSetFirstBrushColor(parFirstBrushColor);
      Refresh();
    }
    /// <summary> Setting of the second brush color </summary>
    public void pubSetSecondBrushColor(Color parSecondBrushColor) {
      prvProgressBar.pubSetSecondBrushColor(parSecondBrushColor);
      Refresh();
    }
    /// <summary> Setting of the third brush color </summary>
    public void pubSetThirdBrushColor(Color parThirdBrushColor) {
      prvProgressBar.pubSetThirdBrushColor(parThirdBrushColor);
      Refresh();
    }
    /// <summary> Setting of the first gray brush color </summary>
    public void pubSetFirstBrushGrayColor(Color parFirstBrushGrayColor) {
      prvProgressBar.pubSetFirstBrushGrayColor(parFirstBrushGrayColor);
      Refresh();
    }
    /// <summary> Setting of the second gray brush color </summary>
    public void pubSetSecondBrushGrayColor(Color parSecondBrushGrayColor) {
      prvProgressBar.pubSetSecondBrushGrayColor(parSecondBrushGrayColor);
      Refresh();
    }
    /// <summary> Setting of the third gray brush color </summary>
    public void pubSetThirdBrushGrayColor(Color parThirdBrushGrayColor) {
      prvProgressBar.pubSetThirdBrushGrayColor(parThirdBrushGrayColor);
      Refresh();
    }
    /// <summary> Setting of the color of trigger level pointy </summary>
    public void pubSetTriggerPointyColor(Color parTriggerPointyColor) {
      prvProgressBar.pubSetTriggerPointyColor(parTriggerPointyColor);
      Refresh();
    }
    /// <summary> Setting of accuracy of representation of a level in db's </summary>
    public void pubSetVuLevelPrecision(string parVuLevelPrecision) {
      // Reformats the current level at once, so the new precision shows without waiting for the
      // next level.
      prvPrecision = parVuLevelPrecision;
      prvLevelLabel.Text = prvdBmLevel.ToString(prvPrecision) + prvLevelPostfix;
      Refresh();
    }
    /// <summary> enabling trigger level text</summary>
    public void pubEnableTriggerLevelText(bool parEnable) {
      // Stores the preference as well as passing it on, because prvComputeInternalSizes consults
      // it when text space returns.
      if(prvEnableTriggerLevelText != parEnable) {
        prvEnableTriggerLevelText = parEnable;
        prvProgressBar.pubEnableTriggerLevelText(parEnable);
      }
      Refresh();
    }

    /// <summary>
    /// Clears both the menu and the cached list, so the next pubSetRecModes call always rebuilds.
    /// </summary>
    public void pubResetModes() {
      prvRecModeMenu.MenuItems.Clear();
      currentModes = new string[0];
    }
    /// <summary>
    /// modes must not be null. The menu is rebuilt only when its length or any element differs from
    /// the cached list. The caller's array reference is kept, so later edits the caller makes to
    /// that same array look identical at the next comparison.
    /// </summary>
    public void pubSetRecModes(string[] modes) {
      bool identical = (currentModes.Length == modes.Length);
      if(identical) {
        for(int i = 0; i < modes.Length; i++) {
          if(modes[i] != currentModes[i]) {
            identical = false;
            break;
          }
        }
      }
      if(!identical) {
        pubResetModes();
        currentModes = modes;
        for(int i = 0; i < currentModes.Length; i++)
          pubAddRecMode(currentModes[i]);
      }
    }
    /// <summary>
    /// Adds an item without touching currentModes, so pubSetRecModes comparisons do not account for
    /// items added this way.
    /// </summary>
    public void pubAddRecMode(string parRecMode) {
      MenuItem item = new MenuItem(parRecMode);
      item.Click += new EventHandler(prvRecModeMenu_Click);
      prvRecModeMenu.MenuItems.Add(item);
    }

    /// <summary> Showing / hiding the mode of record </summary>
    public void pubShowRecMode(bool parShow) {
      // The flag is always stored; visibility and layout change only when the label's current
      // visibility differs.
      prvShowRecMode = parShow;
      if(prvLineModeLabel.Visible != parShow) {
        prvLineModeLabel.Visible = prvShowRecMode;
        prvComputeInternalSizes();
      }
    }

    /// <summary> Setting width of a line's name </summary>
    public void pubSetLineNameWidth(int parWidth) {
      // Layout is recomputed only on a real change, since the name label's width moves the level
      // label and the bar.
      if(prvLineNameLabelWidth != parWidth) {
        prvLineNameLabelWidth = parWidth;
        prvComputeInternalSizes();
      }
      Refresh();
    }
    /// <summary> Setting width of a level </summary>
    public void pubSetLevelWidth(int parWidth) {
      if(prvLevelWidth != parWidth) {
        prvLevelWidth = parWidth;
        prvComputeInternalSizes();
      }
      Refresh();
    }
    /// <summary> Setting postfix of a level </summary>
    public void pubSetLevelPostfix(string parPostfix) {
      // A new postfix re-renders the level text and recomputes the layout.
      if(prvLevelPostfix != parPostfix) {
        prvLevelPostfix = parPostfix;
        prvLevelLabel.Text = prvdBmLevel.ToString(prvPrecision) + prvLevelPostfix;
        prvComputeInternalSizes();
      }
      Refresh();
    }
    /// <summary> Setting of the color of level if the hanging indicator </summary>
    public void pubSetLevelHangOnColor(Color parLevelHangOnColor) {
      prvLevelHangOnColor = parLevelHangOnColor;
      // Re-applies the record-state color using the bar's current coloured flag, so the new color
      // shows at once.
      pubSetEnabledRecord(prvProgressBar.pubGetColoured());
      Refresh();
    }
    /// <summary> Setting of the color of level </summary>
    public void pubSetLevelHangOffColor(Color parLevelHangOffColor) {
      prvLevelHangOffColor = parLevelHangOffColor;
      pubSetEnabledRecord(prvProgressBar.pubGetColoured());
      Refresh();
    }
    /// <summary> Setting of the common text color </summary>
    public void pubSetCommonColor(Color parCommonColor) {
      // This also overwrites the level label color chosen by pubSetEnabledRecord, until that
      // method runs again.
      prvCommonColor = parCommonColor;
      prvLineNumberLabel.ForeColor = prvCommonColor;
      prvLineModeLabel.ForeColor = prvCommonColor;
      prvLineNameLabel.ForeColor = prvCommonColor;
      prvLevelLabel.ForeColor = prvCommonColor;
      Refresh();
    }

    /// <summary>
    /// Disposing components also disposes the ToolTip, which was created on that container.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing)
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the child controls in tab order with sequential TabIndex values and sets the default
    /// colors. It wires clicks on the mode label, level label, bar and control itself to take
    /// focus. The name text box starts hidden, takes at most 31 characters, and overlays the name
    /// label while editing. The line number tooltip text is replaced with the current folder path
    /// each time it pops up.
    /// </summary>
    private void prvInitializeComponent() {
      int ControlNumber = 0;

      prvToolTip = new ToolTip(components);
      prvLevelHangOnColor = Color.FromArgb(195, 195, 195);
      prvLevelHangOffColor = Color.Yellow;
      prvCommonColor = Color.White;

      // events
      this.MouseClick += new MouseEventHandler(this.VuMeter_MouseClick);

      // line number
      prvLineNumberLabel.Name = "prvLineNumberLabel";
      prvLineNumberLabel.TabIndex = ControlNumber++;
      prvLineNumberLabel.ForeColor = prvCommonColor;
      prvLineNumberLabel.Cursor = Cursors.Hand;
      this.prvLineNumberLabel.MouseClick += new MouseEventHandler(this.prvLineNumberLabel_MouseClick);
      this.Controls.Add(this.prvLineNumberLabel);

      // line mode
      prvLineModeLabel.Name = "prvLineModeLabel";
      prvLineModeLabel.TabIndex = ControlNumber++;
      prvLineModeLabel.ForeColor = prvCommonColor;
      prvLineModeLabel.Cursor = Cursors.Hand;
      this.prvLineModeLabel.MouseClick += new MouseEventHandler(this.VuMeter_MouseClick);
      this.Controls.Add(this.prvLineModeLabel);

      // line name
      prvLineNameLabel.Name = "prvLineNameLabel";
      prvLineNameLabel.TabIndex = ControlNumber++;
      prvLineNameLabel.ForeColor = prvCommonColor;
      prvLineNameLabel.Cursor = Cursors.Hand;
      this.prvLineNameLabel.MouseClick += new MouseEventHandler(this.prvLineNameLabel_MouseClick);
      this.Controls.Add(this.prvLineNameLabel);

      // Name of line
      prvLineNameTextBox.MaxLength = 31;
      prvLineNameTextBox.Name = "prvLineNameTextBox";
      prvLineNameTextBox.TabIndex = ControlNumber++;
      prvLineNameTextBox.BackColor = prvLevelHangOffColor;
      this.prvLineNameTextBox.Leave += new EventHandler(this.prvLineNameTextBox_Leave);
      this.prvLineNameTextBox.KeyPress += new KeyPressEventHandler(this.prvLineNameTextBox_KeyPress);
      this.prvLineNameTextBox.Visible = false;
      this.Controls.Add(this.prvLineNameTextBox);

      // level label
      prvLevelLabel.Text = prvdBmLevel.ToString(prvPrecision) + prvLevelPostfix;
      prvLevelLabel.Name = "prvLevelLabel";
      prvLevelLabel.TabIndex = ControlNumber++;
      prvLevelLabel.ForeColor = prvCommonColor;
      prvLevelLabel.MouseClick += new MouseEventHandler(this.VuMeter_MouseClick);
      this.Controls.Add(this.prvLevelLabel);

      // prepare context menu
      prvInitializeRecModeMenu();

      // progress bar
      prvProgressBar.Name = "prvProgressBar";
      prvProgressBar.TabIndex = ControlNumber++;
      prvProgressBar.MouseClick += new MouseEventHandler(this.VuMeter_MouseClick);
      this.Controls.Add(this.prvProgressBar);

      // deligates
      prvProgressBar.pubTriggerLevelHandler += new TriggerLevelHandler(this.pubTriggerLevelEvents);

      // tool tips
      prvToolTip.Popup += new PopupEventHandler(this.prvToolTip_Popup);
      prvToolTip.SetToolTip(prvLineModeLabel, "Click right button to change the mode.");
      prvToolTip.SetToolTip(prvLineNumberLabel, "Click left button to view the records.");
      prvToolTip.SetToolTip(prvLineNameLabel, "Click left button to edit the line name.");
    }
    private void prvInitializeRecModeMenu() {
      prvLineModeLabel.ContextMenu = prvRecModeMenu;
    }

    /// <summary>
    /// Selecting the mode already shown does nothing. Otherwise the label is updated first and the
    /// handler is then told the line number and the new mode text.
    /// </summary>
    private void prvRecModeMenu_Click(object sender, EventArgs e) {
      MenuItem menu = (MenuItem) sender;
      if(menu.Text != prvLineMode) {
        pubSetLineMode(menu.Text);
        if(pubLineModeHandler != null)
          pubLineModeHandler(prvLineNumber, menu.Text);
      }
    }
    /// <summary>
    /// There is room for text when the bar's top free space plus the font height fits: top space 10
    /// and font height 13 need a Height of at least 23.
    /// </summary>
    private bool prvIsThereSizeForText() {
      return(prvProgressBar.pubGetTopFreeSpace() + (int) Font.GetHeight() <= Height);
    }
    /// <summary>
    /// Places the children left to right at fixed or configured widths, then gives the bar what
    /// remains.
    /// </summary>
    private void prvComputeInternalSizes() {
      int curRight, childRight, childHeight, childTop;
      
      // A zero width or height (for example before the first sizing) leaves the layout as it is.
      if(Height == 0 || Width == 0) return;
      curRight = 0;
      childRight = 0;
      // Row height comes from the measured text height, and childTop centers the row vertically.
      childHeight = TextRenderer.MeasureText("0", Font).Height;
      childTop = (Size.Height - childHeight) / 2;

      if(prvIsThereSizeForText()) {
        prvLineNumberLabel.Location = new Point(curRight, childTop);
        // Fixed widths: 24 pixels for the number and 48 for the mode. The mode slot takes no space
        // when the mode is hidden.
        prvLineNumberLabel.Size = new Size(24, childHeight);
        curRight += prvLineNumberLabel.Size.Width;
        childRight += prvLineNumberLabel.Size.Width;

        if(prvShowRecMode) {
          prvLineModeLabel.Location = new Point(curRight, childTop);
          prvLineModeLabel.Size = new Size(48, childHeight);
          curRight += prvLineModeLabel.Size.Width;
          childRight += prvLineModeLabel.Size.Width;
        }

        prvLineNameLabel.Location = new Point(curRight, childTop);
        // The text box shares the name label's position and is 5 pixels narrower, so editing
        // appears in place.
        prvLineNameTextBox.Location = new Point(curRight, childTop);
        prvLineNameLabel.Size = new Size(prvLineNameLabelWidth, childHeight);
        prvLineNameTextBox.Size = new Size(prvLineNameLabelWidth - 5, childHeight);
        curRight += prvLineNameLabel.Size.Width;
        childRight += prvLineNameLabel.Size.Width;

        prvLevelLabel.Location = new Point(curRight, childTop);
        prvLevelLabel.Size = new Size(prvLevelWidth, childHeight);
        curRight += prvLevelLabel.Size.Width;
        childRight += prvLevelLabel.Size.Width;
        // Bar height is the font height plus the bar's top free space, and the bar is drawn 5
        // pixels above the row.
        childHeight = (int) (Font.GetHeight() + prvProgressBar.pubGetTopFreeSpace());

        prvLineNumberLabel.Visible = true;
        prvLineModeLabel.Visible = prvShowRecMode;
        prvLineNameLabel.Visible = true;
        prvLevelLabel.Visible = true;

        // Trigger text returns only if the caller has not disabled it through
        // pubEnableTriggerLevelText.
        if(prvEnableTriggerLevelText)
          prvProgressBar.pubEnableTriggerLevelText(true);
      }
      else {
        // If there is no room for text, every label is hidden and the bar fills the full height
        // starting at x = 0 and y = 0 (it is placed 5 pixels above childTop).
        childHeight = Height;
        childTop = 5;
        
        prvLineNumberLabel.Visible = false;
        prvLineModeLabel.Visible = false;
        prvLineNameLabel.Visible = false;
        prvLevelLabel.Visible = false;
        prvProgressBar.pubEnableTriggerLevelText(false);
      }
      // With widths 24 + 48 + 200 + 40 = 312 and Width 500, the bar starts at x = 312 and is 188
      // wide.
      prvProgressBar.Location = new Point(curRight, childTop-5);
      // The width is clamped to 0 when the labels alone are wider than the control.
      prvProgressBar.Size = new Size((Width < childRight) ? 0 : (Width - childRight), childHeight);
    }

    // events
    private void VuMeter_SizeChanged(object sender, EventArgs e) {
      prvComputeInternalSizes();
      Refresh();
    }
    /// <summary>
    /// Leaving the box cancels the edit: the label reappears unchanged and the typed text is not
    /// stored.
    /// </summary>
    private void prvLineNameTextBox_Leave(object sender, System.EventArgs e) {
      prvLineNameLabel.Visible = true;
      prvLineNameTextBox.Visible = false;
    }
    private void prvLineNameTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
      string forbidden_symbols = "\\/:*?\"<>|";
      // The blocked characters are those Windows does not allow in file names; the keystroke is
      // swallowed.
      if(forbidden_symbols.IndexOf(e.KeyChar) >= 0) {
        e.Handled = true;
      }
      else if(e.KeyChar == (char)Keys.Enter && prvLineNameTextBox.Text.Trim().Length > 0) {
        prvLineNameLabel.Visible = true;
        prvLineNameTextBox.Visible = false;

        // The handler is called only when the name actually changes. It receives the untrimmed
        // text before the label and field are updated.
        if(prvLineNameTextBox.Text != prvLineNameLabel.Text) {
          if(pubLineNameHandler != null)
            pubLineNameHandler(prvLineNumber, prvLineNameTextBox.Text);
          prvLineNameLabel.Text = prvLineNameTextBox.Text;
          prvLineName = prvLineNameTextBox.Text;
        }
      } 
      else if(e.KeyChar == (char)Keys.Escape) {
        // Escape cancels the edit the same way leaving the box does.
        prvLineNameLabel.Visible = true;
        prvLineNameTextBox.Visible = false;
      }
    }

    private string prvMakeCurrentPath() {
      DateTime now = DateTime.Now;
      // Builds the dated subfolder name: the year followed by the month and day, each padded to
      // two digits with "D2".
      string path = prvLinePath +  "\\" + now.Year + now.Month.ToString("D2") + now.Day.ToString("D2");
      if(Directory.Exists(path)) {
        return(path);
      }
      else if(Directory.Exists(prvLinePath)) {
        return(prvLinePath);
      }
      // Returns a message instead of a path, and that text then appears in the tooltip and the
      // Explorer command.
      return("Path wasn't found.");
    }
    private void prvToolTip_Popup(object sender, PopupEventArgs e) {
      if(e.AssociatedControl == prvLineNumberLabel) {
        // The handler is detached while SetToolTip runs, so changing the text does not re-enter
        // this handler.
        prvToolTip.Popup -= new PopupEventHandler(this.prvToolTip_Popup); // avoid recursion
        prvToolTip.SetToolTip(prvLineNumberLabel, prvMakeCurrentPath());
        prvToolTip.Popup += new PopupEventHandler(this.prvToolTip_Popup);
      }
    }
    private void prvLineNumberLabel_MouseClick(object sender, MouseEventArgs e) {
      if(e.Button == MouseButtons.Left) {
        // Opens Explorer on the quoted folder without waiting for it to exit (Wait false, timeout
        // -1).
        Interaction.Shell("explorer \"" + prvMakeCurrentPath() + "\"", AppWinStyle.NormalFocus, false, -1);
      }
    }
    private void prvLineNameLabel_MouseClick(object sender, MouseEventArgs e) {
      // Starts inline editing: the text box gets the current name, replaces the label, and takes
      // focus.
      if(prvLineNameLabel.Visible && e.Button == MouseButtons.Left) {
        prvLineNameTextBox.Text = prvLineNameLabel.Text;
        prvLineNameLabel.Visible = false;
        prvLineNameTextBox.Visible = true;
        prvLineNameTextBox.Focus();
      }
    }
    private void VuMeter_MouseClick(object sender, MouseEventArgs e) {
      // Clicks on the meter, the mode and level labels, and the bar all move input focus to the
      // meter.
      Focus();
    }
  }
}
