using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The program keeps its state in static classes, and the forms share one display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WolfHoundPro.Tests
{
    static class Helpers
    {
        /// <summary>
        /// Points the database at a new folder of the tests' own, so each test starts with none.
        /// </summary>
        public static void NewDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "WolfHoundPro.Tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
        }

        /// <summary>
        /// Describes the unit for the stand-in, or with no lines, leaves it unplugged. Resets the
        /// state that the program shares between its forms.
        /// </summary>
        public static void Unit(params string[] lines)
        {
            NewDataFolder();
            string file = null;
            if (lines.Length > 0)
            {
                file = Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "unit.txt");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllLines(file, lines);
            }
            Environment.SetEnvironmentVariable("WOLFHOUND_DEVICE", file);

            State.Validation = State.VS_UNLOADED;
            State.Current = State.STATE_NONE;
            State.CallCount = State.TextCount = State.RegCount = 0;
            Settings.AlertThreshold = 35;
            Settings.DropThreshold = 25;
            Settings.Band = 0;
            Settings.Sound = false;
            Settings.Detected = false;
            Settings.BandList.Clear();
        }

        /// <summary>
        /// Runs the message loop until the condition holds or the time is up.
        /// </summary>
        public static void Pump(int milliseconds, Func<bool> until = null)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end && (until == null || !until()))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Every pixel that the control paints.
        /// </summary>
        public static int[] Pixels(Control c)
        {
            using (Bitmap bmp = new Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
                int[] pixels = new int[bmp.Width * bmp.Height];
                for (int i = 0; i < pixels.Length; i++)
                    pixels[i] = bmp.GetPixel(i % bmp.Width, i / bmp.Width).ToArgb();
                return pixels;
            }
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).First();
        }

        /// <summary>
        /// The status list of the view of type T.
        /// </summary>
        public static string[] StatusList<T>(Control root)
        {
            ListBox box = (ListBox)root.Controls.Find("StatusBox", true).First(c => c.Parent is T);
            return box.Items.Cast<string>().ToArray();
        }
    }

    /// <summary>
    /// Raises measurements as the unit's records would.
    /// </summary>
    class TestHound : WolfHoundPro
    {
        public void Push(int frequency, double reading)
        {
            MeasureData md = new MeasureData();
            byte[] record = new byte[6];
            BitConverter.GetBytes((ushort)frequency).CopyTo(record, 2);
            BitConverter.GetBytes((ushort)(reading * 10)).CopyTo(record, 4);
            md.Load(record, 6);
            NewMeasureData(md);
        }
    }
}
