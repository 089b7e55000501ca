// Stand-in for the framework's renderer (bririlin.unity.graph): a Graphics keeps what is drawn on
// it as lines of text, and every Image is blank.
namespace bririlin.unity.graph{
	using System;
	using System.Collections.Generic;

public class Graphics
{
	public List<String> lines_ = new List<String>();

	public void Clear()
	{
		lines_.Clear();
	}

	public void DrawString(String text, int x, int y)
	{
		lines_.Add(x + "," + y + " " + text);
	}

	public void DrawImage(Image img, int x, int y)
	{
		lines_.Add(x + "," + y + " image");
		lines_.AddRange(img.GetGraphics().lines_);
	}

	public override String ToString()
	{
		return String.Join("\n", lines_);
	}
}

public class Image
{
	Graphics graphics_ = new Graphics();

	public Graphics GetGraphics()
	{
		return graphics_;
	}
}

public class Seb
{
	int id_;

	public Seb(int id)
	{
		id_ = id;
	}

	public void DrawFrame(Graphics g, int x, int y, Image img, int frame)
	{
		g.DrawString("seb" + id_ + ":" + frame, x, y);
	}
}

public class Graph
{
	// Eases out from from to to as t goes from 0 to duration.
	public static int Easing(int from, int to, int power, int t, int duration)
	{
		double r = 1 - Math.Clamp((double)t / duration, 0, 1);
		return from + (int)Math.Round((to - from) * (1 - Math.Pow(r, power)));
	}
}
}
