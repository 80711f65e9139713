using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using Evrafen;

namespace Evrafen
{
	public class Chart : UserControl
	{
		#region Members 

		IContainer components = null;

		//
		// Chart Dims
		//

		int ChartTop = 0;
		int ChartBottom = 0;
		int ChartLeft = 0;
		int ChartRight = 0;
		int ChartWidth = 0;
		int ChartHeight = 0;

		//
		// Captions
		//

		/// <summary>
		/// Top Caption String
		/// </summary>
		public string TopCaption= "";

		/// <summary>
		/// Caption under the Top Caption
		/// </summary>
		public string TopCaption2 = "";

		/// <summary>
		/// Bottom Caption String
		/// </summary>
		public string BottomCaption = "";

		/// <summary>
		/// Left Caption String
		/// </summary>
		public string LeftCaption = "";

		/// <summary>
		/// Right Caption String
		/// </summary>
		public string RightCaption = "Right Caption";

		//
		// Caption Rectangles
		//

		RectangleF TopCaptionRect = new RectangleF(0, 0, 0, 0);
		RectangleF TopCaption2Rect = new RectangleF(0, 0, 0, 0);
		RectangleF BottomCaptionRect = new RectangleF(0, 0, 0, 0);
		RectangleF LeftCaptionRect = new RectangleF(0, 0, 0, 0);
		RectangleF RightCaptionRect = new RectangleF(0, 0, 0, 0);

		/// <summary>
		/// start time of the x-axis
		/// </summary>
		public DateTime XStart;

		/// <summary>
		/// length of time on the x-axis
		/// </summary>
		public TimeSpan XSpan;

		/// <summary>
		/// minutes between data points
		/// </summary>
		public int XInterval = 0;

		int _XDivisions = 0;

		/// <summary>
		/// number of data points
		/// </summary>
		public int XDivisions
		{
			get { return _XDivisions; }
			set
			{
				// Values below 1 are raised to 1. Each set allocates a new zeroed XData, so any
				// earlier SetData values are lost; set XDivisions before filling data.
				_XDivisions = Math.Max(1, value);
				XData = new int[_XDivisions];
			}
		}

		/// <summary>
		/// text to print on the x-axis ticks.  The divisions are calculated using the number of x-axis ticks specified
		/// </summary>
		public List<string> LegendX = new List<string>();

		/// <summary>
		/// number of labeled ticks on the y-axis
		/// </summary>
		public int YDivisions = 0;

		/// <summary>
		/// minimum y value on the graph
		/// </summary>
		public int YMin = 0;

		/// <summary>
		/// maximum y value on the graph
		/// </summary>
		public int YMax = 0;

		//
		// Data
		//

		/// <summary>
		/// data to be displayed
		/// </summary>
		public int[] XData;

		//
		// Graph State
		//
		Point MousePoint;
		bool MouseInChart = false;

		#endregion Members

		#region GUI

		public Chart(Control c)
		{
		  InitializeComponent();

		  // Parent is set after initialisation, so the control is added to c's Controls
		  // collection.
		  Parent = c;

		  // The designer size is set before Resize is attached, so the layout is worked out here
		  // once.
		  Chart_Resize(this, EventArgs.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Connect events to objects
		/// </summary>
		private void InitializeComponent()
		{
		  this.SuspendLayout();
		  
		  this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		  this.BackColor = System.Drawing.Color.White;
		  this.DoubleBuffered = true;
		  this.ForeColor = System.Drawing.Color.White;
		  this.Name = "Chart";
		  this.Size = new System.Drawing.Size(615, 402);
		  this.Paint += new System.Windows.Forms.PaintEventHandler(this.Chart_Paint);
		  this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Chart_MouseMove);
		  this.Resize += new System.EventHandler(this.Chart_Resize);
		  this.ResumeLayout(false);

		}

		#endregion Gui

		#region Drawing

		/// <summary>
		/// Called when the chart needs to be redrawn
		/// </summary>
		private void Chart_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			// Order matters: grid first, then the filled data over it, and the hover line and
			// boxes last so they stay on top.
			DrawGrid(g);
			DrawData(g);
			DrawStatLine(g);

		}


