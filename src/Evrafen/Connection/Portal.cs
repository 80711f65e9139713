/*
 * Moves framed records between the program and an IConnection on two background threads. Connect
 * opens the device and starts Receive, which feeds each incoming byte to the IParser and raises
 * NewRecord for every completed record, and Send, which drains WriteQ onto the connection. Callers
 * hand payloads to Write, which has the parser frame them and queues a private copy, so the
 * calling thread never waits on the device. ShuttingDown and Connected are the flags both loops
 * poll: Close sets the first, and Send clears the second when a write fails.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;

namespace Evrafen.Connection
{
    public class Portal
    {
        /// <summary>
        /// Upper bound for each Read: Receive asks the connection for at most this many bytes into
        /// its own buffer of the same size.
        /// </summary>
        public const int MAX_BUFFER = 8192;

        Thread ReceiveThread;
        Thread SendThread;

        /// <summary>
        /// Synchronized Queue: Write enqueues on the caller's thread while Send dequeues on its own.
        /// </summary>
        Queue WriteQ;
        Queue ReadQ;
        public String StatusString;
        public int bytesTransmitted;
        public int bytesReceived;

        /// <summary>
        /// Set by Close and cleared only in the constructor, so once Close runs both worker loops
        /// end, and threads started by a later Connect leave their loops at once.
        /// </summary>
        public bool ShuttingDown = false;
        public int PacketsSent = 0;
        public int PacketsReceived = 0;

        public int EndReceived = 0;

        int length;

        byte[] blength = new byte[2];
        byte[] data = new byte[MAX_BUFFER];
        byte[] ddata = new byte[MAX_BUFFER];
        public String SerialNumber = "";
        public bool Connected = false;
        IParser Parser = null;
        IConnection Connection = null;

        /// <summary>
        /// Nothing is opened here; records flow only after Connect succeeds.
        /// </summary>
        public Portal(IParser parser, IConnection connection)
        {
            ShuttingDown = false;
            WriteQ = Queue.Synchronized(new Queue());
            WriteQ.Clear();
            ReadQ = new Queue();
            ReadQ.Clear();
            this.Parser = parser;
            this.Connection = connection;
        }

        /// <summary>
        /// The finalizer runs Close, which touches the connection only while Connected is still
        /// set.
        /// </summary>
        ~Portal()
        {
            Close();
        }

        public void Close()
        {
            ShuttingDown = true;
            if (Connected)
            {
                Connected = false;
                Connection.Close();
            }
        }

        /// <summary>
        /// Returns true both after a fresh open and when already connected. It returns false when
        /// Open reports failure or throws, and in those cases no threads start and Connected stays
        /// false.
        /// </summary>
        public bool Connect(uint devnum)
        {
            if (!Connected)
            {
                try
                {
                    if (Connection.Open(devnum))
                    {
                        Connected = true;
                        StatusString = "Connected";
                        // Background threads, so they don't keep the process alive when Close
                        // is never called.
                        ReceiveThread = new Thread(Receive);
                        ReceiveThread.IsBackground = true;
                        ReceiveThread.Start();
                        SendThread = new Thread(Send);
                        SendThread.IsBackground = true;
                        SendThread.Start();
                        bytesTransmitted = 0;
                        bytesReceived = 0;
                        return true;
                    }
                    else
                        return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs on ReceiveThread until ShuttingDown is set. Parser state carries across reads, so a
        /// record split over two Read calls is still assembled: the parser is reset only at the
        /// start and after each completed record. A Read result of -1 means no data and costs a 10
        /// ms pause. Any exception from Read, the parser or a NewRecord handler is swallowed; the
        /// rest of that read's bytes are then skipped, Parser.Reset is not reached, and the loop
        /// reads again.
        /// </summary>
        public void Receive()
        {
            Int32 LengthOfMessage = 0;
            Byte[] dd = new Byte[MAX_BUFFER];
            RecordEventArgs e = null; 
            bool endrec = false;
            Parser.Reset();
            while (!ShuttingDown)
            {
                if (Connected)
                {
                    try
                    {
                        LengthOfMessage = Connection.Read(ref dd, MAX_BUFFER);
                        if (LengthOfMessage != -1)
                        {
                            for (int i = 0; i < LengthOfMessage; i++)
                            {
                                Parser.Process(dd[i]);
                                endrec = Parser.RecordComplete();
                                if (endrec)
                                {
                                    // Record data is read from the parser before Reset, and
                                    // NewRecord is raised on the receive thread, so handlers must
                                    // marshal to the UI themselves. The length handed on leaves
                                    // out the checksum byte that ends the record.
                                    e = new RecordEventArgs(Parser.RecordID, Parser.RecordData, Parser.RecordLength - 1);
                                    // A record that completes after Close has begun is dropped,
                                    // but the parser is still reset.
                                    if (!ShuttingDown) OnNewRecord(e);
                                    Parser.Reset();
                                }
                            }
                        }
                        else
                        {
                            Thread.Sleep(10);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// The framed bytes are read back from Parser.RecordOut and Parser.RecordOutLength right
        /// after Format. Write works whether or not the Portal is connected; queued packets wait
        /// until Send sees Connected.
        /// </summary>
        public void Write(Byte[] b, uint length)
        {
            Parser.Format(b, length);
            WriteQueue(Parser.RecordOut, Parser.RecordOutLength);
        }

        private void WriteQueue(byte[] b, uint len)
        {
            // Copying into a fresh array of exactly len bytes detaches the queued packet from
            // Parser.RecordOut and lets Send take the packet size from t.Length.
            byte[] ob = new byte[len];
            Buffer.BlockCopy(b, 0, ob, 0, (int)len);
            WriteQ.Enqueue(ob);
        }


        /// <summary>
        /// Runs on SendThread and sends one queued packet per pass, sleeping 10 ms only when the
        /// queue is empty or the link is down, so a backlog drains without pauses. Packets queued
        /// while disconnected stay in WriteQ until Connected is set again.
        /// </summary>
        public void Send()
        {
            while (!ShuttingDown)
            {
                if (Connected && WriteQ.Count > 0)
                {
                    // The packet leaves the queue before the write, so a packet whose write fails
                    // is not retried.
                    byte[] t = (byte[])WriteQ.Dequeue();
                    length = t.Length;
                    try
                    {
                        // The connection reports a failed write as 0xFFFF rather than throwing.
                        if (Connection.Write(t, (uint)length) == 0xFFFF)
                            throw new Exception("Write failed");
                        // The counters advance only after a write that did not report failure.
                        bytesTransmitted += length;
                        PacketsSent++;
                    }
                    catch (Exception)
                    {
                        // Any failure marks the link down and closes the connection; Receive stops
                        // reading because it checks Connected, and only Connect sets it again.
                        StatusString = "YellowFrog Has Disconnected.";
                        Connected = false;
                        Connection.Close();
                    }
                }
                else
                {
                    System.Threading.Thread.Sleep(10);
                }
            }
        }

        public event RecordEventHandler NewRecord;

        protected virtual void OnNewRecord(RecordEventArgs e)
        {
            // With no handler subscribed the record goes unheard, and Receive goes on to the next.
            if (NewRecord != null)
                NewRecord(this, e);
        }
    }
}
