/*
 * Carries a received record's id byte and a copy of its first length bytes to handlers subscribed
 * through RecordEventHandler, exposing both through read-only properties.
 */
using System;

namespace Evrafen.Connection
{
    public delegate void RecordEventHandler(object sender, RecordEventArgs e);

    public class RecordEventArgs : EventArgs
    {
        private byte id;
        private byte[] data;
        private uint length;

        public RecordEventArgs(byte id, byte[] data, uint length)
        {
            this.id = id;
            this.length = length;
            // Copying keeps the event's bytes unaffected by later reuse of the caller's buffer;
            // data must hold at least length bytes, or Array.Copy throws.
            this.data = new byte[length];
            Array.Copy(data, this.data, length);
        }

        public int ID
        {
            get { return id; }
        }

        /// <summary>
        /// Contains the length, in bytes of the received data
        /// </summary>
        public uint  Length
        {
            get { return length; }
        }

        public byte[] Data
        {
            get { return data; }
        }
    }
}
