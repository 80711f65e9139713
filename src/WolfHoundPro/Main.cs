/*
 * Runs the main window of a cell-phone detection monitor: a borderless form that draws its own
 * title bar and buttons, a left column that switches between three views sharing one display
 * panel, a flashing alert strip and a status bar. Main_Load opens the database, builds the three
 * views over DisplayPanel, shows the real-time view and then connects to the unit over USB.
 * Measurement readings arrive through the unit's OnMeasureData event and are written to the
 * database. Three form timers poll shared Settings and State values to flash the alert strip, time
 * each detection and start licence checking. Licence checking matches registration codes kept in
 * the registry against a code derived from the unit's serial number, and prompts for a new code
 * when none match.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Threading;
using Evrafen.Registry;

namespace WolfHoundPro
{
    /// <summary>
    /// Owns the device object, the database and the three views for the life of the window. Views
    /// are switched only through ChangeState, so the current view is hibernated before the next one
    /// is restored.
    /// </summary>
    public class Main : System.Windows.Forms.Form
    {
        private const byte FLASH_OFF = 0;
        private const byte FLASH_ON = 1;

        int LastMode = -1;
        /// <summary>
        /// Alternates between FLASH_OFF and FLASH_ON on each FlashTimer tick (every 500 ms);
        /// WarningPanel_Paint reads it to pick red or white.
        /// </summary>
        byte Flash = FLASH_OFF;
        /// <summary>
        /// Created and opened in Main_Load and shared with all three views and the measurement
        /// handler. It is null until Load runs, which is why the closing paths check it.
        /// </summary>
        Evrafen.Data.Database db = null;

        RealTime rt = null;
        Statistics st = null;
        Messages msg = null;

        WolfHoundPro Hound;

        /// <summary>
        /// Set by Connect and cleared by Disconnect; guards the calls that stop, restart or
        /// disconnect measurement.
        /// </summary>
        bool Connected = false;
        /// <summary>
        /// Cursor position minus form location, captured on mouse-down, so that dragging keeps the
        /// grabbed point under the cursor.
        /// </summary>
        int dragOffsetX, dragOffsetY;
        Point NewPoint;
        /// <summary>
        /// True from the first StatusTimer tick that sees Settings.Detected until the tick that
        /// sees it cleared. DetectStart holds the time of that first tick, so durations are
        /// measured to about 250 ms.
        /// </summary>
        bool Detecting = false;
        DateTime DetectStart;

        private System.Windows.Forms.Timer FlashTimer;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tslFirmware;
        private System.Windows.Forms.ToolStripStatusLabel tslSN;
        private System.Windows.Forms.ToolStripStatusLabel tslClock;
        private System.Windows.Forms.Timer StatusTimer;
        private System.Windows.Forms.Timer ClockTimer;
        private Panel TitlePanel;
        private PictureBox pictureBox1;
        private Button MinButton;
        private Button MaxButton;
        private Button CloseButton;
        private PictureBox TitleBox;
        private Panel ModePanel;
        private Button StatisticButton;
        private Button MessageButton;
        private Button RealTimeButton;
        private Panel MenuPanel;
        private Panel DisplayPanel;
        private Button SettingsButton;
        private Button HelpMenuButton;
        private ImageList imageList1;
        private System.Windows.Forms.Timer ValidateTimer;
        

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Disposes the timers and image list that InitializeComponent added to components, then
        /// lets the base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The form's Controls are docked in reverse order of adding, so the status strip takes the
        /// bottom edge, TitlePanel the top, ModePanel the left 200 pixels, MenuPanel the top of
        /// what remains and DisplayPanel the rest. All four timers are enabled as soon as the form
        /// is built.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.FlashTimer = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tslFirmware = new System.Windows.Forms.ToolStripStatusLabel();
            this.tslSN = new System.Windows.Forms.ToolStripStatusLabel();
            this.tslClock = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusTimer = new System.Windows.Forms.Timer(this.components);
            this.ClockTimer = new System.Windows.Forms.Timer(this.components);
            this.TitlePanel = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.MinButton = new System.Windows.Forms.Button();
            this.MaxButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.TitleBox = new System.Windows.Forms.PictureBox();
            this.ModePanel = new System.Windows.Forms.Panel();
            this.StatisticButton = new System.Windows.Forms.Button();
            this.MessageButton = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.RealTimeButton = new System.Windows.Forms.Button();
            this.MenuPanel = new System.Windows.Forms.Panel();
            this.SettingsButton = new System.Windows.Forms.Button();
            this.HelpMenuButton = new System.Windows.Forms.Button();
            this.DisplayPanel = new System.Windows.Forms.Panel();
            this.ValidateTimer = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1.SuspendLayout();
            this.TitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleBox)).BeginInit();
            this.ModePanel.SuspendLayout();
            this.MenuPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // FlashTimer
            // 
            this.FlashTimer.Enabled = true;
            this.FlashTimer.Interval = 500;
            this.FlashTimer.Tick += new System.EventHandler(this.FlashTimer_Tick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.DimGray;
            this.statusStrip1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.statusStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslFirmware,
            this.tslSN,
            this.tslClock});
            this.statusStrip1.Location = new System.Drawing.Point(0, 696);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1183, 32);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 5;
            // 
            // tslFirmware
            // 
            this.tslFirmware.AutoSize = false;
            this.tslFirmware.ForeColor = System.Drawing.Color.White;
            this.tslFirmware.Name = "tslFirmware";
            this.tslFirmware.Size = new System.Drawing.Size(200, 27);
            // 
            // tslSN
            // 
            this.tslSN.AutoSize = false;
            this.tslSN.ForeColor = System.Drawing.Color.White;
            this.tslSN.Name = "tslSN";
            this.tslSN.Size = new System.Drawing.Size(200, 27);
            // 
            // tslClock
            // 
            this.tslClock.AutoSize = false;
            this.tslClock.ForeColor = System.Drawing.Color.White;
            this.tslClock.Name = "tslClock";
            this.tslClock.Size = new System.Drawing.Size(768, 27);
            this.tslClock.Spring = true;
            this.tslClock.Text = "HH:MM:SS";
            this.tslClock.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // StatusTimer
            // 
            this.StatusTimer.Enabled = true;
            this.StatusTimer.Interval = 250;
            this.StatusTimer.Tick += new System.EventHandler(this.StatusTimer_Tick);
            // 
            // ClockTimer
            // 
            this.ClockTimer.Enabled = true;
            this.ClockTimer.Interval = 1000;
            this.ClockTimer.Tick += new System.EventHandler(this.ClockTimer_Tick);
            // 
            // TitlePanel
            // 
            this.TitlePanel.Controls.Add(this.pictureBox1);
            this.TitlePanel.Controls.Add(this.MinButton);
            this.TitlePanel.Controls.Add(this.MaxButton);
            this.TitlePanel.Controls.Add(this.CloseButton);
            this.TitlePanel.Controls.Add(this.TitleBox);
            this.TitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TitlePanel.Location = new System.Drawing.Point(0, 0);
            this.TitlePanel.Name = "TitlePanel";
            this.TitlePanel.Size = new System.Drawing.Size(1183, 91);
            this.TitlePanel.TabIndex = 5;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Gray;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(897, 82);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TitleBox_MouseMove);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TitleBox_MouseDown);
            // 
            // MinButton
            // 
            this.MinButton.BackColor = System.Drawing.Color.DimGray;
            this.MinButton.Font = new System.Drawing.Font("Webdings", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.MinButton.ForeColor = System.Drawing.Color.White;
            this.MinButton.Location = new System.Drawing.Point(971, 2);
            this.MinButton.Name = "MinButton";
            this.MinButton.Size = new System.Drawing.Size(56, 27);
            this.MinButton.TabIndex = 3;
            this.MinButton.Text = "0";
            this.MinButton.UseVisualStyleBackColor = false;
            this.MinButton.Click += new System.EventHandler(this.MinButton_Click);
            // 
            // MaxButton
            // 
            this.MaxButton.BackColor = System.Drawing.Color.DimGray;
            this.MaxButton.Font = new System.Drawing.Font("Webdings", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.MaxButton.ForeColor = System.Drawing.Color.White;
            this.MaxButton.Location = new System.Drawing.Point(1033, 3);
            this.MaxButton.Name = "MaxButton";
            this.MaxButton.Size = new System.Drawing.Size(56, 27);
            this.MaxButton.TabIndex = 2;
            this.MaxButton.Text = "2";
            this.MaxButton.UseVisualStyleBackColor = false;
            this.MaxButton.Click += new System.EventHandler(this.MaxButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.BackColor = System.Drawing.Color.Maroon;
            this.CloseButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CloseButton.ForeColor = System.Drawing.Color.White;
            this.CloseButton.Location = new System.Drawing.Point(1095, 3);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(56, 27);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "X";
            this.CloseButton.UseVisualStyleBackColor = false;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // TitleBox
            // 
            this.TitleBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.TitleBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TitleBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TitleBox.Location = new System.Drawing.Point(0, 0);
            this.TitleBox.Name = "TitleBox";
            this.TitleBox.Size = new System.Drawing.Size(1183, 91);
            this.TitleBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.TitleBox.TabIndex = 0;
            this.TitleBox.TabStop = false;
            this.TitleBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TitleBox_MouseMove);
            this.TitleBox.Resize += new System.EventHandler(this.TitleBox_Resize);
            this.TitleBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TitleBox_MouseDown);
            // 
            // ModePanel
            // 
            this.ModePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.ModePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ModePanel.Controls.Add(this.MessageButton);
            this.ModePanel.Controls.Add(this.StatisticButton);
            this.ModePanel.Controls.Add(this.RealTimeButton);
            this.ModePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.ModePanel.Location = new System.Drawing.Point(0, 91);
            this.ModePanel.Name = "ModePanel";
            this.ModePanel.Size = new System.Drawing.Size(200, 605);
            this.ModePanel.TabIndex = 6;
            // 
            // StatisticButton
            // 
            this.StatisticButton.BackColor = System.Drawing.Color.DimGray;
            this.StatisticButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.StatisticButton.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatisticButton.ForeColor = System.Drawing.Color.White;
            this.StatisticButton.ImageIndex = 3;
            this.StatisticButton.ImageList = this.imageList1;
            this.StatisticButton.Location = new System.Drawing.Point(0, 97);
            this.StatisticButton.Name = "StatisticButton";
            this.StatisticButton.Size = new System.Drawing.Size(196, 93);
            this.StatisticButton.TabIndex = 1;
            this.StatisticButton.Text = "  STATISTICS";
            this.StatisticButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.StatisticButton.UseVisualStyleBackColor = false;
            this.StatisticButton.Click += new System.EventHandler(this.StatisticButton_Click);
            // 
            // MessageButton
            // 
            this.MessageButton.BackColor = System.Drawing.Color.DimGray;
            this.MessageButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.MessageButton.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MessageButton.ForeColor = System.Drawing.Color.White;
            this.MessageButton.Location = new System.Drawing.Point(0, 190);
            this.MessageButton.Name = "MessageButton";
            this.MessageButton.Size = new System.Drawing.Size(196, 93);
            this.MessageButton.TabIndex = 2;
            this.MessageButton.Text = "  MESSAGES";
            this.MessageButton.UseVisualStyleBackColor = false;
            this.MessageButton.Click += new System.EventHandler(this.MessageButton_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "HelpIconDimGray.bmp");
            this.imageList1.Images.SetKeyName(1, "RealTimeIconDimGray.bmp");
            this.imageList1.Images.SetKeyName(2, "SettingsIconDimGray.bmp");
            this.imageList1.Images.SetKeyName(3, "StatsIconDimGray.bmp");
            // 
            // RealTimeButton
            // 
            this.RealTimeButton.BackColor = System.Drawing.Color.DarkRed;
            this.RealTimeButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.RealTimeButton.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RealTimeButton.ForeColor = System.Drawing.Color.White;
            this.RealTimeButton.ImageIndex = 1;
            this.RealTimeButton.ImageList = this.imageList1;
            this.RealTimeButton.Location = new System.Drawing.Point(0, 0);
            this.RealTimeButton.Name = "RealTimeButton";
            this.RealTimeButton.Size = new System.Drawing.Size(196, 97);
            this.RealTimeButton.TabIndex = 0;
            this.RealTimeButton.Text = "  REAL TIME";
            this.RealTimeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.RealTimeButton.UseVisualStyleBackColor = false;
            this.RealTimeButton.Click += new System.EventHandler(this.RealTimeButton_Click);
            // 
            // MenuPanel
            // 
            this.MenuPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.MenuPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MenuPanel.Controls.Add(this.SettingsButton);
            this.MenuPanel.Controls.Add(this.HelpMenuButton);
            this.MenuPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.MenuPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MenuPanel.Location = new System.Drawing.Point(200, 91);
            this.MenuPanel.Name = "MenuPanel";
            this.MenuPanel.Size = new System.Drawing.Size(983, 57);
            this.MenuPanel.TabIndex = 7;
            this.MenuPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.WarningPanel_Paint);
            // 
            // SettingsButton
            // 
            this.SettingsButton.BackColor = System.Drawing.Color.DimGray;
            this.SettingsButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.SettingsButton.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SettingsButton.ForeColor = System.Drawing.Color.White;
            this.SettingsButton.ImageIndex = 2;
            this.SettingsButton.ImageList = this.imageList1;
            this.SettingsButton.Location = new System.Drawing.Point(709, 0);
            this.SettingsButton.Name = "SettingsButton";
            this.SettingsButton.Size = new System.Drawing.Size(135, 53);
            this.SettingsButton.TabIndex = 1;
            this.SettingsButton.Text = "SETTINGS";
            this.SettingsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.SettingsButton.UseVisualStyleBackColor = false;
            this.SettingsButton.Click += new System.EventHandler(this.SettingsButton_Click);
            // 
            // HelpMenuButton
            // 
            this.HelpMenuButton.BackColor = System.Drawing.Color.DimGray;
            this.HelpMenuButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.HelpMenuButton.ForeColor = System.Drawing.Color.White;
            this.HelpMenuButton.ImageIndex = 0;
            this.HelpMenuButton.ImageList = this.imageList1;
            this.HelpMenuButton.Location = new System.Drawing.Point(844, 0);
            this.HelpMenuButton.Name = "HelpMenuButton";
            this.HelpMenuButton.Size = new System.Drawing.Size(135, 53);
            this.HelpMenuButton.TabIndex = 0;
            this.HelpMenuButton.Text = "HELP";
            this.HelpMenuButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.HelpMenuButton.UseVisualStyleBackColor = false;
            this.HelpMenuButton.Click += new System.EventHandler(this.HelpMenuButton_Click);
            // 
            // DisplayPanel
            // 
            this.DisplayPanel.BackColor = System.Drawing.Color.DimGray;
            this.DisplayPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.DisplayPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DisplayPanel.Location = new System.Drawing.Point(200, 148);
            this.DisplayPanel.Name = "DisplayPanel";
            this.DisplayPanel.Size = new System.Drawing.Size(983, 548);
            this.DisplayPanel.TabIndex = 8;
            // 
            // ValidateTimer
            // 
            this.ValidateTimer.Enabled = true;
            this.ValidateTimer.Interval = 250;
            this.ValidateTimer.Tick += new System.EventHandler(this.ValidateTimer_Tick);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkRed;
            this.ClientSize = new System.Drawing.Size(1183, 728);
            this.Controls.Add(this.DisplayPanel);
            this.Controls.Add(this.MenuPanel);
            this.Controls.Add(this.ModePanel);
            this.Controls.Add(this.TitlePanel);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Main";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WolfHound Pro Cell Monitor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Main_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Main_Paint);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.Resize += new System.EventHandler(this.Main_Resize);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.TitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleBox)).EndInit();
            this.ModePanel.ResumeLayout(false);
            this.MenuPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Hound is created here so that the views built in Main_Load can be handed it. Its
        /// measurement handler writes into db, which exists only once Main_Load has run.
        /// </summary>
        public Main()
        {
            InitializeComponent();

            Hound = new WolfHoundPro();
            Hound.OnMeasureData += new MeasureDataHandler(Hound_OnMeasureData);
        
        }

        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            
            Close();
        }

        //Main Status Panel paint -> paints visual alert
        private void WarningPanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            Font f = new Font(FontFamily.GenericMonospace, 16, FontStyle.Regular);
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;

            RectangleF rect = new RectangleF(0, 0, MenuPanel.Width, MenuPanel.Height);

            // While detecting, the strip alternates between a red background with white text and a
            // white background with red text every 500 ms, which gives a one-second flash cycle.
            if (Settings.Detected)
            {
                if (Flash == FLASH_ON)
                {
                    g.FillRectangle(Brushes.Red, rect);
                    g.DrawString("WARNING: CELL PHONE DETECTION!!!", f, Brushes.White, rect, sf);
                }
                else
                {
                    g.FillRectangle(Brushes.White, this.ClientRectangle);
                    g.DrawString("WARNING: CELL PHONE DETECTION!!!", f, Brushes.Red, rect, sf);
                }
            }
            else
            {
                // With no detection the strip is painted plain green with no text.
                g.FillRectangle(Brushes.Green, this.ClientRectangle);
                g.DrawString("", f, Brushes.White, rect, sf);
            }
        }

        /// <summary>
        /// Handles every view's Return event: Mode.Return goes back to the previously shown view,
        /// and any other mode switches to that view. State.Last is read as the argument before
        /// HibernateCurrentState overwrites it, so repeated Returns swap between the last two
        /// views.
        /// </summary>
        private void ModeReturn(object sender, ReturnEventArgs e)
        {
            if (e.Mode == Mode.Return)
                ChangeState(State.Last);
            else
                ChangeState(e.Mode);
        }

        /// <summary>
        /// Order matters here: HibernateCurrentState picks the view to hibernate from
        /// State.Current, so it must run before RestoreState changes State.Current.
        /// </summary>
        private void ChangeState(int state)
        {
            HibernateCurrentState();
            RestoreState(state);
        }

        private void HibernateCurrentState()
        {
            // A State.Current that matches none of the three modes hibernates nothing, but it is
            // still copied into State.Last.
            switch (State.Current)
            {
                case Mode.RealTime: rt.Hibernate(); break;
                case Mode.Statistics: st.Hibernate(); break;
                case Mode.Messages: msg.Hibernate(); break;
            }
            State.Last = State.Current;
        }

        private void RestoreState(int state)
        {
            State.Current = state;

            switch (State.Current)
            {
                case Mode.RealTime: rt.Restore(); break;
                case Mode.Statistics: st.Restore(); break;
                case Mode.Messages: msg.Restore(); break;
            }
        }

        private void Disposals()
        {
            rt.Dispose();
            st.Dispose();
            msg.Dispose();
        }

        /// <summary>
        /// Invalidating MenuPanel makes WarningPanel_Paint redraw with the new phase every 500 ms,
        /// even when nothing is detected.
        /// </summary>
        private void FlashTimer_Tick(object sender, System.EventArgs e)
        {
            Flip(ref Flash);
            MenuPanel.Invalidate();
        }

        /// <summary>
        /// Any value other than FLASH_OFF becomes FLASH_OFF, so the flag settles only on the two
        /// constants.
        /// </summary>
        private void Flip(ref byte flipper)
        {
            if (flipper == FLASH_OFF)
                flipper = FLASH_ON;
            else
                flipper = FLASH_OFF;
        }

        private void Main_Load(object sender, EventArgs e)
        {
            // The database is opened before the views are built, because each view receives it in
            // its constructor.
            db = new Evrafen.Data.Database();
            db.Open();

            rt = new RealTime(DisplayPanel, Hound, db);
            rt.Return += new ReturnEventHandler(ModeReturn);
            // Every view is hibernated before the first ChangeState, so only the view that is
            // restored becomes active.
            rt.Hibernate(); //Initial setup
 
			st = new Statistics(DisplayPanel, Hound, db);
            st.Return += new ReturnEventHandler(ModeReturn);
            st.Hibernate(); //Initial setup

            msg = new Messages(DisplayPanel, Hound, db);
            msg.Return += new ReturnEventHandler(ModeReturn);
            msg.Hibernate(); //Initial setup

            // ChangeState hibernates State.Current first, so rt, st and msg must exist before
            // this call.
            ChangeState(Mode.RealTime);
            
            // Connect runs on the UI thread. When a unit answers, it sleeps two seconds in total,
            // which delays the first display of the form.
            Connect();
        }

        //Connect to device through USB
        private void Connect()
        {
            Evrafen.Status.Add("Searching for WolfHound Pro...");
            // Only this one attempt is made; nothing in this method retries when the unit is
            // absent.
            Connected = Hound.Connect(Mode.USB);
            
            if (Connected)
            {
                Evrafen.Status.Add("Connected to WolfHound Pro via USB...");

                // The firmware version is requested between two one-second pauses; the reply is
                // not read in this method.
                Thread.Sleep(1000);
                Hound.GetFirmwareVersion();
                Thread.Sleep(1000);
            }
            else
                Evrafen.Status.Add("Cannot connect to WolfHound Pro...");
        }

        private void Disconnect()
        {
            if (Connected)
            {
                Connected = false;  //Set ahead to stop the port in process
                Evrafen.Status.Add("Disconnected...");
                Hound.Disconnect();
            }
        }

        /******************
        *	Event Handlers
        ******************/
        private void Hound_OnMeasureData(object sender, MeasureData md)
        {
            // Stores ten times the reading as an int, together with the alert and drop thresholds
            // in force when the reading arrived.
            db.InsertMain(md.frequency, (int)(md.reading * 10), Settings.AlertThreshold, Settings.DropThreshold);
        }

        private void NewData(object sender, Data d)
        {
            
            try
            {
                switch (d.id)
                {
                    case Poll.Messages: break;
                    case Poll.Reading: break;
                }
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Runs every second. The 24-hour HH format gives 13:05:09 rather than 01:05:09.
        /// </summary>
        private void ClockTimer_Tick(object sender, EventArgs e)
        {
            // Shows hours, minutes and seconds, as the label's HH:MM:SS layout has them.
            tslClock.Text = DateTime.Now.ToString("HH:mm:ss");
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (db != null)
            {
                db.Close();
            }
            Disconnect();
        }

        /// <summary>
        /// Runs on every close path, including CloseButton. Hound.Disconnect is called directly
        /// here, so Connected stays true and no Disconnected status line is added.
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Connected) Hound.Disconnect();
            if (db != null) db.Close();
        }

        /// <summary>
        /// The firmware and serial labels each take a fifth of the strip by integer division. A
        /// 1183-pixel strip gives 236 pixels each, and the spring clock label takes the rest.
        /// </summary>
        private void Main_Resize(object sender, EventArgs e)
        {
            tslFirmware.Width = statusStrip1.Width / 5;
            tslSN.Width = statusStrip1.Width / 5;
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            // With no unit connected there is no port to stop measurement through.
            if (Connected) Hound.StopMeasurement();
            // Waits 500 ms on the UI thread before closing, whether or not a stop was sent.
            Thread.Sleep(500);
            Close();
        }

        private void MinButton_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Text is kept in step with WindowState: "2" while maximized, which matches the designer
        /// since the form starts maximized, and "1" after restoring to normal.
        /// </summary>
        private void MaxButton_Click(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
                MaxButton.Text = "1";
            }
            else
            {
                WindowState = FormWindowState.Maximized;
                MaxButton.Text = "2";
            }
        }

        /// <summary>
        /// Only a left-button drag moves the form. Example: a form at (100, 50) clicked at screen
        /// point (300, 80) stores offsets 200 and 30; moving the cursor to (350, 90) then places
        /// the form at (150, 60).
        /// </summary>
        private void TitleBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                NewPoint = Control.MousePosition;
                NewPoint.X = NewPoint.X - dragOffsetX;
                NewPoint.Y = NewPoint.Y - dragOffsetY;
                Location = NewPoint;
            }
        }

        /// <summary>
        /// Records the offset for any mouse button, but only a left-button move uses it.
        /// </summary>
        private void TitleBox_MouseDown(object sender, MouseEventArgs e)
        {
            dragOffsetX = Control.MousePosition.X - Location.X;
            dragOffsetY = Control.MousePosition.Y - Location.Y;
        }

        /// <summary>
        /// Lays out the buttons right to left from the form's width, 56 pixels each. A 1183-pixel
        /// form puts Close at 1127, Max at 1071 and Min at 1015, all at the top edge.
        /// </summary>
        private void TitleBox_Resize(object sender, EventArgs e)
        {
            CloseButton.Left = this.Width - CloseButton.Width;
            CloseButton.Top = 0;

            MaxButton.Left = CloseButton.Left - MaxButton.Width;
            MaxButton.Top = 0;

            MinButton.Left = MaxButton.Left - MinButton.Width;
            MinButton.Top = 0;
        }

        private void Main_Paint(object sender, PaintEventArgs e)
        {
            
        }

        private void StatisticButton_Click(object sender, EventArgs e)
        {
           // Highlight colours are set after the state change.
           ChangeState(Mode.Statistics);

           StatisticButton.BackColor = Color.DarkRed;
           RealTimeButton.BackColor = Color.DimGray;
        }

        private void RealTimeButton_Click(object sender, EventArgs e)
        {
           ChangeState(Mode.RealTime);
          
           RealTimeButton.BackColor = Color.DarkRed;
           StatisticButton.BackColor = Color.DimGray;
        }

        private void MessageButton_Click(object sender, EventArgs e)
        {
            ChangeState(Mode.Messages);

            StatisticButton.BackColor = Color.DimGray;
            RealTimeButton.BackColor = Color.DimGray;
        }

        /// <summary>
        /// ShowDialog blocks until the dialog closes, so Settings.Band is read only after any
        /// change made in it.
        /// </summary>
        private void SettingsButton_Click(object sender, EventArgs e)
        {
           UserSettings settings = new UserSettings();
           settings.ShowDialog();
           
           // Measurement restarts with the band from Settings however the dialog was closed, as
           // long as a unit is connected.
           if (Connected) Hound.StartMeasurement((byte)Settings.Band, 0);
        }

        private void HelpMenuButton_Click(object sender, EventArgs e)
        {
            HelpBox help = new HelpBox();
            help.ShowDialog();
        }

        /// <summary>
        /// Runs every 250 ms. While Settings.Detected holds, it beeps at 3000 Hz for 150 ms on each
        /// tick when sound is on, and it records the start of the detection only once.
        /// </summary>
        private void StatusTimer_Tick(object sender, EventArgs e)
        {
            if (Settings.Detected)
            {
                if (Settings.Sound) Console.Beep(3000, 150);

                if (!Detecting)
                {
                    DetectStart = DateTime.Now;
                    Detecting = true;
                }
            }
            else
            {
                if (Detecting)
                {
                    DateTime DetectEnd = DateTime.Now;
                    TimeSpan span = DetectEnd - DetectStart;
                    // Detections are classed by whole seconds, truncated. A 1.9 s detection is a
                    // registration (type 3), 2.0 to 4.99 s is a text (type 2), and 5 s or more is
                    // a call (type 1). Each is counted in State and stored with the last detected
                    // frequency.
                    int seconds = (int)span.TotalSeconds;

                    if (seconds > 4)
                    { State.CallCount++; db.InsertDetect(State.LastDetectedFrequency, 1, Settings.AlertThreshold, Settings.DropThreshold); }   // on occasion SMS SPAN.SECONDS = 4.... so we have to cover for that
                    else if (seconds >= 2)
                    { State.TextCount++; db.InsertDetect(State.LastDetectedFrequency, 2, Settings.AlertThreshold, Settings.DropThreshold); }
                    else
                    { State.RegCount++; db.InsertDetect(State.LastDetectedFrequency, 3, Settings.AlertThreshold, Settings.DropThreshold); }

                    // Cleared after storing, so the next Detected tick starts a new timing.
                    Detecting = false;
                }

            }
        }

        /// <summary>
        /// Returns true when any stored registry code, or one typed into the register dialog,
        /// equals the code derived from the unit's serial number. A newly typed valid code is saved
        /// for later runs.
        /// </summary>
        private bool ValidRegCode()
        {
            string SerialNumber = Hound.SerialNumber;     
            bool valid = false;
            int launch = 1;

            // Reads RegCode1, RegCode2 and so on, stopping at the first empty slot or at a
            // registry that will not open, so a code stored after a gap is not reached.
            while (GetRegCodeKey(launch, out string key) != 0)
            {
                if (Decrypt(key, SerialNumber))
                {
                    valid = true;
                    break;
                }
                launch += 1;
            }

            // With no stored match the user is asked for a code. A wrong code shows the licence
            // message and returns false without saving anything.
            if (!valid)
            {
                Evrafen.Security.Register r = new Evrafen.Security.Register();
                r.ShowDialog();
                string key = r.GetCode();

                if (!Decrypt(key, SerialNumber))
                {
                    MessageBox.Show("This application is not licensed for this unit. Please call EVRAFEN at 555-0100 for additional licenses.", "License Violation");
                    return false;
                }
                // If no free slot is found, the code is still accepted for this run but is not
                // stored.
                CreateRegCodeKey(key);
            }
            return true;
        }

        /// <summary>
        /// Derives the expected code by encrypting the serial number with a License set up from
        /// fixed parameters, then compares it with the typed string. Only a match under CompareTo
        /// returns true.
        /// </summary>
        private bool Decrypt(string typed, string softkey)
        {
            string CompareRegCode;
            License enigma = new License();

            enigma.Init(0xffffffff, 0x11180303, 0x40000000);

            CompareRegCode = enigma.Encrypt(softkey);
    
            if (typed.CompareTo(CompareRegCode) == 0)
                return true;
            else
                return false;
        }

        /*
        ** see if there are any registration codes already in the registry
        */
        private int GetRegCodeKey(int index, out string key)
        {
            short result=0;

            // Returns 0 with an empty key when the registry cannot be opened, so callers treat
            // that the same as an empty slot.
            if (Evrafen.Registry.Restore.Open() == -1)
            {key = "";   return 0; }

            // Slot names are "RegCode" followed by the index, e.g. RegCode3; a missing value reads
            // as the empty default.
            key = Evrafen.Registry.Restore.Value("RegCode" + index.ToString(), "");

            Evrafen.Registry.Restore.Close();

            // An empty value returns 0, which ends the search loop in ValidRegCode.
            if (key.CompareTo("") == 0)
                return 0;
            else
                return 1;
        }

        /*
        ** stores a new key in the first free registry slot
        */
        private bool CreateRegCodeKey(string key)
        {
            int count;
            bool found = false;
            string tag = "";
            string reg = "";

            // Scans slots RegCode1 through RegCode99 for the first empty one, closing the read
            // handle before opening a write handle. Returns false when the registry will not open
            // or every slot is taken.
            if (Evrafen.Registry.Restore.Open() == -1) return false;
            for (count = 1; count < 100; count++)
            {
                tag = "RegCode" + count.ToString();

                reg = Evrafen.Registry.Restore.Value(tag, "");

                if (reg.CompareTo("") == 0)
                {
                    found = true;
                    break;
                }
            }
            Evrafen.Registry.Restore.Close();

            if (found)
            {
                // Writes to the tag the loop stopped on, which is the first empty slot.
                Evrafen.Registry.Save.Open();
                Evrafen.Registry.Save.Value(tag, key);
                Evrafen.Registry.Save.Close();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs every 250 ms and does nothing while State.Validation is 0. Once it is nonzero the
        /// timer is stopped, so the check runs only once. The window is minimized during the check
        /// and restored to normal afterwards. State.Validation ends as 2 after a failure, which
        /// also disconnects the unit, or 3 after a success.
        /// </summary>
        private void ValidateTimer_Tick(object sender, EventArgs e)
        {
            if (State.Validation == 0) return;

            ValidateTimer.Enabled = false;
            WindowState = FormWindowState.Minimized;

            if (!ValidRegCode())
            {
                State.Validation = 2;
                Disconnect();
            }
            else {
                State.Validation = 3;
            }

            WindowState = FormWindowState.Normal;
        }
    }

}
