using Evrafen.Connection;

namespace Evrafen
{
	// Parser state definitions
	// 1. Wait for DLE STX
	// 2. If byte is STX move to part 3 if not to reset
	// 3. Get ID
	// 4. If ID is DLE move to part 4b else move to part 5
	// 4b. If ID is DLE then work on exception if ID is STX reset
	// 5. Get bytes until DLE or length
	// 6. If DLE move to 6b (and extra to data if DLE) else collect data
	// 6b. If DLE End move to 7 complete else move to error get ready for next message
	// 7. Reset

	internal class EVRAFENParser : IParser
	{
		// Parser states
			private const int	START		= 1;
			private const int	TRIGGER1	= 2;
			private const int	TRIGGER2	= 3;
			private const int	ID_EXCEPTION= 4;
			private const int	ID			= 5;
			private const int	ENDTRIGGER1	= 6;
			private const int	COMPLETE	= 7;
			private const int	MAXRECLEN	= 8192;
			private int RecordState	= START;

		// Record structure
			public uint	RecordLength	{ get; private set; }
			public byte	RecordID		{ get; private set; }
			public byte[] RecordData		{ get; } = new byte[MAXRECLEN];

		//Record out structure
			public uint	RecordOutLength	{ get; private set; }
			public byte[] RecordOut		{ get; } = new byte[MAXRECLEN];

		// Checksum count
  		    private uint cs_count = 0;
		
		public void Reset()
		{
			RecordState	= START;
			RecordLength  = 0;
			
			for(short i = 0; i < MAXRECLEN; i++) RecordData[i] = 0;
		}

		public int Process(byte data)
		{
			switch(RecordState)
			{
				case START:
					if( data == 0x11)
					{	
						RecordState = TRIGGER1;
					}					
					break;

				case TRIGGER1:
					if(data == 0x12)
					{
						RecordState = TRIGGER2;
					}
					else
					{
						RecordState = START;
					}

					break;

				case TRIGGER2:
					RecordID = data;

					if( RecordID == 0x11)
					{
						RecordState = ID_EXCEPTION;
					}
					else
					{					
						RecordState = ID;
					}

					break;

				case ID_EXCEPTION:
					if (data == 0x14)
					{	RecordState = ID;
					}
					else
					{	RecordState = START;
					}

					break;

				case ID:
					if(data == 0x11)
					{
						RecordState = ENDTRIGGER1;
					}
					else
					{
						RecordData[RecordLength]  = data;
						RecordLength++;

						// A record that reaches MAXRECLEN bytes is dropped, and the parser waits
						// for a new frame start.
						if(RecordLength == MAXRECLEN)
						{
							RecordState = START;
						}
					}

					break;

				case ENDTRIGGER1:
					if(data == 0x13)
					{	RecordState = COMPLETE;

						// The XOR of the ID and all data bytes must be 0, so the last data byte
						// carries the checksum. For example, ID 0x10 with data 0x05 needs a
						// checksum byte of 0x15.
						if(Checksum() != 0x00)	// Checksum failed
						{
							RecordState = START;
						}
					}

					else if(data == 0x14)
					{	RecordState = ID;
						RecordData[RecordLength++] = 0x11;

						if(RecordLength == MAXRECLEN)
						{
							RecordState = START;
						}
					}
					else
					{
						RecordState = START;
					}

					break;

				// The parser stays complete and ignores further bytes until Reset is called.
				case COMPLETE:
					break;
			}

			if(RecordState == START)
				Reset();

			return 0;
		}

		private short Checksum()
		{	
			byte calc = RecordID;

			for(short i = 0; i < RecordLength; i++)
			{	calc ^= RecordData[i];
			}

			if(calc != 0x00)
			{	return -1;
			}
			
			return 0;
		}


		/// <summary>
		/// Dynamic record check -
		/// </summary>
		/// <returns>Returns true if current record is complete, otherwise false</returns>

		public bool RecordComplete()
		{
			if(RecordState == COMPLETE) return true;
			else return false;
		}

		/// <summary>
		/// Only framing and escaping are added here, and no checksum is computed. The output can
		/// reach 2 * inlen + 4 bytes, so inlen above 4094 can run past RecordOut.
		/// </summary>
		public void Format(byte[] inrec, uint inlen)	// Takes packet of bytes and appends the EVRAFEN trigger and escape sequences to any 0x11's
		{
			uint outindex = 0;														// First take the passed record and build a new array with EVRAFEN headers
			RecordOut[outindex++] = 0x11;											// Headers are 0x11, 0x12
			RecordOut[outindex++] = 0x12;

			for(uint i = 0; i < inlen; i++)
			{	if(inrec[i] == 0x11)
				{	RecordOut[outindex++] = 0x11;									// If there was an embedded 0x11, we need to insert ESCAPE sequence
					RecordOut[outindex++] = 0x14;
				} else
				{	RecordOut[outindex++] = inrec[i];
				}
			}
			RecordOut[outindex++] = 0x11;
			RecordOut[outindex++] = 0x13;
			RecordOutLength = outindex;
		}
                        
	}
}
