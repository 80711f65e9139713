using System;
using System.Drawing;

namespace Evrafen
{
	public static class Draw
	{
		/// <summary>
		/// Draws text centred in box, turned angle degrees anticlockwise about the box's top-left
		/// corner. A 90 degree box laid along a chart's left edge, with its top-left corner at the
		/// bottom of the chart, reads from bottom to top.
		/// </summary>
		public static void BoxRotatedText(Graphics g, string text, int angle, Font font, Brush brush, RectangleF box)
		{
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			System.Drawing.Drawing2D.GraphicsState state = g.Save();

			// Screen y grows downward, so a negative angle turns anticlockwise.
			g.TranslateTransform(box.X, box.Y);
			g.RotateTransform(-angle);
			g.DrawString(text, font, brush, new RectangleF(0, 0, box.Width, box.Height), format);

			g.Restore(state);
		}
	}
}
