using System;
using System.Text;

/// <summary>
/// 数值表字节读取类: reads the .bin tables in order. An int is 4 bytes, high byte first; a UTF
/// string is a 2-byte length, high byte first, then that many bytes of UTF-8.
/// </summary>
public class ByteArray
{
	private byte[] bytes;
	private int position;

	public ByteArray(byte[] bytes)
	{
		this.bytes = bytes;
		position = 0;
	}

	public int getLength()
	{
		return bytes.Length;
	}

	public int readInt()
	{
		int val = (bytes[position] << 24) | (bytes[position + 1] << 16) | (bytes[position + 2] << 8) | bytes[position + 3];
		position += 4;
		return val;
	}

	public string readUTF()
	{
		int len = (bytes[position] << 8) | bytes[position + 1];
		position += 2;
		string val = Encoding.UTF8.GetString(bytes, position, len);
		position += len;
		return val;
	}
}
