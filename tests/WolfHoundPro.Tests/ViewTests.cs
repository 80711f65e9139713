using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Evrafen;
using Evrafen.Data;
using Xunit;

namespace WolfHoundPro.Tests
{
    /// <summary>
    /// Exercises the views and the data layer apart from Main: RealTime driven by a TestHound, the
    /// Database on its own, Statistics reading that database, the UserSettings form, the help box,
    /// and the IPEditBox and Chart controls. Views sit on a plain host form and are activated with
    /// Hibernate then Restore. Readings enter only through TestHound.Push, which builds a record
    /// the way the unit sends one.
    /// </summary>
    public class ViewTests
    {
        [Fact]
        public void RealTimeDetectsBetweenTheThresholdsAndShowsTheCounts()
        {
            Helpers.Unit();
            Settings.BandList.Add(new BandItem { index = 2, name = "AU 900/2100" });
            // BandVal should show the name of the list item whose index matches CurrentBand.
            State.CurrentBand = 2;
            State.CallCount = 3;
            TestHound hound = new TestHound();
            using (Form host = new Form())
            {
                RealTime rt = new RealTime(host, hound, null);
                // Restore after Hibernate leaves the view following the hound; the later check
                // shows that a hibernated view ignores it.
                rt.Hibernate();
                host.Show();
                rt.Restore();
                Helpers.Pump(300);

                // Detected turns on at the alert threshold and off only below the drop threshold.
                hound.Push(850, 35);
                // Alert 35 and drop 25 come from Helpers.Unit: 35 turns Detected on, 30 keeps it
                // on, 24.9 is below 25 and turns it off, and 30 then leaves it off because it is
                // under 35.
                Assert.True(Settings.Detected);
                hound.Push(850, 30);
                Assert.True(Settings.Detected);
                hound.Push(850, 24.9);
                Assert.False(Settings.Detected);
                hound.Push(850, 30);
                Assert.False(Settings.Detected);

                Helpers.Pump(300);
                Assert.Equal("AU 900/2100", Helpers.Find<Label>(rt, "BandVal").Text);
                Assert.Equal("3", Helpers.Find<Label>(rt, "CallCount").Text);
                Helpers.Find<Button>(rt, "ClearAlertsButton").PerformClick();
                Assert.Equal(0, State.CallCount);

                // A hibernated view no longer follows the readings.
                rt.Hibernate();
                // 80 is well above the alert threshold, yet Detected stays false.
                hound.Push(850, 80);
                Assert.False(Settings.Detected);

                // The strip chart draws the same wherever it stands in its panel, and with a
                // single column.
                Temporal ot = Helpers.Find<Temporal>(rt, "Temporal");
                ot.SetBounds(0, 0, 568, 400);
                int[] atTop = Helpers.Pixels(ot);
                // Passing through height 401 forces a real resize while the control stands at y =
                // 300, so the comparison also covers drawing after a resize away from the top.
                ot.SetBounds(0, 300, 568, 401);
                ot.SetBounds(0, 300, 568, 400);
                Assert.Equal(atTop, Helpers.Pixels(ot));
                ot.XDivisions = 1;
                ot.PushData(50);
                // The result is not checked: drawing with one column just has to finish without
                // throwing.
                Helpers.Pixels(ot);
            }
        }

        [Fact]
        public void DatabaseLogsReadingsAndDetections()
        {
            Helpers.Unit();
            Database db = new Database();
            db.Open();
            DateTime start = DateTime.Now;

            db.InsertMain(1900, 457, 35, 25);
            // The second argument comes back as the detection's Value.
            db.InsertDetect(850, 2, 35, 25);

            // The end is one second past now, so the row just written falls inside the window.
            Assert.Equal(new[] { 2 }, db.GetDetects(start, DateTime.Now.AddSeconds(1)).Select(d => d.Value));
            // A window that ends at start misses a row written after it.
            Assert.Empty(db.GetDetects(start.AddHours(-1), start));
            db.Close();

            // The first Open made the file with both tables; a second Open keeps the rows.
            db.Open();
            Assert.Single(db.GetDetects(start, DateTime.Now.AddSeconds(1)));
        }

        [Fact]
        public void StatisticsCountsTheDetectionsOfTheCurrentHour()
        {
            Helpers.Unit();
            Database db = new Database();
            db.Open();
            using (Form host = new Form())
            {
                // An unconnected hound is enough for this view.
                Statistics st = new Statistics(host, new WolfHoundPro(), db);
                st.Hibernate();
                host.Show();
                Chart chart = Helpers.Find<Chart>(st, "DetectChart");

                // With no detections the chart shows zeros.
                st.Restore();
                Assert.All(chart.XData, v => Assert.Equal(0, v));

                db.InsertDetect(850, 1, 35, 25);
                db.InsertDetect(850, 2, 35, 25);
                db.InsertDetect(1900, 2, 35, 25);
                st.Hibernate();
                // Hibernate then Restore makes the view read the three new rows.
                st.Restore();
                Helpers.Pump(200);

                // All three rows fall in bin 23, the current hour.
                Assert.Equal(3, chart.XData[23]);
                Assert.Equal(3, chart.XData.Sum());
                // Value 1 is counted once as a call and value 2 twice as texts.
                Assert.Equal("Calls: 1    Texts: 2    Registrations: 0", chart.TopCaption2);
                // With a highest bin of 3, the y axis tops out at 10.
                Assert.Equal(10, chart.YMax);
            }
        }

