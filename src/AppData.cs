/*
 * Runs the game's integer event scripts and evaluates its condition scripts. Each event script is
 * an int array whose first entry picks an action. ExecuteScript applies that action to save data,
 * items, chip models, lords and characters, and pushes any resulting forms onto the FormManager
 * stack. GetDelayId and GetDelayScript turn a script array into a numeric id that encodes its
 * owner and index, and back again. The rest of the class draws money amounts and floating money
 * effects, writes and reads human and script lists, plays background music and batched sound
 * effects, and provides money, date and geometry helpers.
 */
namespace main{
	using System;
	using java.io;
	using java.lang;
	using bririlin.common.cfg;
	using bririlin.unity.form;
	using bririlin.unity.graph;
	using bririlin.unity.ui;
	using bririlin.unity.util;
	using form;
	using game;
	using data;
	
public partial class AppData
{
	//------------------------------------------------------------
	// イベントを実行する
	//------------------------------------------------------------
	public SubForm ExecuteScript(int[] scr, bool popup, String args, int[] argi, int[][] script)
	{
		// A null or empty script does nothing and returns null.
		if (scr == null || scr.Length == 0)
		{
			return null;
		}

		SubForm form = null;
		int id = scr[0];
		// Argument substitution below writes into scr, so it works on a copy and the caller's
		// script array stays unchanged.
		int[] tmp = new int[scr.Length];
		JSystem.Arraycopy(scr, 0, tmp, 0, tmp.Length);
		scr = tmp;

		for (int i = 1; i < scr.Length; i++)
		{
			// Values from int.MinValue to int.MinValue + 99 are references into argi, so
			// int.MinValue + 3 is replaced by argi[3]. Index 0, the action code, is never
			// substituted.
			if (scr[i] <= int.MinValue + 99)
			{
				if (Config.DEBUG)
				{
					if (argi == null)
					{
						Dialog dialog = new Dialog(0, "ｴﾗｰ");
						dialog.SetText("スクリプトの実行に失敗しました。整数引数への参照が null です。");
						dialog.Show();
					}
					else if (argi.Length <= scr[i] - int.MinValue)
					{
						Dialog dialog = new Dialog(0, "ｴﾗｰ");
						dialog.SetText("スクリプトの実行に失敗しました。整数引数への参照番号が範囲外です。" + (scr[i] - int.MinValue) + "/" + argi.Length);
						dialog.Show();
					}
				}
				// The debug dialogs above only report a bad reference; this lookup still runs
				// afterwards.
				scr[i] = argi[scr[i] - int.MinValue];
			}
		}

		// 指示コードチェック
		switch (id)
		{
			// scr[1] is a signed amount and scr[2] is an optional report category, defaulting to
			// 7. For example, {0, -500} calls SubMoney(500, 7).
			case 0:
				// お金を入手
				{
					int report = 7;
					if (2 < scr.Length)
					{
						report = scr[2];
					}
					
					if (scr[1] < 0)
					{
						SubMoney(-scr[1], report);
					}
					else
					{
						AddMoney(scr[1], report);
					}
				}
				break;
				
			case 1:
				// イベント発生
				form = ExecEvent(scr[1], args, argi);
				break;
				
			// Each entry from index 2 on is a string-table index. Its text is translated, stripped
			// of '#', filled from args, and the pieces are joined with tabs to replace args. For
			// example, {2, 5, 10, 11} passes text10 + "\t" + text11 to the talk form.
			case 2:
				// 会話メッセージ表示
				if (scr.Length > 2)
				{
					String ta = "";
					for (int i = 2; i < scr.Length; i++)
					{
						if (i != 2)
						{
							ta += "\t";
						}
						String tb = EventData.stringTable_[scr[i]];
						tb = Language.TranslateText(tb, true);
						tb = StringUtil.Replace(tb, "#", "");
						tb = StringUtil.Replace(tb, args);
						ta += tb;
					}
					args = ta;
				}
			
				form = SubForm.MakeTalkForm(scr[1], args);
				Push(form);
				break;

			// The notice dialog is pushed before the news form built from scr[1].
			case 3:
				// 新聞表示
				Push(SubForm.MakeDialog("いろは日報最新号<br>が届きました"));
				form = SubForm.MakeNews(scr[1], args);
				Push(form);
				break;
			
			// Builds args like case 2 but without translation or '#' removal, then shows the event
			// message eventMsgs_[scr[1]].
			case 4:
				// イベントメッセージ表示
				if (scr.Length > 2)
				{
					String ta = "";
					for (int i = 2; i < scr.Length; i++)
					{
						if (i != 2)
						{
							ta += "\t";
						}
						String tb = EventData.stringTable_[scr[i]];
						ta += StringUtil.Replace(tb, args);
					}
					args = ta;
				}

				form = SubForm.MakeEvent(eventMsgs_[scr[1]], args);
				Push(form);
				break;
			
			case 6:
				// nullになっている表示を待つ
				form = SubForm.MakeWait(scr[1]);
				if (2 < scr.Length && scr[2] == 1)
				{
					form.waitArg_ = 1;
				}
				Push(form);
				break;

			// Flags live as bits of save_.ints[11]. scr[1] is a mask, so 4 sets bit 2 and case 8
			// clears the same bits.
			case 7:
				// 特徴フラグのセット
				save_.ints[11] |= scr[1];
				break;

			case 8:
				// 特徴フラグのリセット
				save_.ints[11] = BitUtil.Off(save_.ints[11], scr[1]);
				break;

			// Marks the item found if still in state 0, then adds scr[2] (default 1). Category 8
			// items add the count to the chip model named by purchaseScript_[0][1]; categories 1
			// to 4 add it to stock_. Any other category is only marked found.
			case 9:
			{
				// 商品を手に入れた状態にする。
				if (itemData_[scr[1]].state_ == 0)
				{
					itemData_[scr[1]].Find();
				}
				
				int num = 1;
				if (2 < scr.Length)
				{
					num = scr[2];
				}
				
				int category = itemData_[scr[1]].category_;
				if (category == 8)
				{
					int[][] purchaseScript = itemData_[scr[1]].purchaseScript_;
					ChipModel chipModel = chipModels_[purchaseScript[0][1]];
					if (chipModel.state_ == 0)
					{
						form = new SubForm(SubForm.TYPE_CHIP);
						form.chipModel_ = chipModel;
						Push(form);
						chipModel.ChangeState(1);
					}
					chipModel.haveNum_ += num;
				}
				else if (category == 3 || category == 1 || category == 2 || category == 4)
				{
					// 装着用アクセサリの場合、所持ストックを増減させる
					itemData_[scr[1]].stock_ += num;
				}
				break;
			}
			
			case 22:
				// 商品を発見状態にする。
				if (itemData_[scr[1]].state_ == 0)
				{
					itemData_[scr[1]].Find();
				}
				break;
			
			case 10:
				// キャラクターを酒場・一階広場に追加する
				characters_[scr[1]].Find();
				break;
			
			// Adds the count first; a chip model still in state 0 also shows the chip form once
			// and moves to state 1.
			case 11:
			{
				// CHIPを作成可能状態にする
				ChipModel chipModel = chipModels_[scr[1]];
				int num = 1;
				if (2 < scr.Length)
				{
					num = scr[2];
				}
				chipModel.haveNum_ += num;
				
				if (chipModel.state_ == 0)
				{
					form = new SubForm(SubForm.TYPE_CHIP);
					form.chipModel_ = chipModel;
					Push(form);
					chipModel.ChangeState(1);
				}

				break;
			}
			
			case 13:
				break;

			case 14:
				frmGame_.StartCapture(territoryData_[scr[1]]);
				break;
			
			case 16:
				itemData_[scr[1]].Find();
				break;

			// scr[1] is a soldier type. Sets its flags at save_.ints[28 + type] and [42 + type]
			// and raises its soldier addition by 10. Event 170 runs only if it has never run.
			case 17:
				// スキルチップが手に入り、兵力が増える
				save_.ints[28+scr[1]] = 1;
				lordGeneral_.soldierAddition_[scr[1]] += 10;
				lordGeneral_.UpdateSoldierRatio();
				save_.ints[42+scr[1]] = 1;
				if (!apdat_.CheckAlreadyEvent(170))
				{
					ExecEvent(170, LordData.SOLDIERTYPENAMES_LONG[scr[1]]);
				}
				break;
			
			// With more than two entries, scr[1] is added to save_.ints[33]; otherwise it grows by
			// one. The first-ticket event then runs only once.
			case 18:
				if (2 < scr.Length)
				{
					save_.ints[33] += scr[1];
				}
				else
				{
					save_.ints[33]++;
				}
				if (!CheckAlreadyEvent(EVENT_FIRST_TERRITORY_TICKET1))
				{
					apdat_.ExecEvent(EVENT_FIRST_TERRITORY_TICKET1);
				}
				break;

			case 19:
				if (1 < scr.Length)
				{
					save_.ints[34] += scr[1];
				}
				else
				{
					save_.ints[34]++;
				}
				ExecEvent(147, JString.ValueOf(scr[1]));
				break;
			
			case 20:
				// チップ製造のバリエーション数を増やします。
				technology_[scr[1]]++;
				break;
			
			case 21:
				// 領主画面を開きます。
				frmGame_.openLord_ = lordData_[scr[1]];
				frmGame_.ChangeState(FrmGame.STATE_LORD);
				break;
			
			// scr[2] may be negative. The popup is shown only for gains, and scr[3] == 1 also runs
			// event 166 with the type name.
			case 23:
				// チップ兵力変更
				lordGeneral_.soldierAddition_[scr[1]] += scr[2];
				if (scr[2] > 0)
				{
					AddPopupMessage(0, MyFormBase.LT("<co=0,0,200><0></co>の兵力が <co=0,0,200>+<1></co> アップ", LordData.SOLDIERTYPENAMES_LONG[scr[1]] + "\t" + scr[2]));
					if (3 < scr.Length && scr[3] == 1)
					{
						ExecEvent(166, LordData.SOLDIERTYPENAMES_LONG[scr[1]]);
					}
				}

				break;
				
			// Every action-21 entry in event scr[1]'s script names a lord. That lord stores the
			// current conquest total and gets power_ from Graph.Easing over its powerDefine_
			// values, at the total minus one.
			case 24:
				// 領主が確認済み状態にする
				EventData eventData = eventData_[scr[1]];
				for (int i = 0; i < eventData.execsScript_.Length; i++)
				{
					if (eventData.execsScript_[i][0] == 21)
					{
						LordData lordData = apdat_.lordData_[eventData.execsScript_[i][1]];
						lordData.findedConquest_ = GetConquestTotal();
						int nextNeed = lordData.findedConquest_ - 1;
						lordData.power_ = Graph.Easing(lordData.powerDefine_[0], lordData.powerDefine_[1], lordData.powerDefine_[2], nextNeed, lordData.powerDefine_[3]);
					}
				}
				lordEvents_.AddElement(new JInteger(eventData.id_));
				break;
			

			// 特殊会話実行
			case 25:
				// The thousands part of the id picks the owner kind and the remainder picks the
				// index. For example, characters_[7].employScript_ gives 2007, which selects
				// character 7's employ talk. If no owner is found, the id is -1: evI is 0, nothing
				// matches, and only a log line results.
				int delayId = GetDelayId(script);
				int id2 = delayId % 1000;
				int evI = delayId / 1000 * 1000;
				int scrI = 1;
				String scrS = null;

				String[] scrSs = null;
				int scrType = -1;
				int execType = 0;
				if (evI == 1000)
				{
					execType = characters_[id2].specialExecTalkType_;
					scrSs = characters_[id2].specialExecTalkText_;
				}
				if (evI == 2000)
				{
					execType = characters_[id2].specialEmployTalkType_;
					scrSs = characters_[id2].specialEmployTalkText_;
				}
				if (evI == 3000)
				{
					execType = characters_[id2].specialComeTalkType_;
					scrSs = characters_[id2].specialComeTalkText_;
				}
				if (evI == 10000)
				{
					scrType = lordData_[id2].specialTalkChara_[0];
					execType = lordData_[id2].specialTalkType_[0];
					scrSs = lordData_[id2].specialTalkText_[0];
				}
				if (evI == 12000)
				{
					scrType = lordData_[id2].specialTalkChara_[1];
					execType = lordData_[id2].specialTalkType_[1];
					scrSs = lordData_[id2].specialTalkText_[1];
				}
				if (evI == 13000)
				{
					scrType = lordData_[id2].specialTalkChara_[2];
					execType = lordData_[id2].specialTalkType_[2];
					scrSs = lordData_[id2].specialTalkText_[2];
				}

				// Entries from index 1 on are string-table indices joined by tabs into args, as in
				// case 4.
				if (scr.Length > scrI)
				{
					String ta = "";
					for (int i = scrI; i < scr.Length; i++)
					{
						if (i != scrI)
						{
							ta += "\t";
						}
						String tb = EventData.stringTable_[scr[i]];
						ta += StringUtil.Replace(tb, args);
					}
					args = ta;
				}
			
				if (scrS != null)
				{
					form = SubForm.MakeTalkForm(scrS, args);
				}
				else if (scrSs != null)
				{
					form = SubForm.MakeTalkForm(scrType, execType, scrSs, args);
				}
				else
				{
					if (Config.PRINT)
					{
						Log.Info("特殊会話の実行に失敗:" + delayId + " が見つからない");
					}
				}
				if (form != null)
				{
					Push(form);
				}
				break;
			
			// scr[1] == 0 asks with dialog id 44; scr[1] == 1 switches to the shogunate state. In
			// debug builds that switch also needs map_.mcViewLeft_ >= 3.
			case 26:
				// 幕府
				if (scr[1] == 0)
				{
					Push(form = SubForm.MakeDialog(44, "幕府に協力しますか？", MyFormBase.LT("はい") + "\t" + MyFormBase.LT("いいよ")));
				}
				if (scr[1] == 1)
				{
					if (Config.DEBUG)
					{
						if (apdat_.map_.mcViewLeft_ >= 3)
						{
							frmGame_.ChangeState(FrmGame.STATE_SHOGUNATE);
						}
					}
					else
					{
						frmGame_.ChangeState(FrmGame.STATE_SHOGUNATE);
					}
				}
				break;
		}
		
		return form;
	}
	
