/*
 * Chart of detections in 24 hourly bins, filled from the database, with the totals of calls, texts
 * and registrations in the second top caption. Only LoadChart fills it, and Restore calls it
 * whenever the view is brought back; Hibernate hides and shrinks the control in between.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrafen;

namespace WolfHoundPro
{
	/// <summary>
	/// Detections per hour over the 24 hours up to now, from the database's detection rows.
	/// </summary>
	public class Statistics : System.Windows.Forms.UserControl
	{
		#region Variables

        private Evrafen.Data.Database db = null;
        private WolfHoundPro Hound = null;

        public Statistics(Control c, WolfHoundPro h, Evrafen.Data.Database d)
		{
			InitializeComponent();
			this.Parent = c;

			Hound = h;
            db = d;
		}

        private Evrafen.Chart DetectChart;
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
            this.DetectChart = new Evrafen.Chart(this);
            this.SuspendLayout();
            // 
            // DetectChart
            // 
            this.DetectChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DetectChart.Name = "DetectChart";
            this.DetectChart.TabIndex = 0;
            this.DetectChart.XDivisions = 24;
            this.DetectChart.XInterval = 60;
            this.DetectChart.YDivisions = 11;
            this.DetectChart.YMax = 10;
            this.DetectChart.BottomCaption = "Time";
            this.DetectChart.LeftCaption = "Detections";
            // 
            // Statistics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.Controls.Add(this.DetectChart);
            this.Name = "Statistics";
            this.Size = new System.Drawing.Size(749, 565);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;
		#endregion
		
		#region Control Sections

		public void Hibernate()
		{
			// Undocking and zeroing the size keep the hidden control from taking room in its
			// parent; Restore docks it to fill again.
			this.Dock =	DockStyle.None;
			this.Width = 0;
			this.Height =0;
			this.Visible = false;
			this.Enabled = false;
			
		}

		/// <summary>
		/// Reloads the chart, so detections logged while another view was shown appear.
		/// </summary>
		public void Restore()
		{
			this.Dock = DockStyle.Fill;
			this.Visible = true;
			this.Enabled = true;

			LoadChart();
		}
		 
		public event ReturnEventHandler Return; 
		 
        protected virtual void OnReturn(ReturnEventArgs e)
        {
			Return(this, e);
        }

        #endregion

        #region Control Actions		

        private void LoadChart()
        {
            DateTime now = DateTime.Now;
            // The last of the 24 hourly bins is the current hour.
            DateTime start = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0).AddHours(-23);
            int calls = 0, texts = 0, regs = 0;

            // Setting XDivisions empties the bins.
            DetectChart.XDivisions = 24;
            DetectChart.XStart = start;
            // Clearing first keeps repeated loads from piling up labels beyond the 24 bins.
            DetectChart.LegendX.Clear();
            for (int i = 0; i < 24; i++)
                DetectChart.LegendX.Add(start.AddHours(i).ToString("HH:00"));

            foreach (KeyValuePair<DateTime, int> detect in db.GetDetects(start, start.AddHours(24)))
            {
                // Whole hours since start pick the bin: at 14:20, start is 15:00 the day before,
                // so a detection at 13:45 today lies 22.75 hours on, in bin 22. The query stops
                // before start plus 24 hours, so bins stay 0 to 23.
                int bin = (int)(detect.Key - start).TotalHours;
                DetectChart.SetData(bin, DetectChart.XData[bin] + 1);

                // Types other than 1, 2 and 3 count in the chart but in no total.
                switch (detect.Value)
                {
                    case 1: calls++; break;
                    case 2: texts++; break;
                    case 3: regs++; break;
                }
            }

            // With eleven labels, a range of 10 or 100 is labelled in tenths.
            DetectChart.NormalizeYRange();
            DetectChart.TopCaption = "Detections per Hour";
            DetectChart.TopCaption2 = "Calls: " + calls + "    Texts: " + texts + "    Registrations: " + regs;
            // Requests a repaint so the new bins and captions are drawn.
            DetectChart.Invalidate();
        }

		#endregion
    }
}
