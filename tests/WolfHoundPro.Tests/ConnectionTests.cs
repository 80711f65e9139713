/*
 * Drives the device link at three levels: a full WolfHoundPro start-up from one firmware request
 * through to the first measurement, the Portal's record delivery and its loss of the link after a
 * failed write, and the EVRAFENParser's framing, escaping and checksum check on raw bytes. Each
 * device test describes the unit through Helpers.Unit, which also resets the shared static State
 * and Settings, so these tests rely on running one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Evrafen;
using Evrafen.Connection;
using Xunit;

namespace WolfHoundPro.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void StartUpChainAndMeasurementRunThroughTheStandIn()
        {
            Helpers.Unit("firmware 2.4.1", "serial WH0417", "band 0 US 850/1900", "band 1 EU 900/1800", "reading 1900 457");
            // Set after Helpers.Unit, which resets Band to 0; the start-up then makes band 1
            // current, as the CurrentBand assertion checks.
            Settings.Band = 1;
            List<int> ids = new List<int>();
            WolfHoundPro hound = new WolfHoundPro();
            hound.OnData += (sender, d) => { lock (ids) ids.Add(d.id); };

            Assert.True(hound.Connect(WolfHoundPro.CT_USB));
            List<RecordEventArgs> records = new List<RecordEventArgs>();
            hound.Port.NewRecord += (sender, e) => { lock (records) records.Add(e); };
            try
            {
                hound.GetFirmwareVersion();
                // One GetFirmwareVersion call is enough: the firmware, serial, band and reading
                // lines all come back in turn, and MData turning non-null marks the last of them,
                // with 3000 ms as the limit.
                Helpers.Pump(3000, () => hound.MData != null);

                Assert.Equal("2.4.1", hound.FirmwareVersion);
                Assert.Equal("WH0417", hound.SerialNumber);
                Assert.Equal(State.VS_LOADED, State.Validation);
                Assert.Equal(new[] { "US 850/1900", "EU 900/1800" }, Settings.BandList.Select(b => b.name));
                Assert.Equal(1, State.CurrentBand);
                Assert.Equal(1900, hound.MData.frequency);
                // The unit reports the reading in tenths, so 457 becomes 45.7, compared to six
                // decimal places.
                Assert.Equal(45.7, hound.MData.reading, 6);
                // Only the first seven ids are compared, in the order OnData raised them.
                lock (ids) Assert.Equal(new[] { 1, 2, 6, 7, 7, 3, 16 }, ids.Take(7));

                // A record kept past its event still holds its own bytes.
                lock (records) Assert.Equal("2.4.1", Encoding.ASCII.GetString(records[0].Data, 0, (int)records[0].Length));
            }
            finally
            {
                // Kept in finally so that a failed assertion still frees the link before the next
                // test opens one.
                hound.Disconnect();
            }
        }

        [Fact]
        public void ConnectFailsWithNoUnit()
        {
            Helpers.Unit();
            // With no lines, WOLFHOUND_DEVICE is cleared, so there is no unit and Connect returns
            // false.
            Assert.False(new WolfHoundPro().Connect(WolfHoundPro.CT_USB));
        }

        [Fact]
        public void PortalGetsPastARecordNoOneHearsAndDropsTheLinkWhenAWriteFails()
        {
            Helpers.Unit("firmware 2.4.1", "serial WH0417");
            Portal port = new Portal(new EVRAFENParser(), new USB());
            Assert.True(port.Connect(0));
            try
            {
                // The firmware record arrives before anyone listens; the next record still comes.
                port.Write(new byte[] { WolfHoundPro.cmdGetFirmwareVersion }, 1);
                // Gives the firmware reply time to arrive and pass while no handler is attached.
                Thread.Sleep(300);
                List<int> ids = new List<int>();
                port.NewRecord += (sender, e) => { lock (ids) ids.Add(e.ID); };
                port.Write(new byte[] { WolfHoundPro.cmdGetSerialNumber }, 1);
                Helpers.Pump(2000, () => { lock (ids) return ids.Count > 0; });
                // Only the serial reply is seen, so the unheard firmware record was neither queued
                // nor delivered late.
                lock (ids) Assert.Equal(new[] { WolfHoundPro.rspGetSerialNumber }, ids);

                // The unit is unplugged: the next write fails and the link is down.
                FTD2XX.Close(IntPtr.Zero);
                port.Write(new byte[] { WolfHoundPro.cmdGetSerialNumber }, 1);
                // The lost link may be noticed after Write returns, so the test waits up to 2000
                // ms for Connected to go false.
                Helpers.Pump(2000, () => !port.Connected);
                Assert.False(port.Connected);
            }
            finally
            {
                port.Close();
            }
        }

        [Fact]
        public void ParserKeepsEscapedBytesAndDropsBadChecksums()
        {
            EVRAFENParser parser = new EVRAFENParser();

            // ID 0x11 and a data byte 0x11 are both escaped; the checksum byte 0x05 makes the
            // XOR of ID and data 0.
            foreach (byte b in new byte[] { 0x11, 0x12, 0x11, 0x14, 0x11, 0x14, 0x05, 0x05, 0x11, 0x13 })
                parser.Process(b);
            Assert.True(parser.RecordComplete());
            Assert.Equal(0x11, parser.RecordID);
            Assert.Equal(new byte[] { 0x11, 0x05, 0x05 }, parser.RecordData.Take((int)parser.RecordLength));

            parser.Reset();
            // Nothing is escaped here, so the bytes between the markers are 0x10, 0x05 and 0x14,
            // whose XOR is 0x01, not 0, and the record is dropped.
            foreach (byte b in new byte[] { 0x11, 0x12, 0x10, 0x05, 0x14, 0x11, 0x13 })
                parser.Process(b);
            Assert.False(parser.RecordComplete());

            // Format frames the output and escapes the data byte 0x11 as 0x11 0x14, as on input;
            // the expected bytes carry no checksum.
            parser.Format(new byte[] { 0x07, 0x11 }, 2);
            Assert.Equal(new byte[] { 0x11, 0x12, 0x07, 0x11, 0x14, 0x11, 0x13 }, parser.RecordOut.Take((int)parser.RecordOutLength));
        }
    }
}
