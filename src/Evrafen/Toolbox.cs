using System;
using System.Drawing;

namespace Evrafen
{
	public static class Toolbox
	{
		/// <summary>
		/// Returns a font of font's family and style at the largest size, in half points from max
		/// down to min, at which sample fits box. A box that nothing fits, such as an empty one
		/// before layout, gets min.
		/// </summary>
		public static Font MaxFont(double min, double max, SizeF box, string sample, Font font)
		{
			using (Bitmap bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				for (double size = max; size > min; size -= 0.5)
				{
					Font f = new Font(font.FontFamily, (float)size, font.Style, GraphicsUnit.Point);
					SizeF needed = g.MeasureString(sample, f);

					if (needed.Width <= box.Width && needed.Height <= box.Height)
						return f;

					f.Dispose();
				}
			}
			return new Font(font.FontFamily, (float)min, font.Style, GraphicsUnit.Point);
		}
	}
}
