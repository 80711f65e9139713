using System;

namespace Evrafen.Connection
{
    /// <summary>
    /// Builds records from the bytes Portal receives and frames the records it sends.
    /// </summary>
    public interface IParser
    {
        byte RecordID { get; }
        byte[] RecordData { get; }
        uint RecordLength { get; }
        byte[] RecordOut { get; }
        uint RecordOutLength { get; }

        void Reset();
        int Process(byte data);
        bool RecordComplete();
        void Format(byte[] inrec, uint inlen);
    }
}
