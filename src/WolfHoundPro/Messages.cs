/*
 * Shows status lines in a list box, moving them off the shared Status queue on each timer tick
 * while the view is active. The owner switches the view with Hibernate and Restore, and the resize
 * handler keeps the list in the lower right area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrafen;

namespace WolfHoundPro
{
	public class Messages : System.Windows.Forms.UserControl
	{
		#region Variables

        private Evrafen.Data.Database db = null;
        private WolfHoundPro Hound = null;

        public Messages(Control c, WolfHoundPro h, Evrafen.Data.Database d)
		{
			InitializeComponent();
			this.Parent = c;

			Hound = h;
            db = d;
		}

        private System.Windows.Forms.ListBox StatusBox;
        private System.Windows.Forms.Timer StatusTimer;
        private Bar2 bar;
        #endregion
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.StatusBox = new System.Windows.Forms.ListBox();
            this.StatusTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // StatusBox
            // 
            this.StatusBox.BackColor = System.Drawing.Color.Black;
            this.StatusBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusBox.ForeColor = System.Drawing.Color.White;
            this.StatusBox.FormattingEnabled = true;
            this.StatusBox.ItemHeight = 20;
            this.StatusBox.Location = new System.Drawing.Point(414, 126);
            this.StatusBox.Name = "StatusBox";
            this.StatusBox.Size = new System.Drawing.Size(287, 184);
            this.StatusBox.TabIndex = 5;
            // 
            // StatusTimer
            // 
            this.StatusTimer.Enabled = true;
            this.StatusTimer.Tick += new System.EventHandler(this.StatusTimer_Tick);
            // 
            // Messages
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.Controls.Add(this.StatusBox);
            this.Name = "Messages";
            this.Size = new System.Drawing.Size(749, 565);
            this.Resize += new System.EventHandler(this.Messages_Resize);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;
		#endregion
		
		#region Control Sections

		/// <summary>
		/// Undocks and shrinks to zero size so another view can fill the parent; Restore docks it
		/// again to fill.
		/// </summary>
		public void Hibernate()
		{
			this.Dock =	DockStyle.None;
			this.Width = 0;
			this.Height =0;
			this.Visible = false;
			this.Enabled = false;
			// Only the view on screen drains the status queue, as in RealTime.
			this.StatusTimer.Enabled = false;
			
		}

		public void Restore()
		{
			this.Dock = DockStyle.Fill;
			this.Visible = true;
			this.Enabled = true;
			this.StatusTimer.Enabled = true;
		}
		 
		public event ReturnEventHandler Return; 
		 
        protected virtual void OnReturn(ReturnEventArgs e)
        {
			Return(this, e);
        }

        #endregion

        #region Control Actions		

        private void StatusTimer_Tick(object sender, EventArgs e)
        {
            string s = "";

            // Loops until GetStatus returns false, so one tick adds every pending line.
            while (Status.GetStatus(out s))
            {
                StatusBox.Items.Add(s);
            }
        }

        private void Messages_Resize(object sender, EventArgs e)
        {
            // At the default 749 by 565 size, the list starts at x 149 and y 282 and is 599 wide
            // and 282 high.
            StatusBox.Left = this.Width / 5;
            StatusBox.Width = (4 * this.Width) / 5;

            StatusBox.Top = this.Height / 2;
            StatusBox.Height = this.Height / 2;
        }

		#endregion
    }
}
