/*
 * Shows live measurements as a bar and a time plot inside DataPanel, next to a status list and the
 * current band, last frequency and event counts. Restore subscribes NewMeasureData to the
 * WolfHoundPro instance's OnMeasureData and starts the status timer. Hibernate undoes both and
 * shrinks the control out of view. Each timer tick copies the shared State values into the labels,
 * and the resize handlers place every child in proportions of its parent.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using System.Resources;

using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace WolfHoundPro
{
	public partial class RealTime: UserControl
	{
		IContainer components = null;
		/// <summary>
		/// Both stay null until Load, so DataPanel_Resize checks them before use.
		/// </summary>
		Bar2 bar = null;
		Temporal plot = null;
		WolfHoundPro Hound = null;
		Evrafen.Data.Database db = null;
		
		StringFormat sf = new StringFormat();
		
		public RealTime(Control c, WolfHoundPro h, Evrafen.Data.Database d)
		{
			InitializeComponent();
			
			Parent = c;
			Hound = h;
			db = d;
			
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			StatFont = new Font(FontFamily.GenericMonospace, 14.0f, FontStyle.Regular);
			RegRect = new RectangleF(0, 0, 0, 0);
			TextRect = new RectangleF(0, 0, 0, 0);
			CallRect = new RectangleF(0, 0, 0, 0);
		}
		
		public void Hibernate()
		{
			Dock = DockStyle.None;
			
			Width = 0;
			Height = 0;
			Visible = false;
			Enabled = false;
			// Only the view on screen drains the status queue, so each message lands in the list
			// that is shown.
			StatusTimer.Enabled = false;
			
			// Restore and Hibernate must alternate, since a second Restore overwrites mdh and the
			// earlier subscription could then no longer be removed.
			Hound.OnMeasureData -= mdh;
		}
		
		public void Restore()
		{
			Dock = DockStyle.Fill;
			Visible = true;
			Enabled = true;
			StatusTimer.Enabled = true;
			
			mdh = new MeasureDataHandler(NewMeasureData);
			Hound.OnMeasureData += mdh;
		}
		
		public event ReturnEventHandler Return;
		
		protected virtual void OnReturn(ReturnEventArgs e)
		{
			Return(this, e);
		}
		
		#region display
		Font StatFont;
		
		RectangleF RegRect;
		RectangleF TextRect;
		RectangleF CallRect;
		
		void StatusTimer_Tick(object sender, EventArgs e)
		{
			string Stat = "";
			
			// Every queued message is drained on each tick, in queue order.
			while( Evrafen.Status.GetStatus(out Stat) )
			{
				StatusBox.Items.Add(Stat);
			}
			
			// If several entries share the index, the last one wins; if none matches, BandVal
			// keeps its old text.
			foreach( BandItem bi in Settings.BandList )
			{
				if( bi.index == State.CurrentBand )
				{
					BandVal.Text = bi.name;
				}
			}
			
			FrequencyVal.Text = State.LastDetectedFrequency.ToString() + " MHz";
			
			CallCount.Text = State.CallCount.ToString();
			TextCount.Text = State.TextCount.ToString();
			RegCount.Text = State.RegCount.ToString();
		}
		#endregion
		#region events
		void RealTime_Resize(object sender, EventArgs e)
		{
			StatusPanel.Left = 0;
			StatusPanel.Width = Width/2;
			StatusPanel.Top = 0;
			StatusPanel.Height = Height/3;
			
			StatusBox.Left = Width/2;
			StatusBox.Width = Width/2;
			StatusBox.Top = 0;
			StatusBox.Height = Height/3;
			// The font size is kept between 8 and 24 and is fitted to a tenth of the list's height
			// and a 30-character sample.
			StatusBox.Font = Evrafen.Toolbox.MaxFont(8.0, 24.0, new Size(StatusBox.Width, StatusBox.Height/10), "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXX", StatusBox.Font);
			
			DataPanel.Left = 0;
			DataPanel.Width = Width;
			DataPanel.Top = Height/3;
			// DataPanel fills the space above the bottom-docked ButtonPanel: with Height 565 and
			// ButtonPanel.Top 498, it starts at 188 and is 310 high.
			DataPanel.Height = ButtonPanel.Top - DataPanel.Top;
		}
		
		void RealTime_Load(object sender, EventArgs e)
		{
			bar = new Bar2(DataPanel);
			bar.Visible = true;
			bar.Enabled = true;
			
			// These sizes hold only until DataPanel next resizes, when DataPanel_Resize gives plot
			// 80 percent and bar the rest.
			bar.Left = 0;
			bar.Top = 0;
			bar.Width = Width/5;
			bar.Height = Height;
			
			plot = new Temporal(DataPanel);
			plot.Visible = true;
			plot.Enabled = true;
			
			plot.Left = 0;
			plot.Top = 0;
			plot.Width = Width/5;
			plot.Height = Height;
			plot.XDivisions = 300; // 1 Minute
		}
		
		MeasureDataHandler mdh = null;
		void NewMeasureData(object sender, MeasureData md)
		{
			try
			{
				bar.SetData((ushort)md.reading);
				plot.PushData(md.reading);
				
				// Between the two thresholds Detected keeps its last value: with AlertThreshold 50
				// and DropThreshold 30, a reading of 55 sets it, 40 leaves it set and 25 clears
				// it.
				if( md.reading >= Settings.AlertThreshold )
				{
					Settings.Detected = true;
				}
				else if( md.reading < Settings.DropThreshold )
				{
					Settings.Detected = false;
				}
			}
			catch( Exception ex )
			{
				// A failure on one reading shows a message box and leaves the subscription in
				// place.
				MessageBox.Show(ex.Message);
			}
		}
		
		void ClearAlertsButton_Click(object sender, EventArgs e)
		{
			// The labels show zero at the next timer tick, which copies these values.
			State.CallCount = 0;
			State.TextCount = 0;
			State.RegCount = 0;
		}
		
		void DataPanel_Resize(object sender, EventArgs e)
		{
			if( plot != null )
			{
				plot.Left = 0;
				plot.Top = 0;
				// Example: a DataPanel 749 wide gives plot 599 and bar 150 starting at 599, so any
				// rounding remainder goes to the bar.
				plot.Width = 8*DataPanel.Width/10;
				plot.Height = DataPanel.Height;
			}
			
			if( bar != null )
			{
				bar.Left = 8*DataPanel.Width/10;
				bar.Top = 0;
				bar.Width = DataPanel.Width - bar.Left;
				bar.Height = DataPanel.Height;
			}
		}
		
		void ButtonPanel_Paint(object sender, PaintEventArgs e)
		{
		}
		
		
		void ButtonPanel_Resize(object sender, EventArgs e)
		{
			// The left half is left to the left-docked button, labels take the third quarter and
			// counts the fourth, in three rows of a third each. Example: at 749 by 67, labels sit
			// at 374 and counts at 561, in rows 22 high at 0, 22 and 44.
			RegLabel.Left = ButtonPanel.Width/2;
			RegLabel.Top = 0;
			RegLabel.Width = ButtonPanel.Width/4;
			RegLabel.Height = ButtonPanel.Height/3;
			
			TextLabel.Left = ButtonPanel.Width/2;
			TextLabel.Top = ButtonPanel.Height/3;
			TextLabel.Width = ButtonPanel.Width/4;
			TextLabel.Height = ButtonPanel.Height/3;
			
			CallLabel.Left = ButtonPanel.Width/2;
			CallLabel.Top = 2*ButtonPanel.Height/3;
			CallLabel.Width = ButtonPanel.Width/4;
			CallLabel.Height = ButtonPanel.Height/3;
			
			RegCount.Left = 3*ButtonPanel.Width/4;
			RegCount.Top = 0;
			RegCount.Width = ButtonPanel.Width/4;
			RegCount.Height = ButtonPanel.Height/3;
			
			TextCount.Left = 3*ButtonPanel.Width/4;
			TextCount.Top = ButtonPanel.Height/3;
			TextCount.Width = ButtonPanel.Width/4;
			TextCount.Height = ButtonPanel.Height/3;
			
			CallCount.Left = 3*ButtonPanel.Width/4;
			CallCount.Top = 2*ButtonPanel.Height/3;
			CallCount.Width = ButtonPanel.Width/4;
			CallCount.Height = ButtonPanel.Height/3;
		}
		
		void StatusPanel_Resize(object sender, EventArgs e)
		{
			FrequencyLabel.Left = 0;
			FrequencyLabel.Width = StatusPanel.Width/2;
			// The frequency row starts at 10 percent of the height and the band row at 30 percent,
			// each 15 percent high.
			FrequencyLabel.Top = StatusPanel.Height/10;
			FrequencyLabel.Height = 15*StatusPanel.Height/100;
		
			FrequencyVal.Left = StatusPanel.Width/2;
			FrequencyVal.Width = StatusPanel.Width/2;
			FrequencyVal.Top = StatusPanel.Height/10;
			FrequencyVal.Height = 15*StatusPanel.Height/100;
			
			BandLabel.Parent = StatusPanel;
			BandLabel.Left = 0;
			BandLabel.Width = StatusPanel.Width/2;
			BandLabel.Top = 3*StatusPanel.Height/10;
			BandLabel.Height = 15*StatusPanel.Height/100;
			
			BandVal.Left = StatusPanel.Width/2;
			BandVal.Width = StatusPanel.Width/2;
			BandVal.Top = 3*StatusPanel.Height/10;
			BandVal.Height = 15*StatusPanel.Height/100;
		}
		#endregion

		void DataPanel_Paint(object sender, PaintEventArgs e)
		{
		}
	}
}
