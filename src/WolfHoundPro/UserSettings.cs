/*
 * Lets the user edit the alert and drop thresholds, band and sound flag held in Settings. On load
 * it sizes the form to the middle of the primary screen, fills the controls from Settings and
 * shows only the threshold panel. Picking an entry in the left-hand list swaps which of the three
 * panels is shown and docked to fill BasePanel. Each Resize handler places child controls as
 * fractions of its panel's size, so the layout follows the form through AdjustPanels and the
 * panels' own Resize events. Settings are written only in OK_Click; closing the form any other way
 * leaves them unchanged.
 */
using System;
using System.Windows.Forms;

namespace WolfHoundPro {
   public partial class UserSettings : Form {
      /// <summary>
      /// These fields are the controls created and wired up in InitializeComponent, which the
      /// constructor must run before any of them are used.
      /// </summary>
      private Panel BasePanel;
      private Panel OkPanel;
      private Button OK;
      private ListBox SettingsList;
      private Panel ListPanel;
      private Panel ThresholdPanel;
      private Label Title;
      private Label Directions;
      private NumericUpDown AlertThreshold;
      private Panel SoundPanel;
      private RadioButton SoundOff;
      private RadioButton SoundOn;
      private Label SoundDirections;
      private Label SoundTitle;
      private Panel BandPanel;
      private Label BandDirections;
      private Label BandTitle;
      private NumericUpDown DropThreshold;
      private Label DropLabel;
      private Label AlertLabel;
      private Label Hint;
      private ComboBox cbBand;

      // --------------------------------------------------------------------
      // constructor

      public UserSettings() {
         InitializeComponent();
      }

      // --------------------------------------------------------------------
      // dispose

