using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Evrafen;
using Xunit;

namespace WolfHoundPro.Tests
{
    /// <summary>
    /// Runs the Main window with no unit attached and checks its start-up messages, its clock, its
    /// close button, the menu bar's flashing and counting of a detection, and switching between the
    /// RealTime, Messages and Statistics screens. Each test resets the shared state with
    /// Helpers.Unit() and pumps messages so that timers and status updates take effect.
    /// </summary>
    public class MainTests
    {
        [Fact]
        public void StartsOnRealTimeReportsNoUnitAndClosesCleanly()
        {
            Helpers.Unit();
            using (Main main = new Main())
            {
                main.Show();
                // 1500 ms lets the search fail and both status lines appear.
                Helpers.Pump(1500);

                Assert.Equal("WolfHound Pro Cell Monitor", main.Text);
                Assert.Equal(Mode.RealTime, State.Current);
                Assert.Equal(new[] { "Searching for WolfHound Pro...", "Cannot connect to WolfHound Pro..." }, Helpers.StatusList<RealTime>(main));
                StatusStrip strip = Helpers.Find<StatusStrip>(main, "statusStrip1");
                Assert.Matches(new Regex(@"^\d\d:\d\d:\d\d$"), strip.Items["tslClock"].Text);

                // The title bar's close button shuts the window with no unit to stop.
                Helpers.Find<Button>(main, "CloseButton").PerformClick();
                // A form shown with Show is disposed when it is closed.
                Assert.True(main.IsDisposed);
            }
        }

        [Fact]
        public void DetectionFlashesTheMenuBarAndIsCountedAndLogged()
        {
            Helpers.Unit();
            using (Main main = new Main())
            {
                main.Show();
                Helpers.Pump(300);
                Panel menu = Helpers.Find<Panel>(main, "MenuPanel");
                DateTime start = DateTime.Now;

                Settings.Detected = true;
                Helpers.Pump(600);
                // The bar flashes while Detected is true, so either colour may be caught.
                Assert.Contains(Snapshot(menu), new[] { Color.Red.ToArgb(), Color.White.ToArgb() });

                Settings.Detected = false;
                Helpers.Pump(600);
                Assert.Equal(Color.Green.ToArgb(), Snapshot(menu));

                // Under two seconds is a registration.
                Assert.Equal(1, State.RegCount);
                Assert.Equal(0, State.CallCount + State.TextCount);
                // The detection is also stored in the database, with value 3, between start and
                // now.
                Evrafen.Data.Database db = new Evrafen.Data.Database();
                db.Open();
                Assert.Equal(new[] { 3 }, db.GetDetects(start, DateTime.Now).Select(d => d.Value));
            }
        }

        [Fact]
        public void MessagesScreenShowsTheStatusMessages()
        {
            Helpers.Unit();
            using (Main main = new Main())
            {
                main.Show();
                Helpers.Pump(300);

                Helpers.Find<Button>(main, "MessageButton").PerformClick();
                Assert.Equal(Mode.Messages, State.Current);
                Status.Add("Hello from the tests");
                Helpers.Pump(500);
                Assert.Contains("Hello from the tests", Helpers.StatusList<Messages>(main));
                // A status message goes only to the current screen's list, here the Messages one.
                Assert.DoesNotContain("Hello from the tests", Helpers.StatusList<RealTime>(main));

                Helpers.Find<Button>(main, "StatisticButton").PerformClick();
                Assert.Equal(Mode.Statistics, State.Current);
                Helpers.Find<Button>(main, "RealTimeButton").PerformClick();
                Assert.Equal(Mode.RealTime, State.Current);
            }
        }

        /// <summary>
        /// Reads only pixel (5, 5), so the control must be at least 6 by 6; for the menu panel this
        /// gives the bar's colour as one value.
        /// </summary>
        static int Snapshot(Control c)
        {
            using (Bitmap bmp = new Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
                return bmp.GetPixel(5, 5).ToArgb();
            }
        }
    }
}
