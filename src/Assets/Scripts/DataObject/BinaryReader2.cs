/*
 * BinaryReader that decodes 16-, 32- and 64-bit integers with BitConverter, so those values follow
 * the host's byte order rather than BinaryReader's fixed little-endian order; every other read
 * keeps the base behavior.
 */
using System;
using System.IO;
using UnityEngine;

public class BinaryReader2 : BinaryReader
{
    private byte[] a16 = new byte[2];
    private byte[] a32 = new byte[4];
    private byte[] a64 = new byte[8];
    public BinaryReader2(Stream stream) : base(stream)
    {
    }

    public override int ReadInt32()
    {
        // ReadBytes returns a shorter array at stream end, so a short read becomes
        // EndOfStreamException.
        a32 = base.ReadBytes(4);
        if (a32.Length < 4) throw new EndOfStreamException();
        
        return BitConverter.ToInt32(a32, 0);
    }

    public override short ReadInt16()
    {
        a16 = base.ReadBytes(2);
        if (a16.Length < 2) throw new EndOfStreamException();
        
        return BitConverter.ToInt16(a16, 0);
    }

    public override long ReadInt64()
    {
        a64 = base.ReadBytes(8);
        if (a64.Length < 8) throw new EndOfStreamException();

        return BitConverter.ToInt64(a64, 0);
    }

    /// <summary>
    /// Logs each byte in decimal and hex next to a decoded value.
    /// </summary>
    private void printLog(byte[] ba, string value){
        string raw = string.Empty;
        foreach (byte b in ba){
            raw = raw + b + ",";
        }
        Debug.Log (raw + " => " + BitConverter.ToString(ba) + " => " + value);
    }
}
