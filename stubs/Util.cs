// Stand-in for the framework's utilities (bririlin.unity.util), with the sound device stand-in:
// Sound and SoundPlayer only keep whether a sound is playing.
namespace bririlin.unity.util{
	using System;
	using java.io;

public class FastVector
{
	public Object[] elementData = new Object[8];
	public int elementCount;

	public void AddElement(Object obj)
	{
		if (elementCount == elementData.Length)
		{
			Array.Resize(ref elementData, elementCount * 2);
		}
		elementData[elementCount++] = obj;
	}

	public void RemoveElementAt(int index)
	{
		elementCount--;
		Array.Copy(elementData, index + 1, elementData, index, elementCount - index);
		elementData[elementCount] = null;
	}

	public int Size()
	{
		return elementCount;
	}
}

public class StringUtil
{
	public static String Replace(String text, String from, String to)
	{
		return text.Replace(from, to);
	}

	// args are tab-separated; the n-th one is put in for <n>.
	public static String Replace(String text, String args)
	{
		if (args == null)
		{
			return text;
		}
		String[] a = args.Split('\t');
		for (int i = 0; i < a.Length; i++)
		{
			text = text.Replace("<" + i + ">", a[i]);
		}
		return text;
	}
}

public class BitUtil
{
	public static int Off(int value, int bits)
	{
		return value & ~bits;
	}
}

public class Log
{
	public static void Info(String text)
	{
		Console.WriteLine(text);
	}
}

public class StreamUtil
{
	public static void WriteInt(OutputStream os, int value)
	{
		for (int i = 24; i >= 0; i -= 8)
		{
			os.Write(value >> i);
		}
	}

	public static int ReadInt(InputStream input)
	{
		int value = 0;
		for (int i = 0; i < 4; i++)
		{
			value = (value << 8) | input.Read();
		}
		return value;
	}
}

public class SaveData
{
	public int[] ints;
	public long[] lngs;
	public String[] strs;

	public SaveData(int intNum, int lngNum, int strNum)
	{
		ints = new int[intNum];
		lngs = new long[lngNum];
		strs = new String[strNum];
	}
}

public class Sound
{
	internal int state_;

	// 2 while playing
	public int GetState()
	{
		return state_;
	}

	public void Stop()
	{
		state_ = 0;
	}
}

public class SoundPlayer
{
	static SoundPlayer instance_ = new SoundPlayer();

	public static SoundPlayer GetInstance()
	{
		return instance_;
	}

	public void Play(Sound sound)
	{
		sound.state_ = 2;
	}
}
}
