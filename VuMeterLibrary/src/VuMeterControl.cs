/*
 * Draws a VU meter for every recording line and keeps it in a jagged array indexed by channel and
 * then line. SetChannels builds the meters, and the per-line setters address them by channel and
 * line. Meter edits come back as the control's events, carrying channel, line and the meter's own
 * number. The view-mode setters choose one of three children: the status table, a single scrolling
 * panel, or one tab per channel. prvPlaceMeters moves the meters between the single panel and the
 * tabs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VuMeterLibrary
{
  /// <summary>
  /// ch and line locate the meter within the jagged array, and gnum is the number the meter itself
  /// reports.
  /// </summary>
  public delegate void LineStringChangedHandler(object sender, int ch, int line, int gnum, string value);
  public delegate void LineLevelChangedHandler(object sender, int ch, int line, int gnum, float value);

  /// <summary>
  /// One VuMeter per line of every channel, shown on one page or a page per channel, and a status
  /// page with the logger model and versions. gnum is the line's zero-based number over all channels.
  /// </summary>
  public class VuMeterControl : UserControl
  {
    public enum ViewMode { Lines, Status }
    public enum LinesViewMode { SinglePage, MultiPage }

    public event LineLevelChangedHandler LineTriggerLevelChanged;
    public event LineStringChangedHandler LineRecordingModeChanged;
    public event LineStringChangedHandler LineNameChanged;

    /// <summary>
    /// This starts empty rather than null, so Reset and prvForEach are harmless before the first
    /// SetChannels.
    /// </summary>
    private VuMeter[][] prvMeters = new VuMeter[0][];
    private Panel prvSinglePage = new Panel();
    private TabControl prvPages = new TabControl();
    private TableLayoutPanel prvStatus = new TableLayoutPanel();
    /// <summary>
    /// Entries 0 to 5 follow the order of the names in the constructor, and the SetLoggerModel to
    /// SetHardwareVersion setters rely on that order.
    /// </summary>
    private Label[] prvStatusValues = new Label[6];
    private ViewMode prvViewMode = ViewMode.Lines;
    private LinesViewMode prvLinesViewMode = LinesViewMode.MultiPage;

    public VuMeterControl() {
      BackColor = Color.Black;
      prvSinglePage.Dock = DockStyle.Fill;
      prvSinglePage.AutoScroll = true;
      prvPages.Dock = DockStyle.Fill;
      prvStatus.Dock = DockStyle.Fill;
      prvStatus.ColumnCount = 2;
      string[] names = { "Logger model:", "Service version:", "Adapter version:", "Driver version:", "Firmware version:", "Hardware version:" };
      for(int i = 0; i < names.Length; i++) {
        prvStatus.Controls.Add(new Label { Text = names[i], ForeColor = Color.White, AutoSize = true }, 0, i);
        prvStatusValues[i] = new Label { ForeColor = Color.White, AutoSize = true };
        prvStatus.Controls.Add(prvStatusValues[i], 1, i);
      }
      // All three views are always children, and prvShowView keeps exactly one of them visible.
      Controls.AddRange(new Control[] { prvSinglePage, prvPages, prvStatus });
      prvShowView();
    }

    /// <summary> Meters go before their pages: Mono's TabControl fails when focus leaves a cleared page. </summary>
    public void Reset() {
      foreach(VuMeter[] ch in prvMeters)
        foreach(VuMeter m in ch)
          m.Dispose();
      prvMeters = new VuMeter[0][];
      prvPages.TabPages.Clear();
    }

    /// <summary> Builds a meter for every line; lines[ch] is the line count of channel ch. </summary>
    public void SetChannels(int[] lines) {
      // Reset comes first, so the meters and tabs of an earlier layout are gone before the new
      // ones are built.
      Reset();
      prvMeters = new VuMeter[lines.Length][];
      int gnum = 0;
      for(int ch = 0; ch < lines.Length; ch++) {
        prvMeters[ch] = new VuMeter[lines[ch]];
        for(int line = 0; line < lines[ch]; line++, gnum++) {
          // These copies are needed because a C# for-loop variable is shared by every iteration's
          // lambdas; without them each handler would report the final values of ch and line.
          int c = ch, l = line;
          VuMeter m = new VuMeter();
          m.Height = 30;
          m.Dock = DockStyle.Top;
          m.pubSetLineNumber(gnum);
          // Each handler passes through the meter's own number n and value, and adds the channel
          // and line captured above.
          m.pubLineNameHandler = (n, v) => { if(LineNameChanged != null) LineNameChanged(this, c, l, n, v); };
          m.pubLineModeHandler = (n, v) => { if(LineRecordingModeChanged != null) LineRecordingModeChanged(this, c, l, n, v); };
          m.pubTriggerLevelHandler = (n, v) => { if(LineTriggerLevelChanged != null) LineTriggerLevelChanged(this, c, l, n, v); };
          prvMeters[ch][line] = m;
        }
        // A tab is created for every channel even in single-page mode, because prvPlaceMeters
        // indexes TabPages[ch] whenever the mode is switched to multi-page.
        prvPages.TabPages.Add(new TabPage("Channel " + (ch + 1)) { BackColor = Color.Black, AutoScroll = true });
      }
      prvPlaceMeters();
    }

    /// <summary>
    /// These setters index prvMeters directly, so a channel or line outside the last SetChannels
    /// layout throws IndexOutOfRangeException.
    /// </summary>
    public void SetLineName(int ch, int line, string name) { prvMeters[ch][line].pubSetLineName(name); }
    public void SetLineRecordingMode(int ch, int line, string mode) { prvMeters[ch][line].pubSetLineMode(mode); }
    public void SetLineRecordingModes(int ch, int line, string[] modes) { prvMeters[ch][line].pubSetRecModes(modes); }
    public void SetLineVisibility(int ch, int line, bool visible) { prvMeters[ch][line].Visible = visible; }
    public void SetLineTriggerLevel(int ch, int line, float level) { prvMeters[ch][line].pubSetTriggerLevel(level); }
    public void SetLineLocalPath(int ch, int line, string path) { prvMeters[ch][line].pubSetLinePath(path); }
    public void SetLineLevel(int ch, int line, int level) { prvMeters[ch][line].pubSetdBmLevel(level); }
    public void SetLineActive(int ch, int line, bool active) { prvMeters[ch][line].pubSetEnabledRecord(active); }

    /// <summary> The marker and its dragging go together, or a drag is never reported. </summary>
    public void SetLineTriggerLevelEnabled(int ch, int line, bool enabled) {
      prvMeters[ch][line].pubEnableTriggerLevel(enabled);
      prvMeters[ch][line].pubEnableChangeTriggerLevel(enabled);
    }

    /// <summary>
    /// These reach only the meters that exist now; SetChannels builds fresh meters, so the scale
    /// must be set again after each SetChannels.
    /// </summary>
    public void SetMinLevel(float level) { prvForEach(m => m.pubSetVuLevelMin(level)); }
    public void SetLevelRange(float range) { prvForEach(m => m.pubSetVuLevelRange(range)); }
    public void SetGreenLevel(float level) { prvForEach(m => m.pubSetGreenVuLevel(level)); }
    public void SetYellowLevel(float level) { prvForEach(m => m.pubSetYellowVuLevel(level)); }
    public void SetLevelPrecision(string precision) { prvForEach(m => m.pubSetVuLevelPrecision(precision)); }

    public void SetLoggerModel(string v) { prvStatusValues[0].Text = v; }
    public void SetServiceVersion(string v) { prvStatusValues[1].Text = v; }
    public void SetAdapterVersion(string v) { prvStatusValues[2].Text = v; }
    public void SetDriverVersion(string v) { prvStatusValues[3].Text = v; }
    public void SetFirmwareVersion(string v) { prvStatusValues[4].Text = v; }
    public void SetHardwareVersion(string v) { prvStatusValues[5].Text = v; }

    public void SetViewMode(ViewMode mode) {
      prvViewMode = mode;
      prvShowView();
    }

    public void SetLinesViewMode(LinesViewMode mode) {
      // Meters are moved only on a real change; adding a control to another parent's Controls
      // takes it out of its previous parent.
      if(prvLinesViewMode != mode) {
        prvLinesViewMode = mode;
        prvPlaceMeters();
      }
      prvShowView();
    }

    private void prvForEach(Action<VuMeter> action) {
      foreach(VuMeter[] ch in prvMeters)
        foreach(VuMeter m in ch)
          action(m);
    }

    private void prvShowView() {
      // Status wins; otherwise the lines mode picks the single panel or the tabs.
      prvStatus.Visible = prvViewMode == ViewMode.Status;
      prvSinglePage.Visible = !prvStatus.Visible && prvLinesViewMode == LinesViewMode.SinglePage;
      prvPages.Visible = !prvStatus.Visible && !prvSinglePage.Visible;
    }

    /// <summary> Docked to the top, so each page takes its meters last to first. </summary>
    private void prvPlaceMeters() {
      for(int ch = prvMeters.Length - 1; ch >= 0; ch--) {
        // The cast gives both branches the common type Control.
        Control page = (prvLinesViewMode == LinesViewMode.SinglePage) ? (Control)prvSinglePage : prvPages.TabPages[ch];
        for(int line = prvMeters[ch].Length - 1; line >= 0; line--)
          page.Controls.Add(prvMeters[ch][line]);
      }
    }
  }
}
