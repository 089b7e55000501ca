namespace game{
	using bririlin.unity.util;

public class Map
{
	public int mcViewLeft_;
	// placed chips per chip model id
	public FastVector[] modelTable_ = new FastVector[0];
}
}
