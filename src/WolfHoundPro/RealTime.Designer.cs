namespace WolfHoundPro
{
	partial class RealTime
	{
		private System.Windows.Forms.Timer StatusTimer;
		private System.Windows.Forms.Button ClearAlertsButton;
		private System.Windows.Forms.Panel ButtonPanel;
		private System.Windows.Forms.Panel DataPanel;
		private System.Windows.Forms.ListBox StatusBox;
		private System.Windows.Forms.Label CallLabel;
		private System.Windows.Forms.Label TextLabel;
		private System.Windows.Forms.Label RegLabel;
		private System.Windows.Forms.Label CallCount;
		private System.Windows.Forms.Label TextCount;
		private System.Windows.Forms.Label RegCount;
		private System.Windows.Forms.Panel StatusPanel;
		private System.Windows.Forms.Label BandVal;
		private System.Windows.Forms.Label FrequencyVal;
		private System.Windows.Forms.Label FrequencyLabel;
		private System.Windows.Forms.Label BandLabel;
		
		protected override void Dispose(bool disposing)
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.StatusTimer = new System.Windows.Forms.Timer(this.components);
			this.ClearAlertsButton = new System.Windows.Forms.Button();
			this.ButtonPanel = new System.Windows.Forms.Panel();
			this.CallCount = new System.Windows.Forms.Label();
			this.TextCount = new System.Windows.Forms.Label();
			this.RegCount = new System.Windows.Forms.Label();
			this.CallLabel = new System.Windows.Forms.Label();
			this.TextLabel = new System.Windows.Forms.Label();
			this.RegLabel = new System.Windows.Forms.Label();
			this.DataPanel = new System.Windows.Forms.Panel();
			this.StatusBox = new System.Windows.Forms.ListBox();
			this.StatusPanel = new System.Windows.Forms.Panel();
			this.BandVal = new System.Windows.Forms.Label();
			this.FrequencyVal = new System.Windows.Forms.Label();
			this.FrequencyLabel = new System.Windows.Forms.Label();
			this.BandLabel = new System.Windows.Forms.Label();
			this.ButtonPanel.SuspendLayout();
			this.StatusPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// StatusTimer
			// 
			this.StatusTimer.Enabled = true;
			this.StatusTimer.Tick += new System.EventHandler(this.StatusTimer_Tick);
			// 
			// ClearAlertsButton
			// 
			this.ClearAlertsButton.BackColor = System.Drawing.Color.DimGray;
			this.ClearAlertsButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.ClearAlertsButton.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ClearAlertsButton.ForeColor = System.Drawing.Color.White;
			this.ClearAlertsButton.ImageIndex = 2;
			this.ClearAlertsButton.Location = new System.Drawing.Point(0, 0);
			this.ClearAlertsButton.Name = "ClearAlertsButton";
			this.ClearAlertsButton.Size = new System.Drawing.Size(144, 67);
			this.ClearAlertsButton.TabIndex = 6;
			this.ClearAlertsButton.Text = "CLEAR COUNTS";
			this.ClearAlertsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ClearAlertsButton.UseVisualStyleBackColor = false;
			this.ClearAlertsButton.Click += new System.EventHandler(this.ClearAlertsButton_Click);
			// 
			// ButtonPanel
			// 
			this.ButtonPanel.Controls.Add(this.CallCount);
			this.ButtonPanel.Controls.Add(this.TextCount);
			this.ButtonPanel.Controls.Add(this.RegCount);
			this.ButtonPanel.Controls.Add(this.CallLabel);
			this.ButtonPanel.Controls.Add(this.TextLabel);
			this.ButtonPanel.Controls.Add(this.RegLabel);
			this.ButtonPanel.Controls.Add(this.ClearAlertsButton);
			this.ButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ButtonPanel.Location = new System.Drawing.Point(0, 498);
			this.ButtonPanel.Name = "ButtonPanel";
			this.ButtonPanel.Size = new System.Drawing.Size(749, 67);
			this.ButtonPanel.TabIndex = 7;
			this.ButtonPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.ButtonPanel_Paint);
			this.ButtonPanel.Resize += new System.EventHandler(this.ButtonPanel_Resize);
			// 
			// CallCount
			// 
			this.CallCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CallCount.ForeColor = System.Drawing.Color.White;
			this.CallCount.Location = new System.Drawing.Point(509, 43);
			this.CallCount.Name = "CallCount";
			this.CallCount.Size = new System.Drawing.Size(240, 24);
			this.CallCount.TabIndex = 12;
			this.CallCount.Text = "0";
			this.CallCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TextCount
			// 
			this.TextCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TextCount.ForeColor = System.Drawing.Color.White;
			this.TextCount.Location = new System.Drawing.Point(506, 33);
			this.TextCount.Name = "TextCount";
			this.TextCount.Size = new System.Drawing.Size(240, 24);
			this.TextCount.TabIndex = 11;
			this.TextCount.Text = "0";
			this.TextCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RegCount
			// 
			this.RegCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.RegCount.ForeColor = System.Drawing.Color.White;
			this.RegCount.Location = new System.Drawing.Point(506, 0);
			this.RegCount.Name = "RegCount";
			this.RegCount.Size = new System.Drawing.Size(131, 24);
			this.RegCount.TabIndex = 10;
			this.RegCount.Text = "0";
			// 
			// CallLabel
			// 
			this.CallLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CallLabel.ForeColor = System.Drawing.Color.White;
			this.CallLabel.Location = new System.Drawing.Point(370, 9);
			this.CallLabel.Name = "CallLabel";
			this.CallLabel.Size = new System.Drawing.Size(240, 24);
			this.CallLabel.TabIndex = 9;
			this.CallLabel.Text = "Calls Detected";
			// 
			// TextLabel
			// 
			this.TextLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TextLabel.ForeColor = System.Drawing.Color.White;
			this.TextLabel.Location = new System.Drawing.Point(166, 33);
			this.TextLabel.Name = "TextLabel";
			this.TextLabel.Size = new System.Drawing.Size(240, 24);
			this.TextLabel.TabIndex = 8;
			this.TextLabel.Text = "Text Messages Detected";
			// 
			// RegLabel
			// 
			this.RegLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.RegLabel.ForeColor = System.Drawing.Color.White;
			this.RegLabel.Location = new System.Drawing.Point(166, 9);
			this.RegLabel.Name = "RegLabel";
			this.RegLabel.Size = new System.Drawing.Size(240, 24);
			this.RegLabel.TabIndex = 7;
			this.RegLabel.Text = "Registrations Detected";
			// 
			// DataPanel
			// 
			this.DataPanel.BackColor = System.Drawing.Color.Gray;
			this.DataPanel.Location = new System.Drawing.Point(17, 106);
			this.DataPanel.Name = "DataPanel";
			this.DataPanel.Size = new System.Drawing.Size(409, 366);
			this.DataPanel.TabIndex = 8;
			this.DataPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.DataPanel_Paint);
			this.DataPanel.Resize += new System.EventHandler(this.DataPanel_Resize);
			// 
			// StatusBox
			// 
			this.StatusBox.BackColor = System.Drawing.Color.Black;
			this.StatusBox.ForeColor = System.Drawing.Color.White;
			this.StatusBox.FormattingEnabled = true;
			this.StatusBox.Location = new System.Drawing.Point(496, 125);
			this.StatusBox.Name = "StatusBox";
			this.StatusBox.Size = new System.Drawing.Size(232, 342);
			this.StatusBox.TabIndex = 0;
			// 
			// StatusPanel
			// 
			this.StatusPanel.Controls.Add(this.BandVal);
			this.StatusPanel.Controls.Add(this.FrequencyVal);
			this.StatusPanel.Controls.Add(this.FrequencyLabel);
			this.StatusPanel.Controls.Add(this.BandLabel);
			this.StatusPanel.Location = new System.Drawing.Point(87, 36);
			this.StatusPanel.Name = "StatusPanel";
			this.StatusPanel.Size = new System.Drawing.Size(493, 100);
			this.StatusPanel.TabIndex = 9;
			this.StatusPanel.Resize += new System.EventHandler(this.StatusPanel_Resize);
			// 
			// BandVal
			// 
			this.BandVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BandVal.ForeColor = System.Drawing.Color.White;
			this.BandVal.Location = new System.Drawing.Point(289, 13);
			this.BandVal.Name = "BandVal";
			this.BandVal.Size = new System.Drawing.Size(131, 24);
			this.BandVal.TabIndex = 12;
			this.BandVal.Text = "0";
			// 
			// FrequencyVal
			// 
			this.FrequencyVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FrequencyVal.ForeColor = System.Drawing.Color.White;
			this.FrequencyVal.Location = new System.Drawing.Point(292, 48);
			this.FrequencyVal.Name = "FrequencyVal";
			this.FrequencyVal.Size = new System.Drawing.Size(131, 24);
			this.FrequencyVal.TabIndex = 11;
			this.FrequencyVal.Text = "0";
			// 
			// FrequencyLabel
			// 
			this.FrequencyLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FrequencyLabel.ForeColor = System.Drawing.Color.White;
			this.FrequencyLabel.Location = new System.Drawing.Point(13, 48);
			this.FrequencyLabel.Name = "FrequencyLabel";
			this.FrequencyLabel.Size = new System.Drawing.Size(240, 24);
			this.FrequencyLabel.TabIndex = 9;
			this.FrequencyLabel.Text = "Last Detected Frequency";
			// 
			// BandLabel
			// 
			this.BandLabel.BackColor = System.Drawing.Color.Gray;
			this.BandLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BandLabel.ForeColor = System.Drawing.Color.White;
			this.BandLabel.Location = new System.Drawing.Point(13, 13);
			this.BandLabel.Name = "BandLabel";
			this.BandLabel.Size = new System.Drawing.Size(240, 24);
			this.BandLabel.TabIndex = 8;
			this.BandLabel.Text = "Current Band";
			// 
			// RealTime
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Gray;
			this.Controls.Add(this.StatusBox);
			this.Controls.Add(this.StatusPanel);
			this.Controls.Add(this.DataPanel);
			this.Controls.Add(this.ButtonPanel);
			this.DoubleBuffered = true;
			this.Name = "RealTime";
			this.Size = new System.Drawing.Size(749, 565);
			this.Load += new System.EventHandler(this.RealTime_Load);
			this.Resize += new System.EventHandler(this.RealTime_Resize);
			this.ButtonPanel.ResumeLayout(false);
			this.StatusPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
