/*
 * Talks to the detector: Connect wraps an EVRAFENParser and a USB transport in a Portal, and
 * Port_NewRecord handles each record it produces. Responses drive start-up in sequence: a
 * GetFirmwareVersion reply requests the serial number, that reply requests the band count, and
 * each band-info reply requests the next band until all are loaded, after which measurement starts
 * on Settings.Band. Measurement records are decoded by MeasureData into a reading from 0 to 100,
 * update State and raise OnMeasureData, and every record raises OnData with its ID. The static
 * State, Settings, Mode and Poll classes hold values that the views share.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using WolfHoundPro;
using Evrafen;
using Evrafen.Connection;

namespace WolfHoundPro
{
	//
	//  WolfHoundPro Communication messages IDs
	//

	public class WolfHoundPro
	{
		//
		// Commands from Host -> WolfHound
		//

		public const int cmdGetFirmwareVersion = 1;
		public const int cmdGetSerialNumber = 2;
		public const int cmdStartMeasurement = 3;
		public const int cmdStopMeasurement = 4;
		public const int cmdUnlock = 5;
		public const int cmdGetNumBands = 6;
		public const int cmdGetBandInfo = 7;
		public const int cmdReadCoulombCounter = 0x21;
		// Responses from Detector -> Host

		public const int rspGetFirmwareVersion = 1;
		public const int rspGetSerialNumber = 2;
		public const int rspStartMeasurement = 3;
		public const int rspStopMeasurement = 4;
		public const int rspUnlock = 5;
		public const int rspGetNumBands = 6;
		public const int rspGetBandInfo = 7;
		/// <summary>
		/// No command uses this ID, and Poll.Reading refers to it.
		/// </summary>
		public const int rspMeasurementData = 16;
		public const int rspReadCoulombCounter = 0x21;
        // Band Options

        public const byte US_BAND = 0;
        public const byte EU_BAND = 1;
        public const byte AU_BAND = 2;

		// Support operational modes 

		public const byte IDLE_MODE = 0;
		public const byte MEASURE_MODE = 1;

        /// Connection Types
        public const byte CT_NONE = 0;
        public const byte CT_USB = 1;
        public const byte CT_TCPIP = 2;

		/// <summary>
		/// Set on every record and never cleared in this class.
		/// </summary>
		public bool PacketReceived = false;
		public bool ItsAlive = false;
		public byte CurrentMode = IDLE_MODE;

		/// <summary>
		/// Stays null until Connect runs with CT_USB, so Disconnect and the command methods need
		/// that call first.
		/// </summary>
		public Portal Port = null;

		public string FirmwareVersion = "Not Acquired";
		public string SerialNumber = "Not Acquired";

        public byte ConnectionType = CT_NONE;
        private USB usb = null;
        private EVRAFENParser parser = new EVRAFENParser();

		private byte RecID;
		private byte[] RecData;
		private uint RecLength;

		public bool Connected = false;

		public MeasureData MData = null;
		private byte NumBands = 0;
        /// <summary>
        /// Index of the band whose info was last requested; it counts up as the replies come in.
        /// </summary>
        private byte LoadBandIndex = 0;

        /// <summary>
        /// Only CT_USB builds a link; any other value returns false and leaves Port unchanged. Each
        /// USB call creates a new transport and Portal around the same parser.
        /// </summary>
        public bool Connect(byte ctype)
        {
            bool b = false;

            switch (ctype)
            {
                case CT_USB:
                    usb = new USB();

                    Port = new Portal(parser, usb);
                    Port.NewRecord += new RecordEventHandler(Port_NewRecord);

                    b = Port.Connect(0);
                    break;
                case CT_TCPIP:
                default:
                    break;
            }

            return b;
        }

		public void Disconnect()
		{
			Port.Close();
		}

	    private void Port_NewRecord(object sender, RecordEventArgs e)
		{	
			RecID = (byte)e.ID;
			RecData = e.Data;
			RecLength = e.Length;
	
			PacketReceived = true;

			// The replies chain through the start-up sequence, so one GetFirmwareVersion call
			// loads the serial number, the band list and then starts measurement.
			switch(e.ID)
			{	
				case rspGetFirmwareVersion:
					StoreFirmwareVersion (RecData, RecLength);
					GetSerialNumber();
					break;

				case rspGetSerialNumber:
					StoreSerialNumber (RecData, RecLength);
                    // The only place in this class that changes Validation.
                    State.Validation = State.VS_LOADED;
                    GetNumBands();
					break;

				case rspMeasurementData:
					MData = new MeasureData();
					MData.Load(RecData, RecLength);
                    State.CurrentFrequency = MData.frequency;

                    // With the default threshold of 35, a reading of 40.0 records the frequency,
                    // while 30.0 leaves the last detected frequency unchanged.
                    if (MData.reading >= Settings.AlertThreshold)
                        State.LastDetectedFrequency = MData.frequency;

					NewMeasureData(MData);
					break;

                case rspGetNumBands:
                    StoreNumBands (RecData, RecLength);
                    LoadBandIndex = 0;
                    GetBandInfo (LoadBandIndex);
                    break;

                case rspGetBandInfo:
                    StoreBandInfo (RecData, RecLength);
                    LoadBandIndex++;

                    // With 3 bands, requests 0, 1 and 2 go out; the third reply brings the index
                    // to 3, which starts measurement. A count of 0 still sends one request for
                    // band 0.
                    if (LoadBandIndex < NumBands)
                        GetBandInfo(LoadBandIndex);
                    else 
                        StartMeasurement((byte)Settings.Band, 0);	// start measurement
                    break;

				case rspStartMeasurement:
					break;

				case rspStopMeasurement:
					break;

				case rspUnlock:
					break;
			}

            // Raised after the switch, so handlers see the stored values, and raised for every ID,
            // including ones not listed above.
            Data d = new Data();
            d.id = (byte)e.ID;
            NewData(d);
		}

		public void GetFirmwareVersion()
		{
			byte[] CommandBuffer = new byte[1];

			CommandBuffer[0] = cmdGetFirmwareVersion;
			Port.Write(CommandBuffer, 1);
		}

		public void GetSerialNumber()
		{
			byte[] CommandBuffer = new byte[1];

			CommandBuffer[0] = cmdGetSerialNumber;
			Port.Write(CommandBuffer, 1);
		}

		/// <summary>
		/// Sends the three bytes command, band and attenuation, then records the band in State.
		/// </summary>
		public void StartMeasurement(byte band, byte attenuation)
		{
			byte[] CommandBuffer = new byte[3];

			CommandBuffer[0] = cmdStartMeasurement;
			CommandBuffer[1] = band;
			CommandBuffer[2] = attenuation;

			Port.Write(CommandBuffer, 3);
			State.CurrentBand = band;
		}

		public void StopMeasurement()
		{
			byte[] CommandBuffer = new byte[1];

			CommandBuffer[0] = cmdStopMeasurement;
			Port.Write(CommandBuffer, 1);
		}

        public void GetNumBands()
        {
            byte[] CommandBuffer = new byte[1];

            CommandBuffer[0] = cmdGetNumBands;
            Port.Write(CommandBuffer, 1);
        }

        public void GetBandInfo(byte index)
        {
            byte[] CommandBuffer = new byte[2];

            CommandBuffer[0] = cmdGetBandInfo;
            CommandBuffer[1] = index;
            Port.Write(CommandBuffer, 2);
        }


		private void StoreFirmwareVersion(byte[] data, uint length)
		{
			FirmwareVersion = System.Text.Encoding.ASCII.GetString(data, 0, (int)length);
            Status.Add("Firmware Version = " + FirmwareVersion);
		}

		private void StoreSerialNumber(byte[] data, uint length)
		{
			// Always takes the first 6 bytes, whatever the record length.
			SerialNumber = System.Text.Encoding.ASCII.GetString(data, 0, 6);
            Status.Add("Serial Number = " + SerialNumber);
		}

        private void StoreNumBands(byte[] data, uint length)
        {
            // The count is the first data byte, and clearing the list makes each reload replace
            // the old bands.
            NumBands = data[0];
            Settings.BandList.Clear();
        }

        private void StoreBandInfo(byte[] data, uint length)
        {
            BandItem item = new BandItem();

            item.index = data[0];
            // The first byte is the band index and the rest is the name, so a 5-byte record gives
            // a 4-character name.
            item.name = System.Text.Encoding.ASCII.GetString(data, 1, (int)length - 1);
            Settings.BandList.Add(item);
        }

		//
		//   Event Handling
		//
        public delegate void DataHandler(object sender, Data d);
        public event DataHandler OnData;  
        
        /// <summary>
        /// Checks for null, so a record with no subscribers is just dropped.
        /// </summary>
        protected virtual void NewData(Data d)
        {
            if (OnData != null)
            {
            OnData(this, d);
            }
        }

		public event MeasureDataHandler OnMeasureData; 		 
		 
        protected virtual void NewMeasureData(MeasureData d)
        {
            if (OnMeasureData != null)
            {
				OnMeasureData(this, d);
            }
        }

	}

	public delegate void MeasureDataHandler(object sender, MeasureData d);

    // 
    //  Generic message object carrying the ID of each received record
    // 

    public class Data
    {
        public byte id = 0;
    }

	//
	//  MeasureData - Extracted signal data from WolfHound.
	//

	public class MeasureData
	{
		private ushort adc_count = 0;
		public ushort frequency = 0;
		private ushort strength = 0;
		public double reading = 0;

		//
		// Load object data with new signal sample
		//

		public void Load(byte[] b, uint length)
		{
            try
            {
                int index = 0;

                // Records shorter than 4 bytes leave all fields at their previous values. Fields
                // are 16-bit values in BitConverter's machine byte order: count, frequency, then
                // optional strength.
                if(length >= 4)
                {
                    adc_count = BitConverter.ToUInt16(b, index);
                    index += 2;

                    frequency = BitConverter.ToUInt16(b, index);				
                    index += 2;

                    if (length >= 6)
                    {
                        strength = BitConverter.ToUInt16(b, index);
                        index += 2;
                        // Strength is in tenths, so 457 becomes 45.7.
                        reading = strength / 10.0;
                    }
                    else
                    {
                        // The subtraction is done as int, so counts below 768 go negative and
                        // clamp to 0; a count of 1773 gives 50.0, and 2778 gives 100.
                        reading = (adc_count - 768) * 100.0 / 2010.0;         // Old adc count conversion
                    }
                    reading = Math.Min(100, Math.Max(0, reading));
                }
            }
            catch
            {   MessageBox.Show("Data Processing Error.");
            }
                
		}
	}

    public class BandItem
    {
        public short index;
        public string name;
    }

    public static class State
    {
        //
        //  Current State of the Application
        //
        public const int STATE_NONE = 0;
        public const int STATE_REALTIME = 1;
        public const int STATE_STATISTICS = 2;
        public const int STATE_MESSAGE = 3;

        /// <summary>
        /// Current and Last hold STATE_ values for the active and previous views.
        /// </summary>
        public static int Current = STATE_NONE;
        public static int Last = STATE_NONE;

        public static int RegCount = 0;
        public static int TextCount = 0;
        public static int CallCount = 0;

        public static int CurrentBand = 0;
        public static int CurrentFrequency = 0;

        public static int LastDetectedFrequency = 0;

        public const int VS_UNLOADED = 0;
        public const int VS_LOADED = 1;
        public const int VS_INVALID = 2;
        public const int VS_VALID = 3;
        public static int Validation = VS_UNLOADED;
    }

    /// <summary>
    /// User settings shared by all forms. The thresholds are readings from 0 to 100, and drop
    /// stays below alert.
    /// </summary>
    public static class Settings
    {
        public static int AlertThreshold = 35;
        public static int DropThreshold = 25;
        public static int Band = WolfHoundPro.US_BAND;
        public static bool Sound = true;
        public static bool Detected = false;
        /// <summary>
        /// Filled in the order the band-info replies arrive, and cleared on each band-count reply.
        /// </summary>
        public static List<BandItem> BandList = new List<BandItem>();
    }

    //
    //  Views and connection types that Main switches between
    //
    public static class Mode
    {
        public const int RealTime = State.STATE_REALTIME;
        public const int Statistics = State.STATE_STATISTICS;
        public const int Messages = State.STATE_MESSAGE;
        // Return goes back to the previous view, so no state uses its value.
        public const int Return = -1;
        /// <summary>
        /// Equals CT_USB, so it can be passed straight to Connect.
        /// </summary>
        public const byte USB = WolfHoundPro.CT_USB;
    }

    //
    //  Record IDs that Main polls for
    //
    public static class Poll
    {
        public const byte Messages = 0;
        public const byte Reading = WolfHoundPro.rspMeasurementData;
    }

    public delegate void ReturnEventHandler(object sender, ReturnEventArgs e);

    /// <summary>
    /// Raised by a view to ask Main for another view.
    /// </summary>
    public class ReturnEventArgs : EventArgs
    {
        /// <summary>
        /// Holds one of the Mode values, including Mode.Return.
        /// </summary>
        public int Mode;
    }
}
