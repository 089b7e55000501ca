/*
 * Runs the game: Start builds the shared AppData and its game form and pushes that form first;
 * Update runs one frame: the top form's update, the drawing of every form, the pending sound
 * effects, and then the jingle countdown that brings back the paused BGM.
 */
namespace main{
	using bririlin.unity.form;
	using bririlin.unity.util;
	using form;

public class Main
{
	/// <summary>
	/// Static, so the jingle state outlives a Main instance, and a countdown still running carries
	/// into a new Start.
	/// </summary>
	static Sound jingle_;
	static int jingleBgm_ = -1;
	static int jingleFrames_;

	//------------------------------------------------------------
	// 開始
	//------------------------------------------------------------
	public void Start()
	{
		AppData.apdat_ = new AppData();
		AppData.apdat_.frmGame_ = new FrmGame();
		FormManager.GetInstance().Push(null, AppData.apdat_.frmGame_);
	}

	//------------------------------------------------------------
	// 1フレーム
	//------------------------------------------------------------
	public void Update()
	{
		FormManager manager = FormManager.GetInstance();
		manager.Update();
		manager.DrawAllForms();
		AppData.apdat_.PlaySeFinal();
		// The countdown runs only while positive, so frames of 0 or less never stop the jingle
		// here. In JinglePausesBgm it still plays after 19 frames, and after the 20th it has
		// stopped and BGM 0 plays again.
		if (jingleFrames_ > 0 && --jingleFrames_ == 0)
		{
			jingle_.Stop();
			if (jingleBgm_ != -1)
			{
				AppData.apdat_.PlayBgm(jingleBgm_);
			}
		}
	}

	// The BGM that is playing stops while the jingle sounds, and plays again after frames.
	public static void SetJingle(Sound jingle, int frames)
	{
		jingleBgm_ = -1;
		// If several BGM tracks are playing, the last one in BGM order is remembered; -1 means
		// none was, and then none is resumed.
		for (int i = 0; i < AppData.BGM.Length; i++)
		{
			if (AppData.apdat_.resSound_.sound[AppData.BGM[i]].GetState() == 2)
			{
				jingleBgm_ = AppData.BGM[i];
			}
		}
		AppData.apdat_.PlayBgm(-1);
		jingle_ = jingle;
		jingleFrames_ = frames;
	}
}
}