	//------------------------------------------------------------
	// 条件サブルーチン
	//------------------------------------------------------------
	public bool CheckTermScript(int[][] terms)
	{
		// Every row must pass, and the loop stops at the first failure. An empty array passes.
		bool ok = true;
		for (int i = 0; i < terms.Length; i++)
		{
			ok = CheckTermScript(terms[i]);
			if (!ok)
			{
				break;
			}
		}
		return ok;
	}
	
	/// <summary>
	/// Layout: terms[0] == 1 negates the result, terms[1] is the condition type, then come any ids
	/// the type consumes (advancing j), then an optional inclusive minimum and maximum for tmp.
	/// </summary>
	public bool CheckTermScript(int[] terms)
	{
		long tmp = 0;
		int type = terms[1];
		int j = 2;

		bool ok = true;

		switch (type)
		{
			// Type 0 always fails, so with negation it always passes.
			case 0:
				ok = false;
				break;

			case 1:
				// 所持金
				tmp = save_.lngs[0];
				break;

			case 2:
				// 発生済み
				ok = CheckAlreadyEvent(terms[j++]);
				break;

			case 3:
				// Types 3 to 5 add one to the stored counters before the range check.
				tmp = save_.ints[5] + 1;
				break;

			case 4:
				tmp = save_.ints[6] + 1;
				break;

			case 5:
				tmp = save_.ints[7] + 1;
				break;

			case 6:
				ok = (characters_[terms[j++]].state_ == 1);
				break;
			
			case 7:
				ChipModel chipModel = chipModels_[terms[j++]];
				// When a range follows, tmp counts the chip. With flag 128 set it is haveNum_ plus
				// that model's placed entries on the map; otherwise it is 1 if the chip is in
				// state 1. With no range, the result only asks whether the chip is in state 1.
				if (j < terms.Length)
				{
					if (chipModel.Check(128))
					{
						tmp = chipModel.haveNum_ + map_.modelTable_[chipModel.id_].Size();
					}
					else if (chipModel.state_ == 1)
					{
						tmp = 1;
					}
				}
				else
				{
					ok = (chipModel.state_ == 1);
				}
				break;
			
			case 8:
				LordData lordData = lordData_[terms[j++]];
				ok = (lordData.state_ == 2);
				break;

			case 11:
				// 領地を征服した数
				tmp = GetConquestTotal();
				break;

			case 12:
				// 商品生産数
				tmp += apdat_.itemData_[terms[j++]].goodsMakes_;
				break;
			
			case 13:
				// 商品販売数
				tmp += apdat_.itemData_[terms[j++]].goodsSales_;
				break;
			
			case 14:
				// チップのバリエーション
				tmp = technology_[terms[j++]];
				break;
			
			case 15:
				ok = (itemData_[terms[j++]].state_ == 3);
				break;

			case 16:
				// スキルチップを入手しているかどうか
				ok = (save_.ints[28 + terms[j++]] == 1);
				break;
			
			case 17:
				// 征服済みの領主の数
				for (int i2 = 0; i2 < lordData_.Length; i2++)
				{
					lordData = lordData_[i2];
					if (lordData.type_ == 2 ||
						lordData.type_ == 4)
					{
						if (lordData.state_ == 2)
						{
							tmp++;
						}
					}
				}
				break;
			
			case 18:
				break;
		}

		// For example, {0, 1, 1000, 5000} passes when money is from 1000 to 5000. {0, 1, 1000} has
		// no upper bound. {1, 2, 30} passes only while event 30 has not happened.
		if (ok && j < terms.Length)
		{
			ok = (terms[j] <= tmp && (terms.Length <= j + 1 || !(tmp > terms[j + 1])));
		}
	
		if (terms[0] == 1)
		{
			ok = !ok;
		}

		if (!ok)
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Matches by array identity, not contents, and returns the first owner in this fixed order.
	/// The thousands part encodes the owner field and the remainder the index, so an index must
	/// stay below 1000 to round-trip. Returns -1 when nothing matches.
	/// </summary>
	public int GetDelayId(int[][] script)
	{
		for (int i = 0; i < eventData_.Length; i++)
		{
			if (eventData_[i] != null && script == eventData_[i].execsScript_)
			{
				return 0000 + i;
			}
		}
		for (int i = 0; i < characters_.Length; i++)
		{
			if (characters_[i] != null && script == characters_[i].execsScript_)
			{
				return 1000 + i;
			}
			if (characters_[i] != null && script == characters_[i].employScript_)
			{
				return 2000 + i;
			}
			if (characters_[i] != null && script == characters_[i].comeScript_)
			{
				return 3000 + i;
			}
		}
		for (int i = 0; i < itemData_.Length; i++)
		{
			if (itemData_[i] != null && script == itemData_[i].execsScript_)
			{
				return 4000 + i;
			}
			if (itemData_[i] != null && script == itemData_[i].findsScript_)
			{
				return 5000 + i;
			}
			if (itemData_[i] != null && script == itemData_[i].purchaseScript_)
			{
				return 6000 + i;
			}
			if (itemData_[i] != null && script == itemData_[i].labScript_)
			{
				return 7000 + i;
			}
		}
		for (int i = 0; i < territoryData_.Length; i++)
		{
			if (territoryData_[i] != null && script == territoryData_[i].execsScript_)
			{
				return 8000 + i;
			}
			if (territoryData_[i] != null && script == territoryData_[i].findsScript_)
			{
				return 9000 + i;
			}
		}
		for (int i = 0; i < lordData_.Length; i++)
		{
			if (lordData_[i] != null && script == lordData_[i].execsScript_)
			{
				return 10000 + i;
			}
			if (lordData_[i] != null && script == lordData_[i].findsScript_)
			{
				return 11000 + i;
			}
			if (lordData_[i] != null && script == lordData_[i].winScript_)
			{
				return 12000 + i;
			}
			if (lordData_[i] != null && script == lordData_[i].loseScript_)
			{
				return 13000 + i;
			}
		}
		for (int i = 0; i < imperialData_.Length; i++)
		{
			if (imperialData_[i] != null && script == imperialData_[i].battleScript_)
			{
				return 14000 + i;
			}
			if (imperialData_[i] != null && script == imperialData_[i].winScript_)
			{
				return 15000 + i;
			}
		}
		if (Config.PRINT)
		{
			Log.Info("getDelayId:-1");
		}
		return -1;
	}

	/// <summary>
	/// The inverse of GetDelayId: for example, 12003 gives lordData_[3].winScript_. An unknown
	/// thousands value gives null.
	/// </summary>
	public int[][] GetDelayScript(int delayId)
	{
		int id = delayId % 1000;
		int evI = delayId / 1000 * 1000;
		if (evI == 0)
		{
			// イベントのスクリプト
			return eventData_[id].execsScript_;
		}
		if (evI == 1000)
		{
			return characters_[id].execsScript_;
		}
		if (evI == 2000)
		{
			return characters_[id].employScript_;
		}
		if (evI == 3000)
		{
			return characters_[id].comeScript_;
		}
		if (evI == 4000)
		{
			return itemData_[id].execsScript_;
		}
		if (evI == 5000)
		{
			return itemData_[id].findsScript_;
		}
		if (evI == 6000)
		{
			return itemData_[id].purchaseScript_;
		}
		if (evI == 7000)
		{
			return itemData_[id].labScript_;
		}
		if (evI == 8000)
		{
			return territoryData_[id].execsScript_;
		}
		if (evI == 9000)
		{
			return territoryData_[id].findsScript_;
		}
		if (evI == 10000)
		{
			return lordData_[id].execsScript_;
		}
		if (evI == 11000)
		{
			return lordData_[id].findsScript_;
		}
		if (evI == 12000)
		{
			return lordData_[id].winScript_;
		}
		if (evI == 13000)
		{
			return lordData_[id].loseScript_;
		}
		if (evI == 14000)
		{
			return imperialData_[id].battleScript_;
		}
		if (evI == 15000)
		{
			return imperialData_[id].winScript_;
		}
		
		return null;
	}

	/// <summary>
	/// Pushes the form above the current form and returns the manager's result.
	/// </summary>
	public bool Push(FormBase form)
	{
		FormManager fm = FormManager.GetInstance();
		return fm.Push(fm.GetCurrentForm(), form);
	}

	
	public void AddEffectSurplus(int xi, int yi, int x, int y, int value)
	{
		// Effect record: {type 0, xi, yi, x, y, timer, value}. DrawEffect reads x, y, timer and
		// value; UpdateEffect advances the timer.
		effect_.AddElement(new int[]{0, xi, yi, x, y, 0, value});
	}
	
	public void DrawMoney(Graphics g, int x, int y, int value)
	{
		// Defaults are anchor 17, sprite set 35 and a yen mark.
		DrawMoney(g, x, y, value, 17, 35);
	}
	
	public int DrawMoney(Graphics g, int x, int y, int value, int anchor)
	{
		return DrawMoney(g, x, y, value, anchor, 35);
	}
	
	public int DrawMoney(Graphics g, int x, int y, int value, int anchor, int seb)
	{
		return DrawMoney(g, x, y, value, anchor, seb, true);
	}
	
	public int DrawMoney(Graphics g, int x, int y, int value, int anchor, int seb, bool yenMark)
	{
		// Only for sprite set 35 and positive values. print000 becomes the last i for which value
		// divides by each of 100 through 10^(i+2). For 5000 it is 1, so revise = 3 + 1 = 4 drops
		// "000" and one comma from "5,000". The seb 36 frame print000 is then drawn after the "5".
		int print000 = -1;
		if (value > 0 && seb == 35)
		{
			int t = 100;
			for (int i = 0; i < 7; i++)
			{
				if (value % t == 0)
				{
					print000 = i;
				}
				else
				{
					break;
				}
				t *= 10;
			}
		}
		int revise = 0;
		if (print000 != -1)
		{
			revise = print000 + 2 + (print000 + 2) / 3;
		}
		int width = 0;
		if (yenMark)
		{
			width = 9;
		}
		int cnt = 0;
		int cur = 0;
		int tmp = value;
		// Builds the digits right to left with a comma after every third digit, then reverses
		// them. A value of 0 produces no digits.
		while (tmp != 0)
		{
			if (cnt > 0 && cnt % 3 == 0)
			{
				drawMoney_tmp1[cur++] = ','; // カンマ
			}
			drawMoney_tmp1[cur] = '0' + tmp % 10;
			tmp /= 10;
			cnt++;
			cur++;
		}
		for (int i = 0; i < cur; i++)
		{
			drawMoney_tmp2[i] = drawMoney_tmp1[cur - i - 1];
		}
		
		// Width counts 8 per digit plus 9 for the yen mark. Commas add none because they are drawn
		// overlapping the next digit.
		width += cnt * 8;
		
		// Anchor bit 2 centres and bit 4 right-aligns horizontally; bit 32 raises the text 5
		// pixels and bit 64 raises it 10.
		if ((anchor & 2) != 0)
		{
			x -= width / 2;
		}
		else if ((anchor & 4) != 0)
		{
			x -= width;
		}

		if ((anchor & 32) != 0)
		{
			y -= 5;
		}
		else if ((anchor & 64) != 0)
		{
			y -= 10;
		}
		
		cur -= revise;
		
		if (yenMark)
		{
			resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, 11);
			x += 11;
		}
		
		int ax = x;
		
		bool useComma = false;
		
		for (int i = 0; i < cur; i++)
		{
			char c = (char)drawMoney_tmp2[i];
			// A comma is not given a cell of its own: frame 10 is drawn 2 pixels left of the
			// following digit.
			if (c == ',')
			{
				useComma = true;
				continue;
			}
			resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, c - '0');
			if (useComma)
			{
				resCom_.seb[seb].DrawFrame(g, x - 2, y, resCom_.img, 10);
				useComma = false;
			}
			x += 8;
		}
		
