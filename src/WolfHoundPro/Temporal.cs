/*
 * Draws a rolling chart of signal values with alert bands. PushData appends each sample with a
 * timestamp and three flags from a hysteresis rule: an alert starts at Settings.AlertThreshold and
 * ends below Settings.DropThreshold. It then trims the five parallel queues to XDivisions entries
 * and invalidates the control. Paint draws the axis, labels and legend through DrawGrid, then the
 * filled trace, red alert bands and minute markers through DrawData, then the two threshold lines.
 * Resize sets the chart rectangle that every coordinate mapping reads, leaving a tenth of the
 * control as margin on each side.
 */
using Evrafen;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WolfHoundPro
{
    public class Temporal : UserControl
    {
        /// <summary>
        /// Chart bounds in pixels, set only in Temporal_Resize and zero until the first Resize
        /// event.
        /// </summary>
        private int ChartTop = 0;
        private int ChartBottom = 0;
        private int ChartLeft = 0;
        private int ChartRight = 0;
        private int ChartWidth = 0;
        private int ChartHeight = 0;

        public string TopCaption = "Signal Strength over Time";
        public string TopCaption2 = "";
        public string BottomCaption = "";
        public string LeftCaption = "";
        public string RightCaption = "Right Caption";

        private RectangleF TopCaptionRect = new RectangleF(0,0,0,0);
        private RectangleF TopCaption2Rect = new RectangleF(0, 0, 0, 0);
        private RectangleF BottomCaptionRect = new RectangleF(0, 0, 0, 0);
        private RectangleF LeftCaptionRect = new RectangleF(0, 0, 0, 0);
        private RectangleF RightCaptionRect = new RectangleF(0, 0, 0, 0);

        public DateTime XStart;
        public TimeSpan XSpan;
        public int XInterval = 0;

        private int _XDivisions = 300;
        public int XDivisions
        {
            get
            {
                return _XDivisions;
            }
            set
            {
                // The floor of 1 keeps BinToChartX from dividing by zero. Changing the window
                // size empties every sample queue, so the plot restarts blank.
                _XDivisions = Math.Max(1,value);
                XData.Clear();
                XDataStartFlag.Clear();
                XDataCallFlag.Clear();
                XDataStopFlag.Clear();
                XDataTime.Clear();
            }
        }
        /// <summary>
        /// Five parallel queues with one entry per sample at each index. PushData and the
        /// XDivisions setter keep their counts equal, which DrawData relies on when it indexes all
        /// five arrays with one counter.
        /// </summary>
        private Queue<double> XData = new Queue<double>();
        private Queue<bool> XDataStartFlag = new Queue<bool>();
        private Queue<bool> XDataCallFlag = new Queue<bool>();
        private Queue<bool> XDataStopFlag = new Queue<bool>();
        private Queue<DateTime> XDataTime = new Queue<DateTime>();

        /// <summary>
        /// DrawGrid spreads these labels evenly across the chart's width; the first entry falls on
        /// the left edge and is not drawn.
        /// </summary>
        public List<string> LegendX = new List<string>();
        
        public int YDivisions = 10;
        public int YMin = 0;
        public int YMax = 100;

        private Pen ThickBlack = new Pen(Color.Black, 4);
        /// <summary>
        /// sf centers text both ways. sfr right-aligns it and centers it vertically, so the Y-axis
        /// labels end just left of the axis.
        /// </summary>
        private StringFormat sf = new StringFormat();
        private StringFormat sfr = new StringFormat();
        /// <summary>
        /// True while an alert is open: set by a sample at or above AlertThreshold and cleared by
        /// the first later sample below DropThreshold.
        /// </summary>
        private bool CallFlag = false;

        private IContainer components = null;

        public Temporal(Control c)
        {
            this.Parent = c;
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sfr.Alignment = StringAlignment.Far;
            sfr.LineAlignment = StringAlignment.Center;
            InitializeComponent();
        }

        /// <summary>
        /// The D-ADD line and label sit at AlertThreshold's y. The same label box is then moved to
        /// DropThreshold's y and reused with the same font for D-DROP. With the default 568 by 297
        /// size, the box is 57 pixels wide and 7 high.
        /// </summary>
        private void Temporal_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            DrawGrid(g);
            DrawData(g);
            int y = ToChartY(Settings.AlertThreshold);
            // The label box sits in the right margin beside the chart. Its height is a quarter of
            // the bottom margin (Height - ChartBottom).
            RectangleF r = new RectangleF(ChartRight, y, Width - ChartRight, (Height - ChartBottom) / 4);
            // The font is sized once, by MaxFont, against the label box and a six-character sample
            // string, and it serves both labels.
            Font f = new Font(FontFamily.GenericSansSerif, 16f, FontStyle.Regular, GraphicsUnit.Point);
            f = Evrafen.Toolbox.MaxFont(8, 24, r.Size, "XXXXXX", f);

            g.DrawLine(Pens.Red, new Point(ChartLeft, ToChartY(Settings.AlertThreshold)), new Point(ChartRight, ToChartY(Settings.AlertThreshold)));
            g.DrawString("D-ADD", f, Brushes.Red, r, sf);

            r.Y = ToChartY(Settings.DropThreshold);
            g.DrawLine(Pens.Lime, new Point(ChartLeft, (int)r.Y), new Point(ChartRight, ToChartY(Settings.DropThreshold)));
            g.DrawString("D-DROP", f, Brushes.Lime, r, sf);

        }
        /// <summary>
        /// Worked example with AlertThreshold 60 and DropThreshold 40: samples 50, 65, 55, 35 get
        /// the start flag at 65, the call flag at 55 and the stop flag at 35. While no alert is
        /// open, the call and stop flags are false. The sample that opens an alert carries only the
        /// start flag, so its own call flag stays false.
        /// </summary>
        public void PushData(double val)
        {
            XData.Enqueue(val);
            XDataTime.Enqueue(DateTime.Now);

            if (!CallFlag)
            {
                XDataCallFlag.Enqueue(false);
                XDataStopFlag.Enqueue(false);
                if (val >= Settings.AlertThreshold)
                {
                    CallFlag = true;
                    XDataStartFlag.Enqueue(true);
                }
                else
                {
                    XDataStartFlag.Enqueue(false);
                }
            }
            else
            {
                XDataStartFlag.Enqueue(false);
                if (val < Settings.DropThreshold)
                {
                    XDataCallFlag.Enqueue(false);
                    XDataStopFlag.Enqueue(true);
                    CallFlag = false;
                }
                else
                {
                    XDataCallFlag.Enqueue(true);
                    XDataStopFlag.Enqueue(false);
                }
            }

            // Trimming drops from the front of all five queues together, so the window keeps the
            // newest XDivisions samples.
            while (XData.Count > XDivisions)
            {
                XData.Dequeue();
                XDataStartFlag.Dequeue();
                XDataCallFlag.Dequeue();
                XDataStopFlag.Dequeue();
                XDataTime.Dequeue();
            }
            // Each push only schedules a repaint; the drawing happens in Temporal_Paint.
            this.Invalidate();
        }
        /// <summary>
        /// Draws a thick Y axis 10 pixels left of the chart, YDivisions + 1 labelled ticks, the
        /// chart frame, the top and bottom captions and the X legend. Every label font is fitted by
        /// MaxFont to its box.
        /// </summary>
        private void DrawGrid(Graphics g)
        {
            Font f = new Font(FontFamily.GenericSansSerif, 16f, FontStyle.Regular, GraphicsUnit.Point);
            f = Evrafen.Toolbox.MaxFont(8, 24, TopCaptionRect.Size, "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXX", f);
            Font fTime = new Font(FontFamily.GenericSansSerif, f.SizeInPoints - 4f, FontStyle.Regular, GraphicsUnit.Point);

            int yaxis = ChartLeft - 10;
            g.DrawLine(ThickBlack, yaxis, ChartTop, yaxis, ChartBottom);
            RectangleF r = new RectangleF();
            r.X = 0;
            r.Width = yaxis -12;
            r.Height = ChartHeight / YDivisions;
            int y1, y2;

            Font f2 = new Font(FontFamily.GenericSansSerif, 16f, FontStyle.Regular, GraphicsUnit.Point);
            f2 = Evrafen.Toolbox.MaxFont(8, 24, r.Size, "XXX", f2);

            string s;
            int val;
            for (int ix = 0; ix <= YDivisions; ix++)
            {
                // Each label box is one division high and centred on its tick. With ChartBottom
                // 267, ChartHeight 238 and 10 divisions, tick 0 gives y1 267 and y2 244, so r.Y is
                // 256 and the 23-pixel box centres near 267.
                y1 = ChartBottom - ix * ChartHeight / YDivisions;
                y2 = ChartBottom - (ix + 1) * ChartHeight / YDivisions;
                r.Y = y1 - (y1 - y2) / 2;

                // Integer division: a range of 100 over 10 divisions gives 0, 10, ..., 100, while
                // over 3 divisions it gives 0, 33, 66, 100.
                val = ix * (YMax - YMin) / YDivisions;
                s = val.ToString();
                g.DrawString(s, f2, Brushes.Black, r, sfr);
                g.DrawLine(Pens.Black, yaxis, y1, yaxis - 10, y1);
            }
            g.DrawRectangle(Pens.Black, ChartLeft, ChartTop, ChartWidth, ChartHeight);
            g.DrawString(TopCaption, f, Brushes.Black, TopCaptionRect, sf);

            g.DrawString(BottomCaption, f, Brushes.Black, BottomCaptionRect, sf);

            RectangleF xbounds;
            // The legend is drawn only with two or more entries. Entry i is centred at ChartLeft +
            // i * ChartWidth / Count; with ChartLeft 56, ChartWidth 455 and 4 entries, entries 1
            // to 3 land at 169, 283 and 397, each in a 113-pixel box with a silver grid line.
            if (LegendX.Count > 1)
            {
                int w = ChartWidth / LegendX.Count;
                int itemx = ChartLeft;
                f = new Font(FontFamily.GenericSansSerif, 16f, FontStyle.Regular, GraphicsUnit.Point);
                xbounds = new RectangleF();
                // The legend row begins a quarter of the bottom margin below the chart and is a
                // quarter of the margin tall; the grid lines reach an eighth of the margin below
                // the chart.
                xbounds.Y = ChartBottom + (Height - ChartBottom) / 4;
                xbounds.X = itemx - w/2;
                xbounds.Height = (Height - ChartBottom) / 4;
                xbounds.Width = w;
                f = Evrafen.Toolbox.MaxFont(8, 24, xbounds.Size, "XXXXXX", f);
                int i = 0;
                foreach (string datestring in LegendX)
                {
                    if (itemx != ChartLeft)
                    {

                        g.DrawString(datestring, f, Brushes.Black, xbounds, sf);
                        g.DrawLine(Pens.Silver, itemx, ChartTop, itemx, ChartBottom + (Height - ChartBottom) / 8);
                    }
                    i++;
                    itemx = ChartLeft + (i) * ChartWidth / LegendX.Count;
                    xbounds.X = itemx - w/2;
                }
            }
        }
        /// <summary>
        /// Newest samples are right-aligned. When fewer than XDivisions samples exist, column
        /// starts at XDivisions - Count, leaving the left part empty. sample indexes the sample
        /// arrays while column indexes the screen column.
        /// </summary>
        private void DrawData(Graphics g)
        {
            // Sized to the samples drawn; PushData's trim keeps XData.Count at or below
            // XDivisions, so this equals Count.
            Point[] datapoints = new Point[Math.Min(XDivisions, XData.Count)];
            GraphicsPath filledcurve = new GraphicsPath();
            // With no samples yet, the closing segment below starts and ends at the bottom-right
            // corner, so nothing is drawn.
            Point p2 = new Point(ChartRight, ChartBottom);
            Point p1 = new Point();

            double[] dataarray = XData.ToArray();
            bool[] startarray = XDataStartFlag.ToArray();
            bool[] callarray = XDataCallFlag.ToArray();
            bool[] stoparray = XDataStopFlag.ToArray();
            GraphicsPath AlertBands = new GraphicsPath();
            DateTime[] timearray = XDataTime.ToArray();
            GraphicsPath Minutes = new GraphicsPath();
            int minutes = 0;
            bool fillit = false;
            filledcurve.ClearMarkers();
            int sample = 0;
            // With XDivisions 300 and 120 samples, columns 180 to 299 take samples 0 to 119, and
            // the first point lands at x 329 on the default layout.
            int column = Math.Max(0, XDivisions - XData.Count);

            while (column < XDivisions)
            {
                p1 = new Point(ToChartX(column), ToChartY(dataarray[sample]));

                // The first point's fill segment rises straight up from the chart bottom, so the
                // filled area starts at the oldest sample rather than at the left edge.
                if (sample == 0)
                {
                    p2.X = p1.X;
                    p2.Y = ChartBottom;
                }
                filledcurve.AddLine(p2, p1);
                datapoints[sample] = p1;
                p2 = p1;
                // A start sample opens a band figure with a vertical edge from the bottom, call
                // samples extend its top, and a stop sample drops it back to the bottom and closes
                // the figure.
                if (startarray[sample])
                {
                    AlertBands.AddLine(new Point(p1.X, ChartBottom), p1);
                    fillit = true;
                }
                else
                {
                    if (callarray[sample])
                    {
                        // When the window begins mid-alert, because the start sample has already
                        // been trimmed, the band opens at the oldest sample instead.
                        if (sample == 0)
                        {
                            AlertBands.AddLine(new Point(p1.X, ChartBottom), p1);
                            fillit = true;
                        }
                        else
                            AlertBands.AddLine(p2, p1);
                    }

                }
                if (stoparray[sample])
                {
                    AlertBands.AddLine(p1, new Point(p1.X, ChartBottom));
                    AlertBands.CloseFigure();
                    fillit = false;
                }

                // A minute is marked only when some sample's timestamp falls in its second 0.
                // Because minutes starts at 0, that sample also needs a minute other than the last
                // one marked in this paint, and a first mark at minute 0 is skipped. Each mark is
                // a full-height line with the time drawn below the chart.
                if (timearray[sample].Second == 0)
                {
                    if (timearray[sample].Minute != minutes)
                    {
                        Minutes.StartFigure();
                        Minutes.AddLine(new Point(p1.X, ChartBottom), new Point(p1.X, ChartTop));
                        Minutes.CloseFigure();
                        minutes = timearray[sample].Minute;
                        RectangleF r = new RectangleF(p1.X, ChartBottom, ChartWidth/20, (Height - ChartBottom) / 4);
                        Font f = new Font(FontFamily.GenericSansSerif, 16f, FontStyle.Regular, GraphicsUnit.Point);
                        f = Evrafen.Toolbox.MaxFont(8, 24, r.Size, "XXXXXX", f);
                        g.DrawString(timearray[sample].ToShortTimeString(), f, Brushes.Black, r, sf);
                    }
                }
                sample++;
                column++;

            }
            // A band still open at the newest sample is closed with a vertical edge at that
            // sample's x.
            if (fillit)
            {
                AlertBands.AddLine(new Point(p1.X, ChartTop), new Point(p1.X, ChartBottom));
                AlertBands.CloseFigure();
            }
            // The fill ends at the bottom-right corner; CloseFigure then runs back along the chart
            // bottom to the first point's foot.
            p1.X = ChartRight;
            p1.Y = ChartBottom;
            filledcurve.AddLine(p2, p1);
            filledcurve.CloseFigure();
            g.FillPath(Brushes.PaleGoldenrod, filledcurve);
            g.FillPath(Brushes.Red, AlertBands);
            // DrawLines needs at least two points, so one sample shows only as the fill edge.
            if (datapoints.Length >= 2)
                g.DrawLines(Pens.Black, datapoints);
            g.DrawPath(Pens.Black, Minutes);
            filledcurve.Dispose();
            AlertBands.Dispose();
            Minutes.Dispose();
        }
        /// <summary>
        /// On the default layout (ChartLeft 56, ChartWidth 455, XDivisions 300), column 299 maps to
        /// 511, which is ChartRight, and column 150 maps to 56 + 228 = 284.
        /// </summary>
        private int ToChartX(int val)
        {
            // Maps column 0..XDivisions-1 across the full chart width, clamped to the chart. With
            // XDivisions 1 the one column stands at ChartLeft.
            return Math.Min(Math.Max(ChartLeft, (val) * ChartWidth / Math.Max(1, XDivisions-1) + ChartLeft), ChartRight);
        }
        /// <summary>
        /// Scales val by ChartHeight / (YMax - YMin) upward from ChartBottom and clamps the result
        /// to the chart. With ChartBottom 267, ChartHeight 238 and a span of 100, val 50 maps to
        /// 148, and any value above the top stays at ChartTop.
        /// </summary>
        private int ToChartY(double val)
        {
            double span = YMax - YMin;
            double y = ChartBottom - val * ChartHeight / span;
            return Math.Min(Math.Max(ChartTop, (int)y), ChartBottom);
        }
        /// <summary>
        /// Divides by XDivisions rather than XDivisions - 1, so each bin starts an equal-width
        /// slot: with ChartWidth 455 and 300 bins, bin 150 maps to 56 + 227 = 283.
        /// </summary>
        private int BinToChartX(int val)
        {
            return Math.Min(Math.Max(ChartLeft, (val) * ChartWidth / XDivisions + ChartLeft), ChartRight);
        }

        /// <summary>
        /// The chart fills the middle eight tenths both ways. At 568 by 297 this gives ChartLeft
        /// 56, ChartRight 511, ChartTop 29 and ChartBottom 267; the top caption gets 23 pixels and
        /// the bottom caption sits at y 282.
        /// </summary>
        private void Temporal_Resize(object sender, EventArgs e)
        {
            ChartTop = Height/10;
            ChartLeft = Width / 10;
            ChartBottom = 9 * Height / 10;
            ChartRight = 9 * Width / 10;
            ChartWidth = ChartRight - ChartLeft;
            ChartHeight = ChartBottom - ChartTop;
            TopCaptionRect.X = ChartLeft;
            TopCaptionRect.Y = 0;
            TopCaptionRect.Width = ChartWidth;
            TopCaptionRect.Height = 8 * ChartTop / 10 ;

            LeftCaptionRect.X = 0;
            LeftCaptionRect.Y = ChartBottom;
            LeftCaptionRect.Width = Math.Abs(ChartHeight); 
            LeftCaptionRect.Height = ChartLeft / 2 ;

            BottomCaptionRect.X = ChartLeft;
            BottomCaptionRect.Y = (Height + ChartBottom) / 2;
            BottomCaptionRect.Width = ChartWidth;
            BottomCaptionRect.Height = (Height - ChartBottom) / 3;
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
        /// The Resize handler is attached after Size is set, so the initial size does not fill in
        /// the chart bounds; they stay zero until a later resize.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.DoubleBuffered = true;
            this.Name = "Temporal";
            this.Size = new Size(568, 297);
            this.Paint += new PaintEventHandler(this.Temporal_Paint);
            this.Resize += new EventHandler(this.Temporal_Resize);
            this.ResumeLayout(false);
        }

    }
}
