/*
 * Opens the first attached D2XX device whose list entry carries a fixed ID, sets it up as a serial
 * link and then moves raw bytes through its handle. Open stores the shared ftHandle and configures
 * it in a fixed order: RTS low, 57600 baud, data characteristics, flow control, RTS high.
 * SetStopBits only changes a field that SetDataParms reads, so it takes effect only if called
 * before Open.
 */
using System;

using Evrafen;
namespace Evrafen.Connection
{
	internal class USB : IConnection
	{
		public USB()
		{
		}
		
		public string SerialNumber = "";
		
	    IntPtr ftHandle = new IntPtr();
	    /// <summary>
	    /// Stop-bit code for SetDataCharacteristics: 0 selects one stop bit and 2 selects two, per
	    /// the D2XX constants.
	    /// </summary>
	    byte StopBits = 0x00;
	    
	    public bool Open( uint devnum )
	    {
	    	// Nummer des Device ist unbekannt
	        FTD2XX.DeviceListInfoNode[] devicelist;
	        uint numDevices = 0;
	        
	        // Pruefen wieviele Geraete angeschlossen sind
	        FTD2XX.GetDeviceInfoList(out devicelist, ref numDevices);
	        
	        // The loop follows the returned array, not numDevices. A matching device whose Open
	        // fails is skipped and the scan goes on, but a failed setup step ends the search with
	        // false.
	        for( uint k = 0 ; k < devicelist.Length ; k++ )
	        {
	        	if( devicelist[k].ID == 0x09D61000 )
	        	{
	        		// Device open
			        if( FTD2XX.Open(k, ref ftHandle) == FTD2XX.FT_STATUS.FT_OK )
			        {
		            	if( ClrRts() == false )
		            	{
		            		// An early return closes ftHandle again, as Portal never calls Close
		            		// on a failed Open.
		            		FTD2XX.Close( ftHandle );
		            		return false;
		            	}
		            	
		            	if( SetBaudRate(57600) == false )
		            	{
		            		FTD2XX.Close( ftHandle );
		            		return false;
		            	}
		            	
		            	if( SetDataParms() == false )
		            	{
		            		FTD2XX.Close( ftHandle );
		            		return false;
		            	}
		            	
		            	if( SetFlowControl() == false )
		            	{
		            		FTD2XX.Close( ftHandle );
		            		return false;
		            	}
		            	
		            	if( SetRts() == false )
		            	{
		            		FTD2XX.Close( ftHandle );
		            		return false;
		            	}
		            	
		    	    	return true;
					}
		        }
	        }
	        
	        return false;
	    }

	    bool SetBaudRate( uint dwBaudRate )
	    {
	    	FTD2XX.FT_STATUS ftStatus = FTD2XX.SetBaudRate( ftHandle, dwBaudRate );

	        if( ftStatus == FTD2XX.FT_STATUS.FT_OK )
	        {
	        	return true;
	        }
	                
	    	return false;
	    }
	    
	    /// <summary>
	    /// Values other than 1 or 2 keep the previous setting, and the result is true in every
	    /// case.
	    /// </summary>
	    public bool SetStopBits( int bits )
	    {
	    	switch( bits )
	    	{
	    		case 1:
	       			StopBits = 0x00;
	    			break;
	    		case 2:
	    			StopBits = 0x02;
	    			break;
	    	}
	    	
	    	return true;
	    }

	    bool SetDataParms()
	    {
	    	// Eight data bits, the stored stop-bit code and parity 0, which is none.
	    	FTD2XX.FT_STATUS ftStatus = FTD2XX.SetDataCharacteristics( ftHandle, 
	        		8, 
	        		StopBits, 
	        		0 );
	        
	        if( ftStatus == FTD2XX.FT_STATUS.FT_OK )
	        {
	        	return true;
	        }
	                
	    	return false;
	    }
	    
	    bool SetFlowControl()
	    {
	    	// Mode 0 turns flow control off, so the two handshake characters play no part.
	    	FTD2XX.FT_STATUS ftStatus = FTD2XX.SetFlowControl( ftHandle, 
	        		0,
	        		0,
	        		0 );
	    		             	
	        if( ftStatus == FTD2XX.FT_STATUS.FT_OK )
	        {
	        	return true;
	        }
	                
	    	return false;
	    }
	    
	    bool SetRts()
	    {
	    	FTD2XX.FT_STATUS ftStatus = FTD2XX.SetRts( ftHandle );
	    	
	        if( ftStatus == FTD2XX.FT_STATUS.FT_OK )
	        {
	        	return true;
	        }
	                
	    	return false;
	    }

	    bool ClrRts()
	    {
	    	FTD2XX.FT_STATUS ftStatus = FTD2XX.ClrRts( ftHandle );
	        
		    if( ftStatus == FTD2XX.FT_STATUS.FT_OK )
	        {
	        	return true;
	        }
	        
	        return false;
	    }
	    
	    /// <summary>
	    /// The status of both calls is ignored, so Close gives no sign of failure.
	    /// </summary>
	    public void Close()
	    {
		    ClrRts();
	    	FTD2XX.Close( ftHandle );
	    }

	    string[] GetList()
	    {
			string[] names;
			
	        FTD2XX.DeviceListInfoNode[] devicelist;
	        uint numDevices = 0;
	        
	        // Pruefen wieviele Geraete angeschlossen sind
	        FTD2XX.GetDeviceInfoList(out devicelist, ref numDevices);
			names = new string[devicelist.Length];
			for( int k = 0 ; k < devicelist.Length ; k++ )
			{
				names[k] = devicelist[k].Description;
			}

			return names;
	    }

	    public int Read( ref byte[] buffer, uint maxlen )
	    {
	        FTD2XX.FT_STATUS ftStatus;
	        uint EventStat = 0;
	        uint RxBytesAvailable = 0;
	        uint TxBytes = 0;
	        uint NumBytesRead = 0;
	        
	        // A fresh array of maxlen bytes replaces the caller's buffer on every call, including
	        // calls that return -1.
	        buffer = new byte[maxlen];
	        
	        FTD2XX.GetStatus( ftHandle, ref RxBytesAvailable, ref TxBytes, ref EventStat );
	        
	        // Nothing is read unless bytes are already queued, so the call never waits, and -1
	        // covers both an empty queue and a failed read. Example: with 100 bytes queued and
	        // maxlen 64, it reads 64 and leaves 36 for the next call.
	        if( RxBytesAvailable > 0 )
	        {
		        ftStatus = FTD2XX.Read( ftHandle, buffer, Math.Min(RxBytesAvailable, maxlen), out NumBytesRead );
	
		        if( ftStatus == FTD2XX.FT_STATUS.FT_OK )
		        {
		        	return (int)NumBytesRead;
		        }
	        }
	        
	        return -1;
	    }
	    
	    public int Write( byte[] buffer, uint length )
	    {
	        FTD2XX.FT_STATUS ftStatus;
	        uint NumBytesWritten = 0;
			
	        // Write characters 			        
	        ftStatus = FTD2XX.Write( ftHandle, buffer, length, out NumBytesWritten );
	        
	        if( ftStatus == FTD2XX.FT_STATUS.FT_OK )
	        {
	        	return (int)NumBytesWritten;
	        }
	        
	        // Failure comes back as 65535 rather than a negative value, so callers must test for
	        // that number.
	        return 0xFFFF;
	    }
	}
}
