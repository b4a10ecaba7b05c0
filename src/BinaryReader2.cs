/*
 * Reads 16-, 32- and 64-bit integers by taking raw bytes from the stream and decoding them with
 * BitConverter, so byte order follows the machine the code runs on.
 */
using System;
using System.IO;
using UnityEngine;

public class BinaryReader2:BinaryReader
{
	private byte[] a16 = new byte[2];
	private byte[] a32 = new byte[4];
	private byte[] a64 = new byte[8];
	public BinaryReader2(Stream stream):base(stream)
	{
	}
	
	public override int ReadInt32()
	{
		// If fewer than four bytes remain, ReadBytes returns a shorter array and BitConverter
		// throws.
		a32 = base.ReadBytes(4);
		int value = BitConverter.ToInt32(a32,0);
		return value;
	}
	
	public override short ReadInt16()
	{
		a16 = base.ReadBytes(2);
		short value = BitConverter.ToInt16(a16,0);
		return value;
	}
	
	public override long ReadInt64()
	{
		a64 = base.ReadBytes(8);
		long value = BitConverter.ToInt64(a64,0);
		return value;
	}
	
	void printLog(byte[] ba,string value)
	{
		string str = string.Empty;
		foreach(byte b2 in ba)
		{
			str = str+b2+",";
		}
		Debug.Log(str+" => "+BitConverter.ToString(ba)+" => "+value);
	}
}
