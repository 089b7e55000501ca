/*
 * The game's base form, which Main.Start pushes first. Its constructor builds two layers: the map,
 * drawn from the common art, and the status bar, which shows the money in save_.lngs[0] and is
 * redrawn on every Update. Update also advances effects and ages the popup messages. Draw lays the
 * map, the status bar, the effects and then the messages over the screen.
 */
namespace form{
	using System;
	using bririlin.unity.graph;
	using bririlin.unity.util;
	using data;
	using main;

// The game screen: the map and the status bar, each a cached layer.
public class FrmGame : MyFormBase
{
	public const int STATE_CAPTURE = 3;
	public const int STATE_LORD = 9;
	public const int STATE_SHOGUNATE = 14;

	public int state_;
	public LordData openLord_;
	public TerritoryData captureTerritory_;
	Image offscreen_ = new Image();
	Image offscreenWorld_ = new Image();

	/// <summary>
	/// AppData.apdat_ must already be set, since both layers draw through it.
	/// </summary>
	public FrmGame() : base(1)
	{
		ResetOffscreen();
		ResetOffscreenWorld();
	}

	public void ChangeState(int state)
	{
		state_ = state;
	}

	public void StartCapture(TerritoryData territory)
	{
		captureTerritory_ = territory;
		ChangeState(STATE_CAPTURE);
	}

	// ステータスバー
	public void ResetOffscreen()
	{
		Graphics g = offscreen_.GetGraphics();
		g.Clear();
		AppData.apdat_.DrawMoney(g, 4, 4, (int)AppData.apdat_.save_.lngs[0]);
	}

	// マップ
	public void ResetOffscreenWorld()
	{
		Graphics g = offscreenWorld_.GetGraphics();
		g.Clear();
		g.DrawImage(AppData.apdat_.resCom_.img, 0, 0);
	}

	// While on top the screen draws its status bar anew each frame.
	public override void Update()
	{
		ResetOffscreen();
		AppData.apdat_.UpdateEffect();
		FastVector messages = AppData.apdat_.popupMessages_;
		// The loop runs backward because RemoveElementAt shifts later entries down, and a forward
		// loop would then skip one.
		for (int i = messages.elementCount - 1; i >= 0; i--)
		{
			Object[] m = (Object[])messages.elementData[i];
			m[2] = (int)m[2] + 1;
			// With POPUP_FRAMES 90, a message is drawn for 90 frames and removed on the 91st
			// Update after it was added.
			if ((int)m[2] > AppData.POPUP_FRAMES)
			{
				messages.RemoveElementAt(i);
			}
		}
	}

	public override void Draw(Graphics g)
	{
		g.DrawImage(offscreenWorld_, 0, 0);
		g.DrawImage(offscreen_, 0, 0);
		AppData.apdat_.DrawEffect(g, 0, 0);
		FastVector messages = AppData.apdat_.popupMessages_;
		for (int i = 0; i < messages.elementCount; i++)
		{
			Object[] m = (Object[])messages.elementData[i];
			// The first message added sits at y 200, and each later one is 16 pixels higher.
			g.DrawString((String)m[1], 8, 200 - i * 16);
		}
	}
}
}