		if (print000 != -1)
		{
			resCom_.seb[36].DrawFrame(g, x, y, resCom_.img, print000);
		}

		// Returns the x where the first digit starts, after anchoring and the yen mark, so callers
		// can draw beside the number.
		return ax;
	}
	
	public void DrawEffect(Graphics g, int camX, int camY)
	{
		for (int i = 0; i < effect_.elementCount; i++)
		{
			int[] a = (int[])effect_.elementData[i];
			int type = a[0];
			if (type == 0)
			{
				// The rise comes from Graph.Easing of the timer. The number is centred (anchor 2),
				// and a four-frame icon, changing every 3 ticks, sits 8 pixels left of its first
				// digit.
				int ay = a[4] - Graph.Easing(2, 10, 4, a[5], 100) - 2 - camY;
				int po = DrawMoney(g, a[3] - camX, ay, a[6], 2);
				resCom_.DrawSeb(g, po - 8, ay - 1, RESCOM_SEB_NUM5_MONEY, a[5] / 3 % 4);
			}
		}
	}
	
	public void UpdateEffect()
	{
		// Walks backwards so RemoveElementAt does not skip the next record. Type 0 records are
		// removed once the timer passes 20.
		for (int i = effect_.elementCount - 1; i >= 0; i--)
		{
			int[] a = (int[])effect_.elementData[i];
			int type = a[0];
			a[5]++; // 毎回加算されるタイマーとして使う
			if (type == 0)
			{
				if (a[5] > 20)
				{
					effect_.RemoveElementAt(i);
				}
			}
		}
	}
	
