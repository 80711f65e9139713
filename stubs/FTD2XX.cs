// STAND-IN: this file takes the place of the FTDI D2XX driver and of one WolfHound Pro unit behind
// it, neither of which can be had here. It holds only the members that USB.cs calls. The unit is
// described by the text file that the environment variable WOLFHOUND_DEVICE names; when that is
// unset or can't be read, no device is listed. One entry a line:
//   firmware TEXT
//   serial TEXT                              (6 characters)
//   band INDEX NAME                          (as many as there are)
//   reading FREQUENCY STRENGTH [COUNT]       (MHz, tenths from 0 to 1000, sent COUNT times)
// The unit answers the commands Portal frames and, while measuring, sends the readings in order
// at five a second, starting again at the first after the last.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace Evrafen.Connection
{
	internal static class FTD2XX
	{
		public enum FT_STATUS
		{
			FT_OK = 0,
			FT_DEVICE_NOT_FOUND = 2
		}

		public class DeviceListInfoNode
		{
			public uint ID;
			public string Description;
		}

		private const uint UNIT_ID = 0x09D61000;

		private static object Sync = new object();
		private static bool IsOpen = false;
		private static Queue<byte> ToHost = new Queue<byte>();
		private static List<byte> Command = new List<byte>();
		private static bool InFrame = false;
		private static bool Escape = false;
		private static Timer MeasureTimer = null;
		private static int NextReading = 0;

		private static string Firmware = "";
		private static string Serial = "";
		private static List<KeyValuePair<byte, string>> Bands = new List<KeyValuePair<byte, string>>();
		private static List<ushort[]> Readings = new List<ushort[]>();

		public static FT_STATUS GetDeviceInfoList(out DeviceListInfoNode[] devicelist, ref uint numDevices)
		{
			string file = Environment.GetEnvironmentVariable("WOLFHOUND_DEVICE");

			if (string.IsNullOrEmpty(file) || !File.Exists(file))
				devicelist = new DeviceListInfoNode[0];
			else
				devicelist = new DeviceListInfoNode[] { new DeviceListInfoNode { ID = UNIT_ID, Description = "WolfHound Pro" } };

			numDevices = (uint)devicelist.Length;
			return FT_STATUS.FT_OK;
		}

		public static FT_STATUS Open(uint index, ref IntPtr ftHandle)
		{
			DeviceListInfoNode[] devicelist;
			uint numDevices = 0;

			GetDeviceInfoList(out devicelist, ref numDevices);
			if (index >= numDevices)
				return FT_STATUS.FT_DEVICE_NOT_FOUND;

			lock (Sync)
			{
				Load(Environment.GetEnvironmentVariable("WOLFHOUND_DEVICE"));
				ToHost.Clear();
				Command.Clear();
				InFrame = false;
				IsOpen = true;
			}
			ftHandle = new IntPtr(1);
			return FT_STATUS.FT_OK;
		}

		public static FT_STATUS SetBaudRate(IntPtr ftHandle, uint baudRate)
		{
			return Status();
		}

		public static FT_STATUS SetDataCharacteristics(IntPtr ftHandle, byte wordLength, byte stopBits, byte parity)
		{
			return Status();
		}

		public static FT_STATUS SetFlowControl(IntPtr ftHandle, ushort flowControl, byte xon, byte xoff)
		{
			return Status();
		}

		public static FT_STATUS SetRts(IntPtr ftHandle)
		{
			return Status();
		}

		public static FT_STATUS ClrRts(IntPtr ftHandle)
		{
			return Status();
		}

		public static FT_STATUS Close(IntPtr ftHandle)
		{
			lock (Sync)
			{
				StopMeasuring();
				IsOpen = false;
				ToHost.Clear();
			}
			return FT_STATUS.FT_OK;
		}

		public static FT_STATUS GetStatus(IntPtr ftHandle, ref uint rxBytes, ref uint txBytes, ref uint eventStatus)
		{
			lock (Sync)
			{
				rxBytes = (uint)ToHost.Count;
				txBytes = 0;
				eventStatus = 0;
				return Status();
			}
		}

		public static FT_STATUS Read(IntPtr ftHandle, byte[] buffer, uint count, out uint read)
		{
			lock (Sync)
			{
				read = 0;
				while (read < count && ToHost.Count > 0)
					buffer[read++] = ToHost.Dequeue();
				return Status();
			}
		}

		/// <summary>
		/// Takes the frames the host writes: 0x11 0x12, the command and its arguments with 0x11
		/// escaped as 0x11 0x14, then 0x11 0x13.
		/// </summary>
		public static FT_STATUS Write(IntPtr ftHandle, byte[] buffer, uint length, out uint written)
		{
			lock (Sync)
			{
				written = 0;
				if (!IsOpen)
					return FT_STATUS.FT_DEVICE_NOT_FOUND;

				for (; written < length; written++)
				{
					byte b = buffer[written];

					if (Escape)
					{
						Escape = false;
						if (b == 0x12) { InFrame = true; Command.Clear(); }
						else if (b == 0x14 && InFrame) Command.Add(0x11);
						else if (b == 0x13 && InFrame) { InFrame = false; Answer(Command.ToArray()); }
						else InFrame = false;
					}
					else if (b == 0x11)
						Escape = true;
					else if (InFrame)
						Command.Add(b);
				}
				return FT_STATUS.FT_OK;
			}
		}

		private static FT_STATUS Status()
		{
			return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_FOUND;
		}

		private static void Answer(byte[] cmd)
		{
			if (cmd.Length == 0)
				return;

			switch (cmd[0])
			{
				case 1:
					Send(1, Encoding.ASCII.GetBytes(Firmware));
					break;
				case 2:
					Send(2, Encoding.ASCII.GetBytes(Serial));
					break;
				case 6:
					Send(6, new byte[] { (byte)Bands.Count });
					break;
				case 7:
					foreach (KeyValuePair<byte, string> band in Bands)
					{
						if (cmd.Length > 1 && band.Key == cmd[1])
						{
							List<byte> payload = new List<byte>();
							payload.Add(band.Key);
							payload.AddRange(Encoding.ASCII.GetBytes(band.Value));
							Send(7, payload.ToArray());
						}
					}
					break;
				case 3:
					Send(3, new byte[0]);
					StopMeasuring();
					MeasureTimer = new Timer(Measure, null, 200, 200);
					break;
				case 4:
					StopMeasuring();
					Send(4, new byte[0]);
					break;
			}
		}

		private static void StopMeasuring()
		{
			if (MeasureTimer != null)
			{
				MeasureTimer.Dispose();
				MeasureTimer = null;
			}
		}

		/// <summary>
		/// Sends the next reading as record 16: ADC count, frequency and strength, each a
		/// little-endian UInt16.
		/// </summary>
		private static void Measure(object state)
		{
			lock (Sync)
			{
				if (MeasureTimer == null || Readings.Count == 0)
					return;

				ushort[] reading = Readings[NextReading];
				NextReading = (NextReading + 1) % Readings.Count;

				ushort adc = (ushort)(768 + reading[1] * 2010 / 1000);
				List<byte> payload = new List<byte>();
				payload.AddRange(BitConverter.GetBytes(adc));
				payload.AddRange(BitConverter.GetBytes(reading[0]));
				payload.AddRange(BitConverter.GetBytes(reading[1]));
				Send(16, payload.ToArray());
			}
		}

		/// <summary>
		/// Frames a record the way the parser reads it: 0x11 0x12, the ID, the payload and a
		/// checksum byte that makes the XOR of all of them 0, each 0x11 escaped as 0x11 0x14, then
		/// 0x11 0x13.
		/// </summary>
		private static void Send(byte id, byte[] payload)
		{
			byte checksum = id;
			foreach (byte b in payload)
				checksum ^= b;

			ToHost.Enqueue(0x11);
			ToHost.Enqueue(0x12);
			SendEscaped(id);
			foreach (byte b in payload)
				SendEscaped(b);
			SendEscaped(checksum);
			ToHost.Enqueue(0x11);
			ToHost.Enqueue(0x13);
		}

		private static void SendEscaped(byte b)
		{
			ToHost.Enqueue(b);
			if (b == 0x11)
				ToHost.Enqueue(0x14);
		}

		private static void Load(string file)
		{
			Firmware = "";
			Serial = "";
			Bands.Clear();
			Readings.Clear();
			NextReading = 0;

			foreach (string line in File.ReadAllLines(file))
			{
				string[] words = line.Trim().Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length < 2)
					continue;

				switch (words[0])
				{
					case "firmware":
						Firmware = line.Trim().Substring(words[0].Length).Trim();
						break;
					case "serial":
						Serial = words[1];
						break;
					case "band":
						Bands.Add(new KeyValuePair<byte, string>(byte.Parse(words[1]), words[2]));
						break;
					case "reading":
						string[] values = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
						int count = values.Length > 3 ? int.Parse(values[3]) : 1;
						for (int i = 0; i < count; i++)
							Readings.Add(new ushort[] { ushort.Parse(values[1]), ushort.Parse(values[2]) });
						break;
				}
			}
		}
	}
}
