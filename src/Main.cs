namespace main{
	using bririlin.unity.form;
	using bririlin.unity.util;
	using form;

public class Main
{
	static Sound jingle_;
	static Sound jingleBgm_;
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
		if (jingleFrames_ > 0 && --jingleFrames_ == 0)
		{
			jingle_.Stop();
			if (jingleBgm_ != null)
			{
				SoundPlayer.GetInstance().Play(jingleBgm_);
			}
		}
	}

	// The BGM that is playing stops while the jingle sounds, and plays again after frames.
	public static void SetJingle(Sound jingle, int frames)
	{
		jingleBgm_ = null;
		for (int i = 0; i < AppData.BGM.Length; i++)
		{
			Sound bgm = AppData.apdat_.resSound_.sound[AppData.BGM[i]];
			if (bgm.GetState() == 2)
			{
				jingleBgm_ = bgm;
				bgm.Stop();
			}
		}
		jingle_ = jingle;
		jingleFrames_ = frames;
	}
}
}
