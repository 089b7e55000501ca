/*
 * Holds the running game's shared state in one AppData reached through the static apdat_: save
 * records, data tables, the game form, map, effect and popup lists, and per-category money
 * reports. ExecEvent marks an event as happened and then runs each of its script lines through
 * ExecuteScript, keeping the last form any line made. The remaining helpers clamp values, swap or
 * fill int arrays, and convert points between the isometric view and the top view.
 */
namespace main{
	using System;
	using bririlin.unity.util;
	using form;
	using game;
	using data;

public partial class AppData
{
	/// <summary>
	/// Main.Start assigns this before it builds FrmGame, and it must stay in that order: FrmGame's
	/// constructor already draws through apdat_.
	/// </summary>
	public static AppData apdat_;

	// 音楽のサウンド番号
	public static readonly int[] BGM = {0, 1, 2, 3};
	public const int RESCOM_SEB_NUM5_MONEY = 34;
	public const int EVENT_FIRST_TERRITORY_TICKET1 = 146;
	// ポップアップメッセージの表示フレーム数
	public const int POPUP_FRAMES = 90;

	public SaveData save_ = new SaveData(64, 4, 4);
	public SaveData sysSave_ = new SaveData(4, 4, 4);

	/// <summary>
	/// Tables start empty and tests assign them directly. ExecEvent and CheckAlreadyEvent index
	/// eventData_ with no check, so an id past the end throws IndexOutOfRangeException and a null
	/// entry throws NullReferenceException.
	/// </summary>
	public EventData[] eventData_ = new EventData[0];
	public ItemData[] itemData_ = new ItemData[0];
	public CharacterData[] characters_ = new CharacterData[0];
	public TerritoryData[] territoryData_ = new TerritoryData[0];
	public LordData[] lordData_ = new LordData[0];
	public ImperialData[] imperialData_ = new ImperialData[0];
	public ChipModel[] chipModels_ = new ChipModel[0];
	public String[] eventMsgs_ = new String[0];
	public int[] technology_ = new int[0];

	public FrmGame frmGame_;
	public LordData lordGeneral_ = new LordData();
	public Map map_ = new Map();
	public FastVector effect_ = new FastVector();
	public FastVector lordEvents_ = new FastVector();
	// [0] type, [1] text, [2] age
	public FastVector popupMessages_ = new FastVector();
	// [0] income, [1] expense, per category
	public long[][] report_ = {new long[16], new long[16]};

	public ResCom resCom_ = new ResCom();
	public ResSound resSound_ = new ResSound();
	int[] playSeTable_;
	int playSeCount_;
	int[] playSeFinal_table;
	long[] playSeTime_;

	int[] drawMoney_tmp1 = new int[16];
	int[] drawMoney_tmp2 = new int[16];
	int[] crossPointTmp_ = new int[2];
	int[][] crossPoint2Tmp_ = {new int[2], new int[2]};
	int[] rotatePoint_tmp = new int[2];
	float[] rotatePointF_tmp = new float[2];
	int[] rotateCellPoint_tmp = new int[2];

	public AppData()
	{
		playSeTable_ = new int[resSound_.sound.Length];
		playSeTime_ = new long[resSound_.sound.Length];
	}

	public SubForm ExecEvent(int id)
	{
		return ExecEvent(id, null, null);
	}

	public SubForm ExecEvent(int id, String args)
	{
		return ExecEvent(id, args, null);
	}

	// Runs the event's lines in order and returns the last form that a line made.
	public SubForm ExecEvent(int id, String args, int[] argi)
	{
		EventData eventData = eventData_[id];
		// The flag is set before any line runs, so a line that asks CheckAlreadyEvent about this
		// same event already sees true, and an event that throws part way still counts as
		// happened.
		eventData.happened_ = true;
		SubForm form = null;
		for (int i = 0; i < eventData.execsScript_.Length; i++)
		{
			SubForm made = ExecuteScript(eventData.execsScript_[i], false, args, argi, eventData.execsScript_);
			// A null result never replaces an earlier form: lines giving forms A, null, B return
			// B, and A, null return A.
			if (made != null)
			{
				form = made;
			}
		}
		return form;
	}

	public bool CheckAlreadyEvent(int id)
	{
		return eventData_[id].happened_;
	}

	/// <summary>
	/// Null entries are skipped; with states {2, 0, 2} the total is 2.
	/// </summary>
	public int GetConquestTotal()
	{
		int total = 0;
		for (int i = 0; i < territoryData_.Length; i++)
		{
			if (territoryData_[i] != null && territoryData_[i].state_ == 2)
			{
				total++;
			}
		}
		return total;
	}

	public void AddReport(int kind, int category, int amount)
	{
		// kind 0 is income and 1 is expense, and category must be 0 to 15 for the 16-slot arrays;
		// amount is added as given.
		report_[kind][category] += amount;
	}

	public void AddPopupMessage(int type, String text)
	{
		// The age starts at 0; FrmGame.Update raises it each frame and removes the message once it
		// passes POPUP_FRAMES.
		popupMessages_.AddElement(new Object[]{type, text, 0});
	}

	public long Clamp(long value, long min, long max)
	{
		// Max is applied before Min, so when min exceeds max the result is max: Clamp(5, 10, 3)
		// gives 3.
		return Math.Min(Math.Max(value, min), max);
	}

	public int ClampMin(int value, int min)
	{
		return Math.Max(value, min);
	}

	public void ArrayChange(int[] array, int i, int j)
	{
		int tmp = array[i];
		array[i] = array[j];
		array[j] = tmp;
	}

	public void ArrayInit(int[] array, int value)
	{
		Array.Fill(array, value);
	}

	// The map's isometric view (a 2:1 diamond) to the top view and back.
	public int TransformTopViewX(int x, int y)
	{
		return x + 2 * y;
	}

	public int TransformTopViewY(int x, int y)
	{
		return 2 * y - x;
	}

	public int TransformIsometricViewX(int x, int y)
	{
		// Inverts the top-view transform for the points it produces, e.g. (3, 1) to (5, -1) and
		// back to (3, 1); other points are truncated toward zero, so (1, 0) gives (0, 0).
		return (x - y) / 2;
	}

	public int TransformIsometricViewY(int x, int y)
	{
		return (x + y) / 4;
	}
}
}
