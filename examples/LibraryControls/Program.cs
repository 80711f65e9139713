using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Evrafen;
using Evrafen.Connection;

namespace LibraryControls
{
	/// <summary>
	/// Example of Evrafen's controls: LibraryControls ADDRESS IMAGE.png puts ADDRESS into an
	/// IPEditBox and prints it back, then draws a Chart of a few values into IMAGE.png.
	/// </summary>
	static class Program
	{
		static void Main(string[] args)
		{
			IPEditBox ip = new IPEditBox();
			ip.Address = args[0];
			Console.WriteLine(ip.Address);

			Form host = new Form();
			Chart chart = new Chart(host);
			chart.Size = new Size(615, 402);
			chart.XDivisions = 6;
			chart.XInterval = 60;
			chart.XStart = DateTime.Today;
			chart.YDivisions = 6;
			chart.TopCaption = "Example Chart";
			chart.BottomCaption = "Time";
			chart.LeftCaption = "Value";
			int[] values = { 3, 12, 7, 25, 18, 9 };
			for (int i = 0; i < values.Length; i++)
			{
				chart.LegendX.Add(DateTime.Today.AddHours(i).ToString("HH:00"));
				chart.SetData(i, values[i]);
			}
			chart.NormalizeYRange();

			using (Image image = chart.GetImage())
				image.Save(args[1], ImageFormat.Png);
		}
	}
}
