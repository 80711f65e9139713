/*
 * Help window of fixed text: a title docked at the top, the text filling the middle and a bottom
 * panel holding OK, which closes the window. OkPanel_Resize places OK each time the panel changes
 * size.
 */
using System;
using System.Windows.Forms;

namespace WolfHoundPro {
   public class HelpBox : Form {
      private Panel OkPanel;
      private Button OK;
      private Label Title;
      private Label HelpText;

      private System.ComponentModel.IContainer components = null;

      // --------------------------------------------------------------------
      // constructor

      public HelpBox() {
         InitializeComponent();
      }

      // --------------------------------------------------------------------
      // dispose

      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      // --------------------------------------------------------------------
      // OK button

      private void OK_Click(object sender, EventArgs e) {
         Close();
      }

      private void OkPanel_Resize(object sender, EventArgs e) {
         // OK spans 40% to 60% of the width, as in the settings dialog.
         OK.Left = 4 * OkPanel.Width / 10;
         // Two pixels stay clear above and below: the designer's 800 by 64 panel gives OK 320 to
         // 480 across and 60 high.
         OK.Top = 2;
         OK.Width = 2 * OkPanel.Width / 10;
         OK.Height = OkPanel.Height - 4;
      }

      private void InitializeComponent() {
         this.OkPanel = new System.Windows.Forms.Panel();
         this.OK = new System.Windows.Forms.Button();
         this.Title = new System.Windows.Forms.Label();
         this.HelpText = new System.Windows.Forms.Label();
         this.OkPanel.SuspendLayout();
         this.SuspendLayout();
         // 
         // OkPanel
         // 
         this.OkPanel.Controls.Add(this.OK);
         this.OkPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.OkPanel.Location = new System.Drawing.Point(0, 561);
         this.OkPanel.Name = "OkPanel";
         this.OkPanel.Size = new System.Drawing.Size(800, 64);
         this.OkPanel.TabIndex = 1;
         this.OkPanel.Resize += new System.EventHandler(this.OkPanel_Resize);
         // 
         // OK
         // 
         this.OK.Location = new System.Drawing.Point(320, 2);
         this.OK.Name = "OK";
         this.OK.Size = new System.Drawing.Size(160, 60);
         this.OK.TabIndex = 0;
         this.OK.Text = "OK";
         this.OK.UseVisualStyleBackColor = true;
         this.OK.Click += new System.EventHandler(this.OK_Click);
         // 
         // Title
         // 
         this.Title.Dock = System.Windows.Forms.DockStyle.Top;
         this.Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.Title.ForeColor = System.Drawing.Color.DarkRed;
         this.Title.Location = new System.Drawing.Point(0, 0);
         this.Title.Name = "Title";
         this.Title.Size = new System.Drawing.Size(800, 39);
         this.Title.TabIndex = 2;
         this.Title.Text = "_____ HELP _____";
         this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // HelpText
         // 
         this.HelpText.Dock = System.Windows.Forms.DockStyle.Fill;
         this.HelpText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.HelpText.ForeColor = System.Drawing.Color.Maroon;
         this.HelpText.Location = new System.Drawing.Point(0, 39);
         this.HelpText.Name = "HelpText";
         this.HelpText.Padding = new System.Windows.Forms.Padding(20);
         this.HelpText.Size = new System.Drawing.Size(800, 522);
         this.HelpText.TabIndex = 3;
         this.HelpText.Text = "REAL TIME shows the signal as it is measured: a bar of the current reading and a chart of the last minute, " +
            "the current band, the last detected frequency and the counts of calls, texts and registrations. CLEAR COUNTS sets the counts to 0.\r\n\r\n" +
            "STATISTICS shows the detections per hour over the last 24 hours.\r\n\r\n" +
            "A detection starts when the reading reaches the alert threshold (the red D-ADD line) and ends when it falls below " +
            "the drop threshold (the green D-DROP line). While it lasts, the menu bar flashes a warning and, with sound on, the program beeps.\r\n\r\n" +
            "A detection longer than 4 seconds is counted as a call, one of 2 to 4 seconds as a text message, and a shorter one as a registration.\r\n\r\n" +
            "SETTINGS sets the alert and drop thresholds, the band for the geographic region and the sound.";
         // 
         // HelpBox
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.RosyBrown;
         this.ClientSize = new System.Drawing.Size(800, 625);
         this.Controls.Add(this.HelpText);
         this.Controls.Add(this.Title);
         this.Controls.Add(this.OkPanel);
         this.Name = "HelpBox";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "Help";
         this.OkPanel.ResumeLayout(false);
         this.ResumeLayout(false);

      }
   }
}
