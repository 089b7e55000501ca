/*
 * Holds one human's kind and position and writes them as three ints, kind then x then y, which
 * Deserialize reads back in that same order.
 */
namespace game{
	using java.io;
	using bririlin.unity.util;

public class Human
{
	public int kind_;
	public int x_;
	public int y_;

	public void Serialize(OutputStream os)
	{
		StreamUtil.WriteInt(os, kind_);
		StreamUtil.WriteInt(os, x_);
		StreamUtil.WriteInt(os, y_);
	}

	public void Deserialize(InputStream input)
	{
		kind_ = StreamUtil.ReadInt(input);
		x_ = StreamUtil.ReadInt(input);
		y_ = StreamUtil.ReadInt(input);
	}
}
}
