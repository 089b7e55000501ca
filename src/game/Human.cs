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

	public void Deserialize(InputStream var_is)
	{
		kind_ = StreamUtil.ReadInt(var_is);
		x_ = StreamUtil.ReadInt(var_is);
		y_ = StreamUtil.ReadInt(var_is);
	}
}
}
