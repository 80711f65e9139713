using Evrafen;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WolfHoundPro
{
    /// <summary>
    /// Vertical bar of the current reading, from 0 to 100, with the value written on it. The bar
    /// turns red at the alert threshold.
    /// </summary>
    public class Bar2 : UserControl
    {
        private int Reading = 0;
        private StringFormat sf = new StringFormat();

        private IContainer components = null;

        public Bar2(Control c)
        {
            this.Parent = c;
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            InitializeComponent();
        }

        public void SetData(ushort reading)
        {
            Reading = reading;
            // Requests a repaint only. Drawing happens later in Bar2_Paint.
            this.Invalidate();
        }

        private void Bar2_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // The frame takes the middle half of the width and 80% of the height, and the bar
            // rises from its floor in proportion to the reading.
            Rectangle frame = new Rectangle(Width / 4, Height / 10, Width / 2, 8 * Height / 10);
            int h = Reading * frame.Height / 100;
            Rectangle bar = new Rectangle(frame.X, frame.Bottom - h, frame.Width, h);

            g.FillRectangle(Brushes.Black, frame);
            g.FillRectangle(Reading >= Settings.AlertThreshold ? Brushes.Red : Brushes.PaleGoldenrod, bar);
            g.DrawRectangle(Pens.Black, frame);

            Font f = new Font(FontFamily.GenericSansSerif, 16f, FontStyle.Bold, GraphicsUnit.Point);
            f = Evrafen.Toolbox.MaxFont(8, 24, new SizeF(frame.Width, frame.Height / 10), "XXX", f);
            g.DrawString(Reading.ToString(), f, Brushes.DimGray, frame, sf);
        }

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
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.DoubleBuffered = true;
            this.Name = "Bar2";
            this.ResizeRedraw = true;
            this.Size = new Size(142, 297);
            this.Paint += new PaintEventHandler(this.Bar2_Paint);
            this.ResumeLayout(false);
        }

    }
}