      protected override void Dispose(bool disposing) {
         // components stays null unless the designer adds container-owned components, hence the
         // check.
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      // --------------------------------------------------------------------
      // OK button

      private void OK_Click(object sender, EventArgs e) {
         // The casts truncate any fractional part of the decimal control values.
         Settings.AlertThreshold = (int)AlertThreshold.Value;
         Settings.DropThreshold = (int)DropThreshold.Value;
         // This relies on cbBand's items staying in the same order as BandList. With no band
         // selected, as with no unit attached, the band stays as it was.
         if (cbBand.SelectedIndex != -1) Settings.Band = Settings.BandList[cbBand.SelectedIndex].index;
         // SoundOn and SoundOff share a panel, so exactly one is checked and SoundOn alone decides
         // the flag.
         if (SoundOn.Checked) Settings.Sound = true;
         else Settings.Sound = false;
         Close();
      }

      // --------------------------------------------------------------------
      // main layout event handlers

      private void ListPanel_Resize(object sender, EventArgs e) {
         SettingsList.Left = 0;
         SettingsList.Top = 0;
         SettingsList.Width = ListPanel.Width;
         SettingsList.Height = ListPanel.Height;
      }

      private void UserSettings_Load(object sender, EventArgs e) {
         // Quarter offsets plus half sizes centre the form on the primary screen; these
         // assignments also raise Resize, which runs AdjustPanels.
         Left = Screen.PrimaryScreen.Bounds.Width / 4;
         Width = Screen.PrimaryScreen.Bounds.Width / 2;
         Top = Screen.PrimaryScreen.Bounds.Height / 4;
         Height = Screen.PrimaryScreen.Bounds.Height / 2;
         AdjustPanels();
         SoundPanel.Parent = BasePanel;
         ThresholdPanel.Parent = BasePanel;
         BandPanel.Parent = BasePanel;
         // initialize controls
         AlertThreshold.Value = Settings.AlertThreshold;
         // NumericUpDown throws if the stored value lies outside its Minimum and Maximum, which
         // are left at their defaults here.
         DropThreshold.Value = Settings.DropThreshold;
         // ndx tracks each item's position in cbBand, which matches its position in BandList; if
         // no entry's index equals Settings.Band, nothing is selected and SelectedIndex stays -1.
         int ndx = 0;
         foreach (BandItem bi in Settings.BandList) {
            cbBand.Items.Add(bi.name);
            if (bi.index == Settings.Band) cbBand.SelectedIndex = ndx;
            ++ndx;
         }
         if (Settings.Sound) SoundOn.Checked = true;
         else SoundOff.Checked = true;
         // initial selection
         DisableControl(SoundPanel);
         DisableControl(BandPanel);
         EnableControl(ThresholdPanel);
      }

      // --------------------------------------------------------------------
      // SettingsList item selected

      private void SettingsList_SelectedIndexChanged(object sender, EventArgs e) {
         // The cases follow the order of the list items Threshold, Band, Sound.
         switch (SettingsList.SelectedIndex) {
            case -1:
               return;
            case 0:
               DisableControl(SoundPanel);
               DisableControl(BandPanel);
               EnableControl(ThresholdPanel);
               break;
            case 1:
               DisableControl(ThresholdPanel);
               DisableControl(SoundPanel);
               EnableControl(BandPanel);
               break;
            case 2:
               DisableControl(ThresholdPanel);
               DisableControl(BandPanel);
               EnableControl(SoundPanel);
               break;
         }
         // Clearing the selection lets the same item be clicked again and still raise the event;
         // the nested call this causes returns at case -1.
         SettingsList.SelectedIndex = -1;
      }
      private void EnableControl(Control c) {
         c.Enabled = true;
         c.Visible = true;
         // Docking to Fill resizes the panel to BasePanel, which raises its Resize handler and
         // lays out its children.
         c.Dock = DockStyle.Fill;
      }
      private void DisableControl(Control c) {
         c.Enabled = false;
         c.Visible = false;
         // Undocking keeps a hidden panel from competing with the visible one for BasePanel's
         // space.
         c.Dock = DockStyle.None;
      }

      // --------------------------------------------------------------------
      // resize event handlers

      private void UserSettings_Resize(object sender, EventArgs e) {
         AdjustPanels();
      }
      private void ThresholdPanel_Resize(object sender, EventArgs e) {
         // Multiplying before dividing keeps integer precision; at width 400, Directions gets Left
         // 40 and Width 320, centred with 10% margins.
         Directions.Left = 10 * ThresholdPanel.Width / 100;
         Directions.Width = 80 * ThresholdPanel.Width / 100;
         Directions.Top = Title.Bottom;
         Directions.Height = 25 * ThresholdPanel.Height / 100;

         Hint.Left = 10 * ThresholdPanel.Width / 100;
         Hint.Width = 80 * ThresholdPanel.Width / 100;
         Hint.Top = Directions.Bottom;
         Hint.Height = 15 * ThresholdPanel.Height / 100;

         AlertThreshold.Left = ThresholdPanel.Width / 2;
         AlertThreshold.Width = ThresholdPanel.Width / 3;
         // The alert row starts at 60% of the height and the drop row at 80%, each 15% tall, so
         // the rows do not overlap.
         AlertThreshold.Top = 60 * ThresholdPanel.Height / 100;
         AlertThreshold.Height = 15 * ThresholdPanel.Height /100;
         AlertLabel.Left = 0;
         AlertLabel.Width = ThresholdPanel.Width / 3;
         AlertLabel.Top = 60 * ThresholdPanel.Height / 100;
         AlertLabel.Height = AlertThreshold.Height;

         DropThreshold.Left = ThresholdPanel.Width / 2;
         DropThreshold.Width = ThresholdPanel.Width / 3;
         DropThreshold.Top = 80 * ThresholdPanel.Height / 100;
         DropThreshold.Height = 15 * ThresholdPanel.Height / 100;
         DropLabel.Left = 0;
         DropLabel.Width = ThresholdPanel.Width / 3;
         DropLabel.Top = 80 * ThresholdPanel.Height / 100;
         DropLabel.Height = DropThreshold.Height;
      }
      /// <summary>
      /// Uses the form's outer Width and Height; at 1000 by 600, OkPanel spans Top 540 to 600,
      /// ListPanel is 300 wide and BasePanel starts at 300 with width 700.
      /// </summary>
      private void AdjustPanels() {
         OkPanel.Left = 0;
         OkPanel.Width = Width;
         OkPanel.Top = 9 * Height / 10;
         OkPanel.Height = Height / 10;

         ListPanel.Left = 0;
         ListPanel.Width = 3 * Width / 10;
         ListPanel.Top = 0;
         ListPanel.Height = OkPanel.Top;

         // ListPanel must be placed first because BasePanel's Left reads its Right edge.
         BasePanel.Left = ListPanel.Right;
         BasePanel.Width = 7 * Width / 10;
         BasePanel.Top = 0;
         BasePanel.Height = OkPanel.Top;
      }
      private void OkPanel_Resize(object sender, EventArgs e) {
         // Left 40% and width 20% centre the button, with a 2-pixel gap above and below.
         OK.Left = 4 * OkPanel.Width / 10;
         OK.Top = 2;
         OK.Width = 2 * OkPanel.Width / 10;
         OK.Height = OkPanel.Height - 4;
      }

      private void SoundPanel_Resize(object sender, EventArgs e) {
         // Quarter offset and half width centre both radio buttons, stacked at 40% and 60% of the
         // height.
         SoundOn.Left = SoundPanel.Width / 4;
         SoundOn.Width = SoundPanel.Width / 2;
         SoundOn.Top = 4 * SoundPanel.Height / 10;
         SoundOn.Height = 15 * SoundPanel.Height / 100;
         SoundOff.Left = SoundPanel.Width / 4;
         SoundOff.Width = SoundPanel.Width / 2;
         SoundOff.Top = 6 * SoundPanel.Height / 10;
         SoundOff.Height = 15 * SoundPanel.Height / 100;
      }

      private void BandPanel_Resize(object sender, EventArgs e) {
         // One sixth on the left and four sixths wide leave equal one-sixth margins, centring the
         // combo box.
         cbBand.Left = BandPanel.Width / 6;
         cbBand.Width = 4 * BandPanel.Width / 6;
         cbBand.Top = 6 * BandPanel.Height / 10;
         cbBand.Height = 15 * BandPanel.Height / 100;
      }

      private void cbBand_SelectedIndexChanged(object sender, EventArgs e) {

      }
   }
}