	public void SerializeHumans(OutputStream os, FastVector humans)
	{
		// -1 marks a null list, so DeserializeHumans returns null rather than an empty list.
		if (humans == null)
		{
			StreamUtil.WriteInt(os, -1);
			return;
		}
		StreamUtil.WriteInt(os, humans.elementCount);
		for (int i = 0; i < humans.elementCount; i++)
		{
			Human human = (Human)humans.elementData[i];
			human.Serialize(os);
		}
	}

	public FastVector DeserializeHumans(InputStream input)
	{
		int humansCount = StreamUtil.ReadInt(input);
		if (humansCount == -1)
		{
			return null;
		}
		// All Human objects are created before any is read. Each Deserialize then consumes its
		// record in the order Serialize wrote them.
		FastVector humans = new FastVector();
		for (int i = 0; i < humansCount; i++)
		{
			Human human = new Human();
			humans.AddElement(human);
		}
		for (int i = 0; i < humans.elementCount; i++)
		{
			Human human = (Human)humans.elementData[i];
			human.Deserialize(input);
		}
		return humans;
	}

	public void SerializeScripts(OutputStream os, FastVector scripts)
	{
		// Format: the script count, then for each script its length followed by its values.
		// DeserializeScripts reads them back in the same order.
		StreamUtil.WriteInt(os, scripts.elementCount);
		for (int i = 0; i < scripts.elementCount; i++)
		{
			int[] script = (int[])scripts.elementData[i];
			StreamUtil.WriteInt(os, script.Length);
			for (int j = 0; j < script.Length; j++)
			{
				StreamUtil.WriteInt(os, script[j]);
			}
		}
	}

