// Stand-in for the Java compatibility layer (java.lang, java.io) of the game's framework.
namespace java.lang{
	using System;

public class JSystem
{
	public static void Arraycopy(Array src, int srcPos, Array dest, int destPos, int length)
	{
		Array.Copy(src, srcPos, dest, destPos, length);
	}

	public static long CurrentTimeMillis()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}
}

public class JString
{
	public static String ValueOf(int value)
	{
		return value.ToString();
	}
}

public class JInteger
{
	int value_;

	public JInteger(int value)
	{
		value_ = value;
	}

	public int IntValue()
	{
		return value_;
	}
}
}

namespace java.io{
	using System.IO;

/// <summary>
/// Here the class is concrete and backed by a .NET Stream; java.io.InputStream itself is abstract.
/// </summary>
public class InputStream
{
	Stream stream_;

	public InputStream(Stream stream)
	{
		stream_ = stream;
	}

	public int Read()
	{
		return stream_.ReadByte();
	}
}

public class OutputStream
{
	Stream stream_;

	public OutputStream(Stream stream)
	{
		stream_ = stream;
	}

	public void Write(int b)
	{
		stream_.WriteByte((byte)b);
	}
}
}
