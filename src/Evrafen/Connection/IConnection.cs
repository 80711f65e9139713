using System;

namespace Evrafen.Connection
{
    /// <summary>
    /// The link Portal reads and writes bytes through.
    /// </summary>
    public interface IConnection
    {
        bool Open(uint devnum);
        void Close();
        int Read(ref byte[] buffer, uint maxlen);
        int Write(byte[] buffer, uint length);
    }
}
