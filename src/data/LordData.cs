namespace data{
	using System;

public class LordData
{
	public static String[] SOLDIERTYPENAMES_LONG = {"足軽隊", "弓隊", "騎馬隊", "鉄砲隊", "忍者隊"};

	// 2: conquered
	public int state_;
	public int type_;
	public int power_;
	// from, to, power and duration of the power's easing over conquests
	public int[] powerDefine_ = new int[4];
	public int findedConquest_;
	// [0] exec, [1] win, [2] lose
	public int[] specialTalkChara_ = new int[3];
	public int[] specialTalkType_ = new int[3];
	public String[][] specialTalkText_ = new String[3][];
	public int[][] execsScript_;
	public int[][] findsScript_;
	public int[][] winScript_;
	public int[][] loseScript_;
	public int[] soldierAddition_ = new int[5];
	// each type's share of the soldiers in percent
	public int[] soldierRatio_ = new int[5];

	public void UpdateSoldierRatio()
	{
		int total = 0;
		for (int i = 0; i < soldierAddition_.Length; i++)
		{
			total += soldierAddition_[i];
		}
		for (int i = 0; i < soldierAddition_.Length; i++)
		{
			soldierRatio_[i] = total == 0 ? 0 : soldierAddition_[i] * 100 / total;
		}
	}
}
}