        [Fact]
        public void SettingsApplyAndKeepTheBandWithNoUnit()
        {
            Helpers.Unit();
            Settings.BandList.Add(new BandItem { index = 0, name = "US 850/1900" });
            Settings.BandList.Add(new BandItem { index = 1, name = "EU 900/1800" });
            Settings.Sound = true;

            using (UserSettings us = new UserSettings())
            {
                us.Show();
                Helpers.Pump(200);
                // The combo opens on Settings.Band, which Helpers.Unit reset to 0.
                Assert.Equal(0, Helpers.Find<ComboBox>(us, "cbBand").SelectedIndex);
                Helpers.Find<NumericUpDown>(us, "AlertThreshold").Value = 70;
                Helpers.Find<ComboBox>(us, "cbBand").SelectedIndex = 1;
                Helpers.Find<RadioButton>(us, "SoundOff").Checked = true;
                Helpers.Find<Button>(us, "OK").PerformClick();
            }
            Assert.Equal(70, Settings.AlertThreshold);
            Assert.Equal(1, Settings.Band);
            Assert.False(Settings.Sound);

            // With no unit there are no bands to choose from.
            Settings.BandList.Clear();
            using (UserSettings us = new UserSettings())
            {
                us.Show();
                Helpers.Pump(200);
                Helpers.Find<Button>(us, "OK").PerformClick();
            }
            // With an empty list, OK leaves the band chosen earlier as it was.
            Assert.Equal(1, Settings.Band);
        }

        [Fact]
        public void HelpClosesWithItsButton()
        {
            HelpBox help = new HelpBox();
            help.Show();
            Helpers.Pump(100);
            Helpers.Find<Button>(help, "OK").PerformClick();
            Assert.True(help.IsDisposed);
        }

        [Fact]
        public void LibraryControlsTakeAnAddressAndDrawAChart()
        {
            Evrafen.Connection.IPEditBox ip = new Evrafen.Connection.IPEditBox();
            ip.Address = "192.168.1.20";
            Assert.Equal("192.168.1.20", ip.Address);
            ip.Address = "10.0.300.7";
            // 300 is over 255, so that part is left empty and the others are kept.
            Assert.Equal("10.0..7", ip.Address);
            // A partial address fills the boxes it reaches and empties the rest.
            ip.Address = "10.0";
            Assert.Equal("10.0..", ip.Address);
            ip.Address = "";
            Assert.Equal("0.0.0.0", ip.Address);

            using (Form host = new Form())
            {
                // Hovering before any data is set and then rendering must not throw.
                HoverChart chart = new HoverChart(host);
                // The mouse over the plot before any data is set.
                chart.Hover(300, 200);
                chart.GetImage().Dispose();
                chart.Hover(0, 0);

                chart.XDivisions = 3;
                chart.SetData(1, 5);
                // Normalizing with a largest value of 5 gives the y range of 10 that the next
                // check relies on.
                chart.NormalizeYRange();
                using (Bitmap image = (Bitmap)chart.GetImage())
                {
                    Assert.Equal(chart.Size, image.Size);
                    // Laid out from the start: below bin 1's 5 of 10 the area is filled.
                    Assert.Equal(Color.PaleGoldenrod.ToArgb(), image.GetPixel(225, 300).ToArgb());
                }

                // On a y axis from 4 to 6, a 5 stands halfway up, not at the top; on one from 4 to
                // 4 it lies on the x axis.
                chart.YMin = 4;
                chart.YMax = 6;
                using (Bitmap image = (Bitmap)chart.GetImage())
                    Assert.NotEqual(Color.PaleGoldenrod.ToArgb(), image.GetPixel(225, 150).ToArgb());
                // A zero-height range, with YMin equal to YMax, must still render.
                chart.YMax = 4;
                chart.GetImage().Dispose();

                // It draws the same wherever it stands in its parent.
                chart.LegendX.AddRange(new[] { "00:00", "01:00", "02:00" });
                chart.BottomCaption = "Time";
                chart.SetBounds(0, 0, 615, 400);
                int[] atTop = Helpers.Pixels(chart);
                // As with the strip chart, height 401 forces a resize at the new place before the
                // comparison.
                chart.SetBounds(0, 300, 615, 401);
                chart.SetBounds(0, 300, 615, 400);
                Assert.Equal(atTop, Helpers.Pixels(chart));
            }
        }
    }

    /// <summary>
    /// A Chart the mouse can be moved over.
    /// </summary>
    class HoverChart : Chart
    {
        /// <summary>
        /// The host control is passed straight to Chart's constructor.
        /// </summary>
        public HoverChart(Control c) : base(c) { }

        public void Hover(int x, int y)
        {
            // Calls the protected handler directly, with no button and no clicks, so the hover
            // path runs without a real mouse.
            OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
        }
    }
}