		/// <summary>
		/// Draw the chart grid, and axes
		/// </summary>
		private void DrawGrid(Graphics g)
		{
			RectangleF rect = new RectangleF();

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			Font f = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold, GraphicsUnit.Point);
			// The caption font is the largest size from 8 to 24 that fits a 30-character sample in
			// the bottom caption box. Captions use it whatever their actual length.
			f = Toolbox.MaxFont(8, 24, BottomCaptionRect.Size, "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXX", f);

			// The second top caption is drawn 4 points smaller than the main captions.
			Font f2 = new Font(FontFamily.GenericSansSerif, f.SizeInPoints - 4, FontStyle.Regular, GraphicsUnit.Point);			

			//
			// Draw Axes
			//
			g.DrawLine(Pens.Black, ChartLeft, ChartTop, ChartLeft, ChartBottom);
			g.DrawLine(Pens.Black, ChartLeft, ChartBottom, ChartRight, ChartBottom);

			//
			// Draw Captions
			//
			g.DrawString(TopCaption, f, Brushes.Black, TopCaptionRect, format);
			g.DrawString(TopCaption2, f2, Brushes.Black, TopCaption2Rect, format);
			Draw.BoxRotatedText(g, LeftCaption, 90, f, Brushes.Black, LeftCaptionRect);
			g.DrawString(BottomCaption, f, Brushes.Black, BottomCaptionRect, format);

			//
			// Draw X Ticks and Text
			//

			if (LegendX.Count > 1)
			{
				int dx = ChartWidth / LegendX.Count;
				int itemx = ChartLeft;
				//
				// initial font size determined by bottom caption, as x ticks have to be
				// within its bounds
				//
				Font xFont = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Regular, GraphicsUnit.Point);
				// Labels go in the second quarter of the space below the plot, centred on each
				// tick.
				rect.Y = ChartBottom + (Height - ChartBottom) / 4;
				rect.X = itemx - (dx / 2);
				rect.Height = (Height - ChartBottom) / 4;
				rect.Width = dx;
				xFont = Toolbox.MaxFont(8, 24, rect.Size, "XXXXXX", xFont);

				int nLegend = 0;

				foreach (string item in LegendX)
				{
					// no x tick mark for first item; for other items, xtick + text are offset to the left of their bin
					if (itemx != ChartLeft)
					{
						g.DrawString(item, xFont, Brushes.Black, rect, format);
						g.DrawLine(Pens.Silver, itemx, ChartTop, itemx, ChartBottom + (Height - ChartBottom) / 8);
					}

					nLegend++;
					// Each position is recomputed from nLegend rather than by adding dx, so
					// rounding does not build up across the axis.
					itemx = ChartLeft + (nLegend * ChartWidth / LegendX.Count);
					rect.X = itemx - (dx / 2);
					
				}
				
			}

			//
			// Draw Y Ticks and Text
			//

			if (YDivisions > 1)
			{
				
				// Integer division can leave the top tick slightly below ChartTop.
				int dy = ChartHeight / (YDivisions - 1);
				int itemy = ChartBottom;
				int yValue;
				rect.Y = itemy - dy / 4;
				rect.X = ChartLeft / 2;
				rect.Height = dy / 2;
				rect.Width = ChartLeft / 2;

				Font yFont = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Regular, GraphicsUnit.Point);
				yFont = Toolbox.MaxFont(8, 24, rect.Size, "XXXXXX", yFont);

