namespace WolfHoundPro {
   partial class UserSettings {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSettings));
         this.BasePanel = new System.Windows.Forms.Panel();
         this.ThresholdPanel = new System.Windows.Forms.Panel();
         this.Hint = new System.Windows.Forms.Label();
         this.DropLabel = new System.Windows.Forms.Label();
         this.AlertLabel = new System.Windows.Forms.Label();
         this.DropThreshold = new System.Windows.Forms.NumericUpDown();
         this.Directions = new System.Windows.Forms.Label();
         this.AlertThreshold = new System.Windows.Forms.NumericUpDown();
         this.Title = new System.Windows.Forms.Label();
         this.BandPanel = new System.Windows.Forms.Panel();
         this.BandDirections = new System.Windows.Forms.Label();
         this.BandTitle = new System.Windows.Forms.Label();
         this.SoundPanel = new System.Windows.Forms.Panel();
         this.SoundOff = new System.Windows.Forms.RadioButton();
         this.SoundOn = new System.Windows.Forms.RadioButton();
         this.SoundDirections = new System.Windows.Forms.Label();
         this.SoundTitle = new System.Windows.Forms.Label();
         this.OkPanel = new System.Windows.Forms.Panel();
         this.OK = new System.Windows.Forms.Button();
         this.SettingsList = new System.Windows.Forms.ListBox();
         this.ListPanel = new System.Windows.Forms.Panel();
         this.cbBand = new System.Windows.Forms.ComboBox();
         this.BasePanel.SuspendLayout();
         this.ThresholdPanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.DropThreshold)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.AlertThreshold)).BeginInit();
         this.BandPanel.SuspendLayout();
         this.SoundPanel.SuspendLayout();
         this.OkPanel.SuspendLayout();
         this.ListPanel.SuspendLayout();
         this.SuspendLayout();
         // 
         // BasePanel
         // 
         this.BasePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
         this.BasePanel.Controls.Add(this.ThresholdPanel);
         this.BasePanel.Controls.Add(this.BandPanel);
         this.BasePanel.Controls.Add(this.SoundPanel);
         this.BasePanel.Location = new System.Drawing.Point(197, 0);
         this.BasePanel.Name = "BasePanel";
         this.BasePanel.Size = new System.Drawing.Size(823, 552);
         this.BasePanel.TabIndex = 1;
         // 
         // ThresholdPanel
         // 
         this.ThresholdPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.ThresholdPanel.BackColor = System.Drawing.Color.RosyBrown;
         this.ThresholdPanel.Controls.Add(this.Hint);
         this.ThresholdPanel.Controls.Add(this.DropLabel);
         this.ThresholdPanel.Controls.Add(this.AlertLabel);
         this.ThresholdPanel.Controls.Add(this.DropThreshold);
         this.ThresholdPanel.Controls.Add(this.Directions);
         this.ThresholdPanel.Controls.Add(this.AlertThreshold);
         this.ThresholdPanel.Controls.Add(this.Title);
         this.ThresholdPanel.Location = new System.Drawing.Point(3, 117);
         this.ThresholdPanel.Name = "ThresholdPanel";
         this.ThresholdPanel.Size = new System.Drawing.Size(346, 415);
         this.ThresholdPanel.TabIndex = 0;
         this.ThresholdPanel.Resize += new System.EventHandler(this.ThresholdPanel_Resize);
         // 
         // Hint
         // 
         this.Hint.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.Hint.ForeColor = System.Drawing.Color.Maroon;
         this.Hint.Location = new System.Drawing.Point(0, 156);
         this.Hint.Name = "Hint";
         this.Hint.Size = new System.Drawing.Size(470, 103);
         this.Hint.TabIndex = 6;
         this.Hint.Text = "HINT: Set drop threshold just above the usual noise level.";
         this.Hint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // DropLabel
         // 
         this.DropLabel.BackColor = System.Drawing.Color.RosyBrown;
         this.DropLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.DropLabel.ForeColor = System.Drawing.Color.Maroon;
         this.DropLabel.Location = new System.Drawing.Point(61, 337);
         this.DropLabel.Name = "DropLabel";
         this.DropLabel.Size = new System.Drawing.Size(164, 39);
         this.DropLabel.TabIndex = 5;
         this.DropLabel.Text = "Drop threshold:";
         this.DropLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // AlertLabel
         // 
         this.AlertLabel.BackColor = System.Drawing.Color.RosyBrown;
         this.AlertLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.AlertLabel.ForeColor = System.Drawing.Color.Maroon;
         this.AlertLabel.Location = new System.Drawing.Point(77, 279);
         this.AlertLabel.Name = "AlertLabel";
         this.AlertLabel.Size = new System.Drawing.Size(164, 39);
         this.AlertLabel.TabIndex = 4;
         this.AlertLabel.Text = "Alert threshold:";
         this.AlertLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // DropThreshold
         // 
         this.DropThreshold.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.DropThreshold.Location = new System.Drawing.Point(316, 338);
         this.DropThreshold.Name = "DropThreshold";
         this.DropThreshold.Size = new System.Drawing.Size(128, 38);
         this.DropThreshold.TabIndex = 3;
         this.DropThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.DropThreshold.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
         // 
         // Directions
         // 
         this.Directions.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.Directions.ForeColor = System.Drawing.Color.Maroon;
         this.Directions.Location = new System.Drawing.Point(0, 39);
         this.Directions.Name = "Directions";
         this.Directions.Size = new System.Drawing.Size(470, 103);
         this.Directions.TabIndex = 2;
         this.Directions.Text = resources.GetString("Directions.Text");
         this.Directions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // AlertThreshold
         // 
         this.AlertThreshold.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.AlertThreshold.Location = new System.Drawing.Point(316, 277);
         this.AlertThreshold.Name = "AlertThreshold";
         this.AlertThreshold.Size = new System.Drawing.Size(128, 38);
         this.AlertThreshold.TabIndex = 1;
         this.AlertThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.AlertThreshold.Value = new decimal(new int[] {
            35,
            0,
            0,
            0});
         // 
         // Title
         // 
         this.Title.Dock = System.Windows.Forms.DockStyle.Top;
         this.Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.Title.ForeColor = System.Drawing.Color.DarkRed;
         this.Title.Location = new System.Drawing.Point(0, 0);
         this.Title.Name = "Title";
         this.Title.Size = new System.Drawing.Size(346, 39);
         this.Title.TabIndex = 0;
         this.Title.Text = "_____ THRESHOLD _____";
         this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // BandPanel
         // 
         this.BandPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
         this.BandPanel.Controls.Add(this.cbBand);
         this.BandPanel.Controls.Add(this.BandDirections);
         this.BandPanel.Controls.Add(this.BandTitle);
         this.BandPanel.Location = new System.Drawing.Point(329, 29);
         this.BandPanel.Name = "BandPanel";
         this.BandPanel.Size = new System.Drawing.Size(474, 437);
         this.BandPanel.TabIndex = 1;
         this.BandPanel.Resize += new System.EventHandler(this.BandPanel_Resize);
         // 
         // BandDirections
         // 
         this.BandDirections.Dock = System.Windows.Forms.DockStyle.Top;
         this.BandDirections.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.BandDirections.ForeColor = System.Drawing.Color.Maroon;
         this.BandDirections.Location = new System.Drawing.Point(0, 44);
         this.BandDirections.Name = "BandDirections";
         this.BandDirections.Size = new System.Drawing.Size(474, 41);
         this.BandDirections.TabIndex = 9;
         this.BandDirections.Text = "Choose band for the appropriate geographic region.";
         this.BandDirections.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // BandTitle
         // 
         this.BandTitle.Dock = System.Windows.Forms.DockStyle.Top;
         this.BandTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.BandTitle.ForeColor = System.Drawing.Color.DarkRed;
         this.BandTitle.Location = new System.Drawing.Point(0, 0);
         this.BandTitle.Name = "BandTitle";
         this.BandTitle.Size = new System.Drawing.Size(474, 44);
         this.BandTitle.TabIndex = 8;
         this.BandTitle.Text = "_____ BAND _____";
         this.BandTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // SoundPanel
         // 
         this.SoundPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
         this.SoundPanel.Controls.Add(this.SoundOff);
         this.SoundPanel.Controls.Add(this.SoundOn);
         this.SoundPanel.Controls.Add(this.SoundDirections);
         this.SoundPanel.Controls.Add(this.SoundTitle);
         this.SoundPanel.Enabled = false;
         this.SoundPanel.Location = new System.Drawing.Point(27, 12);
         this.SoundPanel.Name = "SoundPanel";
         this.SoundPanel.Size = new System.Drawing.Size(91, 71);
         this.SoundPanel.TabIndex = 1;
         this.SoundPanel.Visible = false;
         this.SoundPanel.Resize += new System.EventHandler(this.SoundPanel_Resize);
         // 
         // SoundOff
         // 
         this.SoundOff.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SoundOff.Location = new System.Drawing.Point(328, 272);
         this.SoundOff.Name = "SoundOff";
         this.SoundOff.Size = new System.Drawing.Size(104, 24);
         this.SoundOff.TabIndex = 7;
         this.SoundOff.Text = "Sound Off";
         this.SoundOff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this.SoundOff.UseVisualStyleBackColor = true;
         // 
         // SoundOn
         // 
         this.SoundOn.Checked = true;
         this.SoundOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SoundOn.Location = new System.Drawing.Point(328, 223);
         this.SoundOn.Name = "SoundOn";
         this.SoundOn.Size = new System.Drawing.Size(104, 24);
         this.SoundOn.TabIndex = 6;
         this.SoundOn.TabStop = true;
         this.SoundOn.Text = "Sound On";
         this.SoundOn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this.SoundOn.UseVisualStyleBackColor = true;
         // 
         // SoundDirections
         // 
         this.SoundDirections.Dock = System.Windows.Forms.DockStyle.Top;
         this.SoundDirections.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SoundDirections.ForeColor = System.Drawing.Color.Maroon;
         this.SoundDirections.Location = new System.Drawing.Point(0, 39);
         this.SoundDirections.Name = "SoundDirections";
         this.SoundDirections.Size = new System.Drawing.Size(91, 116);
         this.SoundDirections.TabIndex = 5;
         this.SoundDirections.Text = "Choose whether to enable or disable sounds generated by this application.";
         this.SoundDirections.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // SoundTitle
         // 
         this.SoundTitle.Dock = System.Windows.Forms.DockStyle.Top;
         this.SoundTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SoundTitle.ForeColor = System.Drawing.Color.DarkRed;
         this.SoundTitle.Location = new System.Drawing.Point(0, 0);
         this.SoundTitle.Name = "SoundTitle";
         this.SoundTitle.Size = new System.Drawing.Size(91, 39);
         this.SoundTitle.TabIndex = 3;
         this.SoundTitle.Text = "_____ SOUND _____";
         this.SoundTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // OkPanel
         // 
         this.OkPanel.Controls.Add(this.OK);
         this.OkPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.OkPanel.Location = new System.Drawing.Point(0, 545);
         this.OkPanel.Name = "OkPanel";
         this.OkPanel.Size = new System.Drawing.Size(1077, 96);
         this.OkPanel.TabIndex = 0;
         this.OkPanel.Resize += new System.EventHandler(this.OkPanel_Resize);
         // 
         // OK
         // 
         this.OK.Location = new System.Drawing.Point(259, 28);
         this.OK.Name = "OK";
         this.OK.Size = new System.Drawing.Size(106, 42);
         this.OK.TabIndex = 0;
         this.OK.Text = "OK";
         this.OK.UseVisualStyleBackColor = true;
         this.OK.Click += new System.EventHandler(this.OK_Click);
         // 
         // SettingsList
         // 
         this.SettingsList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
         this.SettingsList.BorderStyle = System.Windows.Forms.BorderStyle.None;
         this.SettingsList.Dock = System.Windows.Forms.DockStyle.Fill;
         this.SettingsList.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SettingsList.ForeColor = System.Drawing.Color.White;
         this.SettingsList.FormattingEnabled = true;
         this.SettingsList.ItemHeight = 24;
         this.SettingsList.Items.AddRange(new object[] {
            "Threshold",
            "Band",
            "Sound"});
         this.SettingsList.Location = new System.Drawing.Point(0, 0);
         this.SettingsList.Name = "SettingsList";
         this.SettingsList.Size = new System.Drawing.Size(200, 431);
         this.SettingsList.TabIndex = 2;
         this.SettingsList.SelectedIndexChanged += new System.EventHandler(this.SettingsList_SelectedIndexChanged);
         // 
         // ListPanel
         // 
         this.ListPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
         this.ListPanel.Controls.Add(this.SettingsList);
         this.ListPanel.Location = new System.Drawing.Point(0, 0);
         this.ListPanel.Name = "ListPanel";
         this.ListPanel.Size = new System.Drawing.Size(200, 431);
         this.ListPanel.TabIndex = 3;
         this.ListPanel.Resize += new System.EventHandler(this.ListPanel_Resize);
         // 
         // cbBand
         // 
         this.cbBand.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.cbBand.FormattingEnabled = true;
         this.cbBand.Location = new System.Drawing.Point(26, 212);
         this.cbBand.Name = "cbBand";
         this.cbBand.Size = new System.Drawing.Size(425, 37);
         this.cbBand.TabIndex = 13;
         this.cbBand.SelectedIndexChanged += new System.EventHandler(this.cbBand_SelectedIndexChanged);
         // 
         // UserSettings
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(1077, 641);
         this.Controls.Add(this.ListPanel);
         this.Controls.Add(this.OkPanel);
         this.Controls.Add(this.BasePanel);
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.Name = "UserSettings";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "User Settings";
         this.Load += new System.EventHandler(this.UserSettings_Load);
         this.Resize += new System.EventHandler(this.UserSettings_Resize);
         this.BasePanel.ResumeLayout(false);
         this.ThresholdPanel.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.DropThreshold)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.AlertThreshold)).EndInit();
         this.BandPanel.ResumeLayout(false);
         this.SoundPanel.ResumeLayout(false);
         this.OkPanel.ResumeLayout(false);
         this.ListPanel.ResumeLayout(false);
         this.ResumeLayout(false);

      }

      #endregion
   }
}
