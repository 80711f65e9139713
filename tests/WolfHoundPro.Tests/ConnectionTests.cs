using System;
using System.Collections.Generic;
using System.Linq;
using Evrafen;
using Xunit;

namespace WolfHoundPro.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void StartUpChainAndMeasurementRunThroughTheStandIn()
        {
            Helpers.Unit("firmware 2.4.1", "serial WH0417", "band 0 US 850/1900", "band 1 EU 900/1800", "reading 1900 457");
            Settings.Band = 1;
            List<int> ids = new List<int>();
            WolfHoundPro hound = new WolfHoundPro();
            hound.OnData += (sender, d) => { lock (ids) ids.Add(d.id); };

            Assert.True(hound.Connect(WolfHoundPro.CT_USB));
            try
            {
                hound.GetFirmwareVersion();
                Helpers.Pump(3000, () => hound.MData != null);

                Assert.Equal("2.4.1", hound.FirmwareVersion);
                Assert.Equal("WH0417", hound.SerialNumber);
                Assert.Equal(State.VS_LOADED, State.Validation);
                Assert.Equal(new[] { "US 850/1900", "EU 900/1800" }, Settings.BandList.Select(b => b.name));
                Assert.Equal(1, State.CurrentBand);
                Assert.Equal(1900, hound.MData.frequency);
                Assert.Equal(45.7, hound.MData.reading, 6);
                lock (ids) Assert.Equal(new[] { 1, 2, 6, 7, 7, 3, 16 }, ids.Take(7));
            }
            finally
            {
                hound.Disconnect();
            }
        }

        [Fact]
        public void ConnectFailsWithNoUnit()
        {
            Helpers.Unit();
            Assert.False(new WolfHoundPro().Connect(WolfHoundPro.CT_USB));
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
            foreach (byte b in new byte[] { 0x11, 0x12, 0x10, 0x05, 0x14, 0x11, 0x13 })
                parser.Process(b);
            Assert.False(parser.RecordComplete());

            parser.Format(new byte[] { 0x07, 0x11 }, 2);
            Assert.Equal(new byte[] { 0x11, 0x12, 0x07, 0x11, 0x14, 0x11, 0x13 }, parser.RecordOut.Take((int)parser.RecordOutLength));
        }
    }
}