				for (int i = 0; i < YDivisions; ++i)
				{
					// Multiplying before dividing keeps integer precision. YMin 0, YMax 1000 and 5
					// divisions give labels 0, 250, 500, 750, 1000.
					yValue = YMin + i * (YMax - YMin) / (YDivisions - 1);
					string s = yValue.ToString();

					// The first label is skipped because it would sit on the x axis.
					if (i > 0)
					{
						g.DrawString(s, yFont, Brushes.Black, rect, format);
						g.DrawLine(Pens.Silver, ChartLeft - 5, itemy, ChartRight, itemy);
					}

					itemy -= dy;
					rect.Y = itemy - dy / 4;
				}
			}
		}

		/// <summary>
		/// Draw Data in the Chart Area
		/// </summary>
		private void DrawData(Graphics g)
		{
			// axisPath is closed down to the baseline at both ends to give a fillable area.
			// linePath holds only the data segments, so the red outline has no vertical edges.
			GraphicsPath axisPath = new GraphicsPath();
			GraphicsPath linePath = new GraphicsPath();
			axisPath.ClearMarkers();
			linePath.ClearMarkers();

			Point start = new Point(ChartLeft, ChartBottom);
			Point last = new Point();
			Point next = new Point();

			//
			// Create path of data
			//
			for (int i = 0; i < XDivisions; ++i)
			{
				next.X = ToChartX(i);
				next.Y = ToChartY(XData[i]);
				if (i > 0)
				{
					axisPath.AddLine(last, next);
					linePath.AddLine(last, next);
				}
				else
					axisPath.AddLine(start, next);

				last = next;
				
			}
			next.X = ChartRight;
			next.Y = ChartBottom;
			axisPath.AddLine(last, next);
			axisPath.CloseFigure();

			//
			// Draw path of data
			//
			g.FillPath(Brushes.PaleGoldenrod, axisPath);
		


			// The line is drawn after the fill so the fill does not cover it.
			g.DrawPath(Pens.Red, linePath);		
			axisPath.Dispose();
			linePath.Dispose();
		}

		/// <summary>
		/// Translate data value to chart x-value
		/// </summary>
		/// <param name="val">bin number</param>
		int ToChartX(int val)
		{
			// This maps a bin to its left edge. With XDivisions 24 and ChartWidth 492, bin 12
			// lands at ChartLeft + 246. The result is clamped to the plot area.
			return Math.Min(Math.Max(ChartLeft, val * ChartWidth / XDivisions + ChartLeft), ChartRight);
		}

		/// <summary>
		/// Translate data value to chart y-value
		/// </summary>
		/// <param name="val">data yvalue</param>
		int ToChartY(int val)
		{
			int range = YMax - YMin;
			// Screen y grows downward, so the scaled value is subtracted from ChartBottom. With
			// ChartHeight 240, YMax 100, YMin 0 and val 50, the point lands 120 pixels above
			// ChartBottom. Results are clamped, so values above YMax are drawn at ChartTop. A
			// range of 0 puts every value on the x axis.
			if (range == 0) return ChartBottom;
			return Math.Min(Math.Max(ChartTop, ChartBottom - (val - YMin) * ChartHeight / range), ChartBottom);
		}

		/// <summary>
		/// Translate bin number to chart x-value
		/// </summary>
		/// <param name="val">bin number</param>
		int BinToChartX(int val)
		{
			return Math.Min(Math.Max(ChartLeft, val * ChartWidth / XDivisions + ChartLeft), ChartRight);
		}

		/// <summary>
		/// Draw data stat line when the mouse is in the chart area
		/// </summary>
		private void DrawStatLine(Graphics g)
		{
			RectangleF rect = new RectangleF();

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			// With no data set yet there is no bin to show.
			if (MouseInChart && XData != null)
			{
				//
				// Draw at mouse location
				//
				g.DrawLine(Pens.Red, MousePoint.X, ChartTop, MousePoint.X, ChartBottom);

				//
				// Draw Time text box
				//
				GraphicsPath path = new GraphicsPath();
				rect.X = MousePoint.X - ChartWidth / 10;
				rect.Y = ChartBottom + 10;
				rect.Width = ChartWidth / 5;
				rect.Height = (Height - ChartBottom) / 4;
				// This traces a box below the axis with a notch rising to the axis at the mouse x,
				// forming a pointer.
				path.AddLine(rect.X, rect.Y, MousePoint.X - 10, rect.Y);
				path.AddLine(MousePoint.X - 10, rect.Y, MousePoint.X, ChartBottom);
				path.AddLine(MousePoint.X, ChartBottom, MousePoint.X + 10, rect.Y);
				path.AddLine(MousePoint.X + 10, rect.Y, rect.Right, rect.Y);
				path.AddLine(rect.Right, rect.Y, rect.Right, rect.Bottom);
				path.AddLine(rect.Right, rect.Bottom, rect.X, rect.Bottom);
				path.AddLine(rect.X, rect.Bottom, rect.X, rect.Y);
				g.FillPath(Brushes.DarkRed, path);
				string s = GetTimeString(MousePoint.X);
				Font f = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular, GraphicsUnit.Point);
				f = Toolbox.MaxFont(8, 14, rect.Size, s + "  ", f);
				g.DrawString(s, f, Brushes.White, rect, format);

				//
				// Draw data box
				//
				path.Reset();

				// The data box is placed right of the cursor on the left half and left of it on
				// the right half, keeping it inside the plot.
				if (MousePoint.X < ChartLeft + ChartWidth / 2)
				{
					rect.X = MousePoint.X + 10;
					rect.Y = ToChartY(XData[GetBin(MousePoint.X)]) - (ChartHeight / 10 - 10);
					rect.Width = ChartWidth / 20 - 10;
					rect.Height = ChartHeight / 10 - 20;
					path.AddLine(rect.Left, rect.Top, rect.Right, rect.Top);
					path.AddLine(rect.Right, rect.Top, rect.Right, rect.Bottom);
					path.AddLine(rect.Right, rect.Bottom, rect.Left + 10, rect.Bottom);
					path.AddLine(rect.Left + 10, rect.Bottom, MousePoint.X, rect.Bottom + 10);
					path.AddLine(MousePoint.X, rect.Bottom + 10, rect.Left, rect.Bottom - 10);
					path.AddLine(rect.Left, rect.Bottom - 10, rect.Left, rect.Top);
				}
				else
				{
					rect.X = MousePoint.X - ChartWidth / 20;
					rect.Y = ToChartY(XData[GetBin(MousePoint.X)]) - (ChartHeight / 10 - 10);
					rect.Width = ChartWidth / 20 - 10;
					rect.Height = ChartHeight / 10 - 20;
					path.AddLine(rect.Left, rect.Top, rect.Right, rect.Top);
					path.AddLine(rect.Right, rect.Top, rect.Right, rect.Bottom - 10);
					path.AddLine(rect.Right, rect.Bottom - 10, MousePoint.X, rect.Bottom + 10);
					path.AddLine(MousePoint.X, rect.Bottom + 10, rect.Right - 10, rect.Bottom);
					path.AddLine(rect.Right - 10, rect.Bottom, rect.Left, rect.Bottom);
					path.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Top);
				}
				g.FillPath(Brushes.Blue, path);
				f = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular, GraphicsUnit.Point);
				f = Toolbox.MaxFont(8, 14, rect.Size, "XXX", f);
				// The value shown is the bin under the cursor, the same bin used to place the box.
				g.DrawString(XData[GetBin(MousePoint.X)].ToString(), f, Brushes.White, rect, format);
			}
		}

		/// <summary>
		/// Recalculate chart layout when form size changes
		/// </summary>
		private void Chart_Resize(object sender, EventArgs e)
		{
			// The plot area takes the middle 80% horizontally and the middle 60% vertically. For
			// the default 615x402 size: ChartTop 80, ChartLeft 61, ChartBottom 321, ChartRight
			// 553, ChartWidth 492, ChartHeight 241.
			ChartTop = 2 * this.Height / 10;
			ChartLeft = 1 * this.Width / 10;
			ChartBottom = 8 * this.Height / 10;
			ChartRight = 9 * this.Width / 10;
			ChartWidth = ChartRight - ChartLeft;
			ChartHeight = ChartBottom - ChartTop;

			TopCaptionRect.X = ChartLeft;
			TopCaptionRect.Y = 0;
			TopCaptionRect.Width = ChartWidth;
			TopCaptionRect.Height = ChartTop / 3;

			TopCaption2Rect.X = ChartLeft;
			TopCaption2Rect.Y = ChartTop / 3;
			TopCaption2Rect.Width = ChartWidth;
			TopCaption2Rect.Height = ChartTop / 3;

			LeftCaptionRect.X = 0;
			LeftCaptionRect.Y = ChartBottom;
			// The left caption is drawn rotated 90 degrees, so its width spans the chart height
			// and its height is the left margin's half-width.
			LeftCaptionRect.Width = Math.Abs(ChartHeight);
			LeftCaptionRect.Height = ChartLeft / 2;

			BottomCaptionRect.X = ChartLeft;
			// The bottom caption fills the lower half of the space below the plot. The x tick
			// labels use the quarter above it.
			BottomCaptionRect.Y = (Height + ChartBottom) / 2;
			BottomCaptionRect.Width = ChartWidth;
			BottomCaptionRect.Height = (Height - ChartBottom) / 3;
		}

		/// <summary>
		/// react when the mouse moves
		/// </summary>
		private void Chart_MouseMove(object sender, MouseEventArgs e)
		{
			MousePoint = e.Location;
			// The control is repainted on every move, including outside the plot, so the hover
			// line is erased once the mouse leaves.
			MouseInChart = InChart(MousePoint);

			Invalidate();
		}

		/// <summary>
		/// Check whether given point is within the chart rectangle
		/// </summary>
		/// <param name="p">point to check</param>
		bool InChart(Point p)
		{
			// The bounds are strict, so a point on the axes counts as outside.
			if (p.X > ChartLeft && p.X < ChartRight)
				if (p.Y > ChartTop && p.Y < ChartBottom)
					return true;

			return false;
		}

		//
		// Support Draw Functions
		//

		/// <summary>
		/// Generate a time string based on given x coordinates
		/// </summary>
		/// <param name="x">chart x-value of mouse position</param>
		string GetTimeString(int x)
		{
			int divisions = XDivisions;
			int width = ChartWidth;
			int offset = x - ChartLeft;
			// This uses the same bin arithmetic as GetBin. Offset 100, 24 divisions and width 492
			// give bin 4; with XInterval 60 that is 240 minutes after XStart.
			int iBin = offset * divisions / width;
			int iTicks = XInterval * iBin;
			DateTime dt = XStart.AddMinutes(iTicks);

			return dt.Month.ToString("D02") +
				"/" + dt.Day.ToString("D02") +
				"/" + dt.Year.ToString("D02") +
				" " + dt.Hour.ToString("D02") +
				":" + dt.Minute.ToString("D02") +
				":" + dt.Second.ToString("D02");
		}

		#endregion Drawing

		#region Public

		/// <summary>
		/// set data value
		/// </summary>
		public void SetData(int bin, int value)
		{
			XData[bin] = value;
		}

		/// <summary>
		/// Give the current bin number based on an x coordinate
		/// </summary>
		/// <param name="x">chart x-value</param>
		/// <returns>chart bin no</returns>
		int GetBin(int x)
		{
			int divisions = XDivisions;
			int width = ChartWidth;
			int offset = x - ChartLeft;
			int iBin = offset * divisions / width;
			
			return iBin;
		}

		/// <summary>
		/// Normalize y-axis to power of 10 nearest max data value
		/// </summary>
		public void NormalizeYRange()
		{
			double dMax = 0;
			double dPower;

			foreach (int i in XData)
			{
				dMax = Math.Max(dMax, i);
			}
			// This rounds the largest value up to a power of ten. For example, 345 gives log10
			// about 2.54, ceiling 3, so YMax is 1000. A value of exactly 1000 also gives 1000. An
			// all-zero XData gives Log10(0) = negative infinity, so Pow returns 0 and the Max
			// floor makes YMax 10. Only YMax changes; YMin is left as is.
			dPower = Math.Ceiling(Math.Log10(dMax));

			YMax = Math.Max(10, (int)Math.Pow(10, dPower));
		}

		/// <summary>
		/// Return an image of the current graph
		/// </summary>
		public Image GetImage()
		{
			// The image uses the same drawing order as Paint. It includes the hover overlay only
			// if the mouse is currently in the plot. The caller receives the bitmap and is
			// responsible for disposing it.
			Bitmap bmp = new Bitmap(this.Width, this.Height);
			Graphics g = Graphics.FromImage(bmp);

			DrawGrid(g);
			DrawData(g);
			DrawStatLine(g);
			g.Dispose();

			return bmp;


		}




		#endregion Public
	}
}