	public FastVector DeserializeScripts(InputStream input)
	{
		FastVector scripts = new FastVector();
		int num = StreamUtil.ReadInt(input);
		for (int i = 0; i < num; i++)
		{
			int[] script = new int[StreamUtil.ReadInt(input)];
			for (int j = 0; j < script.Length; j++)
			{
				script[j] = StreamUtil.ReadInt(input);
			}
			scripts.AddElement(script);
		}
		return scripts;
	}
	
	public int GetSeason(int month)
	{
		// month is zero-based, so the shifted value runs 1 to 12. Months 3-5 give 0, 6-8 give 1,
		// 9-11 give 2, and 12, 1 and 2 give 3; for example, month 11 gives 3.
		month++;
		if (3 <= month && month <= 5)
		{
			return 0;
		}
		if (6 <= month && month <= 8)
		{
			return 1;
		}
		if (9 <= month && month <= 11)
		{
			return 2;
		}
		return 3;
	}
	
	public void PlayBgm(int bgm)
	{
		// -1 stops every BGM track whose state is 2.
		if (bgm == -1)
		{
			// BGM停止
			for (int i = 0; i < BGM.Length; i++)
			{
				if (resSound_.sound[BGM[i]].GetState() == 2)
				{
					resSound_.sound[BGM[i]].Stop();
				}
			}
			return;
		}
		
		// A track already in state 2 is left running rather than restarted. Otherwise the other
		// tracks in state 2 are stopped before it plays.
		if (resSound_.sound[bgm].GetState() != 2)
		{
			for (int i = 0; i < BGM.Length; i++)
			{
				if (resSound_.sound[BGM[i]].GetState() == 2)
				{
					resSound_.sound[BGM[i]].Stop();
				}
			}
			
			SoundPlayer player = SoundPlayer.GetInstance();
			player.Play(resSound_.sound[bgm]);
		}
	}
	
