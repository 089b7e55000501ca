namespace main{
	using bririlin.unity.graph;
	using bririlin.unity.util;

// The game's common art; the art itself is missing, so img is a blank placeholder.
public class ResCom
{
	public Image img = new Image();
	public Seb[] seb = new Seb[40];

	public ResCom()
	{
		for (int i = 0; i < seb.Length; i++)
		{
			seb[i] = new Seb(i);
		}
	}

	public void DrawSeb(Graphics g, int x, int y, int seb, int frame)
	{
		this.seb[seb].DrawFrame(g, x, y, img, frame);
	}
}

public class ResSound
{
	public Sound[] sound = new Sound[40];

	public ResSound()
	{
		for (int i = 0; i < sound.Length; i++)
		{
			sound[i] = new Sound();
		}
	}
}
}
