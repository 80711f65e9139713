/*
 * Checks that a wrong registration code, whether stored beforehand or typed at start-up, ends with
 * the licence refused and the unit disconnected. A timer answers the start-up dialogs while the
 * test pumps messages, and the stored code is removed again afterwards.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Evrafen.Security;
using Xunit;

namespace WolfHoundPro.Tests
{
    public class LicenseTests
    {
        const string Key = "EVRAFENWolfHound Pro";

        /// <summary>
        /// Covers no stored code with a wrong typed one, and a wrong stored code with an empty
        /// typed one.
        /// </summary>
        [Theory]
        [InlineData(null, "NOT-A-CODE")]
        [InlineData("STORED-WRONG", "")]
        public void AWrongCodeIsRefusedAndDisconnects(string stored, string typed)
        {
            Helpers.Unit("firmware 2.4.1", "serial WH0417", "band 0 US 850/1900", "reading 1900 120");
            using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Key))
            {
                // Passing false lets the delete go through even when no value exists.
                if (stored == null) rk.DeleteValue("RegCode1", false);
                else rk.SetValue("RegCode1", stored);
            }

            bool asked = false, refused = false;
            // A Windows Forms timer ticks on the UI thread whenever messages are pumped, so it can
            // fill in the Register form and close the licence violation form while Main starts.
            Timer answer = new Timer();
            answer.Interval = 100;
            answer.Tick += (sender, e) =>
            {
                // Copied first, since closing a form while enumerating would change OpenForms
                // under the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f is Register)
                    {
                        asked = true;
                        Helpers.Find<TextBox>(f, "Code").Text = typed;
                        Helpers.Find<Button>(f, "OK").PerformClick();
                    }
                    else if (f.Text == "License Violation")
                    {
                        refused = true;
                        f.Close();
                    }
                }
            };
            answer.Start();

            try
            {
                using (Main main = new Main())
                {
                    main.Show();
                    Helpers.Pump(5000, () => Helpers.StatusList<RealTime>(main).Contains("Disconnected..."));

                    Assert.True(asked);
                    Assert.True(refused);
                    Assert.Equal(State.VS_INVALID, State.Validation);
                    Assert.Contains("Disconnected...", Helpers.StatusList<RealTime>(main));
                }
            }
            finally
            {
                answer.Dispose();
                using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Key))
                    rk.DeleteValue("RegCode1", false);
            }
        }
    }
}