	public void PlaySe(int se)
	{
		// Records request order: later requests get higher values, and a repeated request keeps
		// its latest position. PlaySeFinal consumes the table.
		playSeTable_[se] = 1 + playSeCount_++;
	}

	public void PlaySeFinal()
	{
		if (playSeFinal_table == null)
		{
			playSeFinal_table = new int[playSeTable_.Length];
		}
		int[] table = playSeFinal_table;
		long time = JSystem.CurrentTimeMillis();
		int cur = 0;
		for (int i = 0; i < playSeTable_.Length; i++)
		{
			if (playSeTable_[i] == 0)
			{
				continue;
			}
			// A sound played within the last 150 ms is dropped from this batch.
			if (time - playSeTime_[i] <= 150)
			{
				playSeTable_[i] = 0;
				continue;
			}
			table[cur] = i;
			cur++;
		}
		
		if (cur == 0)
		{
			return;
		}
		
		SoundPlayer player = SoundPlayer.GetInstance();
		
		// この辺の音をまとめて雑音に鳴る前にソートしてみる
		for (int i = 0; i < cur - 1; i++)
		{
			for (int j = cur - 1; j > i; j--)
			{
				if (playSeTable_[table[j - 1]] > playSeTable_[table[j]])
				{
					ArrayChange(table, j - 1, j);
				}
			}
		}
		
		// After sorting by request order, only the last entry, the most recently requested sound,
		// plays. For example, requests 5 then 2 play only 2; every other request is cleared with
		// the table below.
		int lim = ClampMin(cur - 1, 0);

		for (int i = lim; i < cur; i++)
		{
			playSeTime_[table[i]] = time;
			player.Play(resSound_.sound[table[i]]);
		}

		 playSeCount_ = 0;
		 ArrayInit(playSeTable_, 0);
	}
	
	public void PlayJingle(int jingle)
	{
		// The jingle is handed to Main with 20 and also queued through PlaySe.
		Main.SetJingle(resSound_.sound[jingle], 20);
		PlaySe(jingle);
	}

	
	public int[] GetCrossPoint(int x1, int y1, int x2, int y2, bool side)
	{
		// Both points go to top-view coordinates. The result is the corner that takes x from one
		// point and y from the other, mapped back to isometric view. side true gives (x2, y1) in
		// top view. The returned array is shared and overwritten by the next call.
		int x3 = TransformTopViewX(x1, y1);
		int y3 = TransformTopViewY(x1, y1);
		int x4 = TransformTopViewX(x2, y2);
		int y4 = TransformTopViewY(x2, y2);
		if (side)
		{
			crossPointTmp_[0] = TransformIsometricViewX(x4, y3);
			crossPointTmp_[1] = TransformIsometricViewY(x4, y3);
		}
		else
		{
			crossPointTmp_[0] = TransformIsometricViewX(x3, y4);
			crossPointTmp_[1] = TransformIsometricViewY(x3, y4);
		}
		return crossPointTmp_;
	}
	
	public int[][] GetCrossPoint(int x1, int y1, int x2, int y2)
	{
		int x3 = TransformTopViewX(x1, y1);
		int y3 = TransformTopViewY(x1, y1);
		int x4 = TransformTopViewX(x2, y2);
		int y4 = TransformTopViewY(x2, y2);
		// Returns both corners in one shared two-row array.
		crossPoint2Tmp_[0][0] = TransformIsometricViewX(x4, y3);
		crossPoint2Tmp_[0][1] = TransformIsometricViewY(x4, y3);
		crossPoint2Tmp_[1][0] = TransformIsometricViewX(x3, y4);
		crossPoint2Tmp_[1][1] = TransformIsometricViewY(x3, y4);
		return crossPoint2Tmp_;
	}
	
	public int DateToTime(int year, int month, int day, int time)
	{
		// The result is in seconds plus time, so it overflows int past about 24855 days, roughly
		// 73 years in this calendar.
		return DateToDays(year, month, day) * 24 * 60 * 60 + time;
	}
	
	public int DateToDays(int year, int month, int week)
	{
		// The calendar has 28-day months and 336-day years, and the third argument counts 7-day
		// units. For example, (1, 2, 3) gives 336 + 56 + 21 = 413.
		return year * 336 + month * 28 + week * 7;
	}

	public long AddMoney(int add)
	{
		return AddMoney(add, 7);
	}

	public long AddMoney(int add, int report)
	{
		// A report of -1 skips the report entry.
		if (report != -1)
		{
			apdat_.AddReport(0, report, add);
		}
		
		save_.lngs[0] = Clamp(save_.lngs[0] + add, long.MinValue, long.MaxValue);
		
		// While save_.ints[14] is 0, a balance above the stored record updates sysSave_ with this
		// save's name string and the new amount.
		if (save_.ints[14] == 0 && save_.lngs[0] > sysSave_.lngs[2])
		{
			sysSave_.strs[1] = save_.strs[0];
			sysSave_.lngs[2] = save_.lngs[0];
		}
		
		FormManager manager = FormManager.GetInstance();
		// When the game form is not on top, its offscreens are reset and every form is redrawn, so
		// the new balance appears at once.
		if (manager.GetTopForm() != frmGame_)
		{
			frmGame_.ResetOffscreen();
			frmGame_.ResetOffscreenWorld();
			manager.DrawAllForms();
		}
		
		return save_.lngs[0];
	}
	
	public long SubMoney(int sub)
	{
		return SubMoney(sub, 7);
	}

	public long SubMoney(int sub, int report)
	{
		if (report != -1)
		{
			// Same as AddMoney, but the report uses kind 1 and no record is kept.
			apdat_.AddReport(1, report, sub);
		}
		save_.lngs[0] = Clamp(save_.lngs[0] - sub, long.MinValue, long.MaxValue);
		
		FormManager manager = FormManager.GetInstance();
		if (manager.GetTopForm() != frmGame_)
		{
			frmGame_.ResetOffscreen();
			frmGame_.ResetOffscreenWorld();
			manager.DrawAllForms();
		}
		
		return save_.lngs[0];
	}
	

		
	public int[] RotatePoint(int x, int y, int dir)
	{
		// Quarter turns: dir 1 maps (x, y) to (-y, x). A dir outside 0 to 3 leaves the shared
		// array holding its previous values.
		if (dir == 0)
		{
			rotatePoint_tmp[0] = x;
			rotatePoint_tmp[1] = y;
		}
		else if (dir == 1)
		{
			rotatePoint_tmp[0] = - y;
			rotatePoint_tmp[1] = x;
		}
		else if (dir == 2)
		{
			rotatePoint_tmp[0] = - x;
			rotatePoint_tmp[1] = - y;
		}
		else if (dir == 3)
		{
			rotatePoint_tmp[0] = y;
			rotatePoint_tmp[1] = - x;
		}

		return rotatePoint_tmp;
	}
	
	public float[] RotatePoint(float x, float y, int dir)
	{
		if (dir == 0)
		{
			rotatePointF_tmp[0] = x;
			rotatePointF_tmp[1] = y;
		}
		else if (dir == 1)
		{
			rotatePointF_tmp[0] = - y;
			rotatePointF_tmp[1] = x;
		}
		else if (dir == 2)
		{
			rotatePointF_tmp[0] = - x;
			rotatePointF_tmp[1] = - y;
		}
		else if (dir == 3)
		{
			rotatePointF_tmp[0] = y;
			rotatePointF_tmp[1] = - x;
		}

		return rotatePointF_tmp;
	}
	
	public int[] RotateCellPoint(int x, int y, int dir)
	{
		// Scales y up, rotates, wraps negative results by adding about 59, then scales y back down
		// and rounds. For example, dir 0 with (3, 4) gives 8.428 × 0.474 ≈ 3.995, which rounds to
		// 4.
		float[] p = RotatePoint(x * 1f, y * 2.107f, dir);
		if (p[0] < 0)
		{
			p[0] += 59f;
		}
		if (p[1] < 0)
		{
			p[1] += 58.996f;
		}
		p[1] *= 0.474f;
		rotateCellPoint_tmp[0] = (int)(p[0] + 0.5f);
		rotateCellPoint_tmp[1] = (int)(p[1] + 0.5f);

		return rotateCellPoint_tmp;
	}

	
	public bool RemoveAllMenuForms()
	{
		FormManager manager = FormManager.GetInstance();
		int end = manager.GetFormsNum();
		// Walks from the top down, so popping a form does not shift the indices still to be
		// visited. Only forms with id 5 are treated as SubForm, and only menu ones are popped. The
		// method always returns true.
		for (int i = end - 1; i >= 0; i--)
		{
			FormBase form = manager.GetForm(i);
			if (form.GetId() != 5)
			{
				continue;
			}

			SubForm sub = (SubForm)form;
			if (sub.IsMenu())
			{
				manager.Pop(sub);
			}
		}
		return true;
	}
	
}
}
