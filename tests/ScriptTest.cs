/*
 * xUnit tests of script lines run through ExecuteScript and ExecEvent on the game that GameTest
 * starts. Each line is an int array whose first entry picks the command and whose other entries
 * are its arguments. The tests cover money, events, messages and waits, feature bits, items,
 * characters, chips, technology, capture, soldiers and popups, tickets, lords, special talk, the
 * shogunate question, int placeholders, terms, and delay ids.
 */
using System;
using bririlin.common.cfg;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using form;
using game;
using java.lang;
using main;
using Xunit;

namespace tests{

public class ScriptTest : GameTest
{
	[Fact]
	public void StartDrawsGameScreenWithMoney()
	{
		apdat_.AddMoney(1234);
		String screen = Frames(1);
		Assert.Same(apdat_.frmGame_, manager_.GetTopForm());
		// 1234 is drawn as frames 1 and 2, a frame-10 mark at 21, then 3 and 4, 8 pixels apart.
		Assert.Contains("15,4 seb35:1\n23,4 seb35:2\n21,4 seb35:10\n31,4 seb35:3\n39,4 seb35:4", screen);
	}

	[Fact]
	public void MoneyCommandFilesIncomeAndExpense()
	{
		Run(0, 500);
		Run(0, -200, 3);
		Run(0, 50, -1);
		// 500 − 200 + 50 = 350. With no category, income goes under 7. A category of −1 files
		// nothing, or [0][7] would be 550. The −200 is filed as an expense of 200 under category
		// 3.
		Assert.Equal(350, apdat_.save_.lngs[0]);
		Assert.Equal(500, apdat_.report_[0][7]);
		Assert.Equal(200, apdat_.report_[1][3]);
	}

	[Fact]
	public void EventRunsItsLinesInOrder()
	{
		Event(5, new[]{0, 10}, new[]{6, 3}, new[]{6, 7});
		SubForm form = Run(1, 5);
		// Command 1 runs event 5: its money line adds 10 and both wait lines make forms. The
		// result is the last form made (7), while the first (3) is on top, so forms pushed in turn
		// show in the order made.
		Assert.True(apdat_.CheckAlreadyEvent(5));
		Assert.Equal(7, form.number_);
		Assert.Equal(3, Top().number_);
		Assert.Equal(10, apdat_.save_.lngs[0]);
	}

	[Fact]
	public void MessagesShowTheirTexts()
	{
		SubForm news = Run(3, 9);
		// The form on top has a fixed first text, and the returned form carries news number 9.
		Assert.Equal("いろは日報最新号<br>が届きました", Top().texts_[0]);
		Assert.Equal(9, news.number_);

		EventData.stringTable_ = new[]{"a#<0>", "b"};
		SubForm talk = apdat_.ExecuteScript(new[]{2, 4, 0, 1}, false, "x", null, null);
		// Command 2 is talk by speaker 4 with string-table entries 0 and 1; args "x" fills <0>,
		// and the # is gone, giving "ax" and "b".
		Assert.Equal(new[]{"ax", "b"}, talk.texts_);
		Assert.Equal(4, talk.number_);
		apdat_.eventMsgs_ = new[]{"<0>!<1>"};
		// Command 4 fills event message 0 with table entries 0 and 1 as they are: <0> becomes
		// "a#<0>" and then <1> becomes "b", and the inserted <0> is not filled again.
		Assert.Equal(new[]{"a#<0>!b"}, Run(4, 0, 0, 1).texts_);

		// The second argument sets waitArg_: 2 gives 0 and 1 gives 1.
		Assert.Equal(0, Run(6, 5, 2).waitArg_);
		Assert.Equal(1, Run(6, 5, 1).waitArg_);
	}

	[Fact]
	public void WaitFormClosesAfterItsFramesOnTop()
	{
		apdat_.Push(SubForm.MakeWait(2));
		// MakeWait(2) on the game form is still there after one frame and popped after the second.
		Frames(1);
		Assert.Equal(2, manager_.GetFormsNum());
		Frames(1);
		Assert.Equal(1, manager_.GetFormsNum());
	}

	[Fact]
	public void FeatureBitsSetAndCleared()
	{
		Run(7, 5);
		Run(7, 8);
		Run(8, 4);
		// Command 7 sets bits and 8 clears them: 5 | 8 = 13, then 13 with 4 cleared is 9.
		Assert.Equal(9, apdat_.save_.ints[11]);
	}

	[Fact]
	public void ItemsFoundStockedOrGiveChips()
	{
		apdat_.itemData_ = new[]{new ItemData{category_ = 2}, new ItemData{category_ = 8, purchaseScript_ = new[]{new[]{0, 1}}}, new ItemData{state_ = 3}, new ItemData{category_ = 5}};
		apdat_.chipModels_ = new[]{new ChipModel(), new ChipModel{id_ = 1}};
		Run(22, 2);
		Run(16, 2);
		// Commands 22 and 16 on item 2 leave its state 3 as it is.
		Assert.Equal(3, apdat_.itemData_[2].state_);
		Run(9, 0, 3);
		Run(9, 3);
		Assert.Equal(1, apdat_.itemData_[0].state_);
		Assert.Equal(3, apdat_.itemData_[0].stock_);
		// Command 9 finds an item and adds stock: item 0 gets 3, while item 3, of category 5, gets
		// none.
		Assert.Equal(0, apdat_.itemData_[3].stock_);

		SubForm notice = Run(9, 1);
		Assert.Same(apdat_.chipModels_[1], notice.chipModel_);
		Assert.Null(Run(9, 1, 2));
		// Item 1, of category 8, gives chip model 1 instead. The first grant returns a notice
		// showing it, the second returns no form, and together they leave 3 held and state 1; chip
		// 0 is untouched.
		Assert.Equal(1, apdat_.chipModels_[1].state_);
		Assert.Equal(3, apdat_.chipModels_[1].haveNum_);
		Assert.Equal(0, apdat_.chipModels_[0].haveNum_);
	}

	[Fact]
	public void CharactersChipsAndTechnology()
	{
		apdat_.characters_ = new[]{new CharacterData()};
		apdat_.chipModels_ = new[]{new ChipModel()};
		apdat_.technology_ = new int[2];
		Run(10, 0);
		Assert.Equal(1, apdat_.characters_[0].state_);
		Assert.Equal(SubForm.TYPE_CHIP, Run(11, 0, 2).type_);
		Assert.Null(Run(11, 0));
		// Command 11 on chip 0: the grant of 2 returns a TYPE_CHIP notice and the next returns
		// none, leaving 3 held and state 1.
		Assert.Equal(3, apdat_.chipModels_[0].haveNum_);
		Assert.Equal(1, apdat_.chipModels_[0].state_);
		Run(20, 1);
		Assert.Equal(new[]{0, 1}, apdat_.technology_);
	}

	[Fact]
	public void CaptureStartsOnTerritory()
	{
		apdat_.territoryData_ = new[]{new TerritoryData()};
		Run(14, 0);
		// Command 14 on territory 0 leaves the same state that FrmGame.StartCapture sets.
		Assert.Same(apdat_.territoryData_[0], apdat_.frmGame_.captureTerritory_);
		Assert.Equal(FrmGame.STATE_CAPTURE, apdat_.frmGame_.state_);
	}

	[Fact]
	public void SkillChipsAddSoldiers()
	{
		Event(170, new[]{0, 5});
		Run(17, 2);
		Run(17, 3);
		Assert.Equal(new[]{0, 0, 10, 10, 0}, apdat_.lordGeneral_.soldierAddition_);
		// Skills 2 and 3 each add 10 soldiers to their type, so each ratio is 10 × 100 / 20 = 50.
		// Event 170 runs once in all, and its money line leaves 5, not 10.
		Assert.Equal(new[]{0, 0, 50, 50, 0}, apdat_.lordGeneral_.soldierRatio_);
		Assert.Equal(1, apdat_.save_.ints[31]);
		Assert.Equal(1, apdat_.save_.ints[45]);
		Assert.Equal(5, apdat_.save_.lngs[0]);
	}

	[Fact]
	public void SoldierChangeShowsPopupAndEvent()
	{
		Event(166, new[]{0, 7});
		Run(23, 1, -2);
		Run(23, 1, 5, 0);
		Assert.False(apdat_.CheckAlreadyEvent(166));
		// Type 1 ends at −2 + 5 + 5 = 8. Only the run whose last argument is 1 runs event 166, and
		// two of the three changes leave a popup.
		Run(23, 1, 5, 1);
		Assert.Equal(8, apdat_.lordGeneral_.soldierAddition_[1]);
		Assert.True(apdat_.CheckAlreadyEvent(166));
		Assert.Equal(2, apdat_.popupMessages_.elementCount);
		// The popup names type 1 by SOLDIERTYPENAMES_LONG[1]; after 1 + 90 frames both popups have
		// passed POPUP_FRAMES and are gone.
		Assert.Contains("弓隊</co>の兵力が <co=0,0,200>+5</co>", Frames(1));
		Frames(AppData.POPUP_FRAMES);
		Assert.Equal(0, apdat_.popupMessages_.elementCount);
	}

	[Fact]
	public void TicketsCountedAndTheirEventsRun()
	{
		Event(AppData.EVENT_FIRST_TERRITORY_TICKET1, new[]{0, 1});
		Event(147, new[]{4, 0});
		apdat_.eventMsgs_ = new[]{"n<0>"};
		Run(18);
		Run(18, 4, 0);
		// save_.ints[33] counts tickets: the expected 5 is 1 for the bare line plus 4.
		// EVENT_FIRST_TERRITORY_TICKET1 runs once, so money is 1.
		Assert.Equal(5, apdat_.save_.ints[33]);
		Assert.Equal(1, apdat_.save_.lngs[0]);
		Run(19, 3);
		Assert.Equal(3, apdat_.save_.ints[34]);
		// Command 19 stores 3 in ints[34], and event 147's message "n<0>" shows "n3" on top.
		Assert.Equal("n3", Top().texts_[0]);
	}

	[Fact]
	public void LordScreenAndConfirmedLords()
	{
		apdat_.lordData_ = new[]{new LordData(), new LordData{powerDefine_ = new[]{100, 200, 1, 4}}};
		apdat_.territoryData_ = new[]{new TerritoryData{state_ = 2}, new TerritoryData(), new TerritoryData{state_ = 2}};
		Run(21, 1);
		Assert.Same(apdat_.lordData_[1], apdat_.frmGame_.openLord_);
		Assert.Equal(FrmGame.STATE_LORD, apdat_.frmGame_.state_);

		Event(30, new[]{0, 5}, new[]{21, 1});
		Run(24, 30);
		// Two territories are conquered, so lord 1, opened by event 30, gets findedConquest_ 2.
		// Its power is 125, a quarter of the way from 100 to 200 in powerDefine_. Lord 0 stays at
		// 0, and event 30 is recorded in lordEvents_ as a JInteger.
		Assert.Equal(2, apdat_.lordData_[1].findedConquest_);
		Assert.Equal(125, apdat_.lordData_[1].power_);
		Assert.Equal(0, apdat_.lordData_[0].findedConquest_);
		Assert.Equal(30, ((JInteger)apdat_.lordEvents_.elementData[0]).IntValue());
	}

	[Fact]
	public void SpecialTalkFoundThroughDelayId()
	{
		int[][] employ = {new[]{25, 0}};
		int[][] win = {new[]{25}};
		EventData.stringTable_ = new[]{"x"};
		apdat_.characters_ = new[]{null, new CharacterData{employScript_ = employ, specialEmployTalkType_ = 2, specialEmployTalkText_ = new[]{"<0>さん"}}};
		apdat_.lordData_ = new[]{new LordData{winScript_ = win}};
		apdat_.lordData_[0].specialTalkChara_[1] = 7;
		apdat_.lordData_[0].specialTalkText_[1] = new[]{"勝"};
		SubForm talk = apdat_.ExecuteScript(employ[0], false, null, null, employ);
		// Command 25 finds its owner through the script passed last. employ belongs to character
		// 1, so its special employ talk is used: type 2, with <0> filled from string-table entry
		// 0, giving "xさん".
		Assert.Equal(new[]{"xさん"}, talk.texts_);
		Assert.Equal(2, talk.talkType_);
		// win is lord 0's win script, so the speaker comes from specialTalkChara_[1], the win
		// slot: 7.
		Assert.Equal(7, apdat_.ExecuteScript(win[0], false, null, null, win).number_);
		Event(3, new[]{25});
		// Event 3 owns no special talk, so its command 25 line makes no form and ExecEvent returns
		// null.
		Assert.Null(apdat_.ExecEvent(3));
		Assert.Equal(3, manager_.GetFormsNum());
	}

	[Fact]
	public void ShogunateQuestionAndState()
	{
		SubForm dialog = Run(26, 0);
		Assert.Equal(44, dialog.number_);
		// Command 26 with 0 asks the question as dialog 44, with the question first and the two
		// choices after it; with 1 it sets STATE_SHOGUNATE.
		Assert.Equal(new[]{"幕府に協力しますか？", "はい", "いいよ"}, dialog.texts_);
		Run(26, 1);
		Assert.Equal(FrmGame.STATE_SHOGUNATE, apdat_.frmGame_.state_);

		Config.DEBUG = true;
		apdat_.frmGame_.ChangeState(0);
		apdat_.map_.mcViewLeft_ = 2;
		// With DEBUG on, the state changes here when map_.mcViewLeft_ is 3 but not when it is 2.
		Run(26, 1);
		Assert.Equal(0, apdat_.frmGame_.state_);
		apdat_.map_.mcViewLeft_ = 3;
		Run(26, 1);
		Assert.Equal(FrmGame.STATE_SHOGUNATE, apdat_.frmGame_.state_);
	}

	[Fact]
	public void IntegerArgumentsReplacePlaceholders()
	{
		int[] line = {0, int.MinValue + 1};
		apdat_.ExecuteScript(line, false, null, new[]{0, 40}, null);
		// int.MinValue + n stands for argi[n], so int.MinValue + 1 takes argi[1], which is 40. The
		// line keeps its placeholder, so it can run again with other values.
		Assert.Equal(40, apdat_.save_.lngs[0]);
		Assert.Equal(int.MinValue + 1, line[1]);

		Config.DEBUG = true;
		// With DEBUG on, a placeholder with no argi ends in a NullReferenceException, and a Dialog
		// is expected on top afterwards.
		Assert.Throws<NullReferenceException>(() => Run(0, int.MinValue));
		Assert.IsType<Dialog>(manager_.GetTopForm());
	}

	[Fact]
	public void TermsCheckBoundsAndNegation()
	{
		apdat_.save_.lngs[0] = 100;
		// Term 1 checks money (100) against a min and an optional max: 100..100 holds, at least
		// 101 fails and 0..99 fails.
		Assert.True(apdat_.CheckTermScript(new[]{0, 1, 100, 100}));
		Assert.False(apdat_.CheckTermScript(new[]{0, 1, 101}));
		Assert.False(apdat_.CheckTermScript(new[]{0, 1, 0, 99}));
		// A first entry of 1 negates the term, so "not at least 101" holds; an empty term list
		// holds.
		Assert.True(apdat_.CheckTermScript(new[]{1, 1, 101}));
		Assert.True(apdat_.CheckTermScript(new int[0][]));
		Assert.False(apdat_.CheckTermScript(new[]{new[]{0, 0}, new[]{0, 2, 999}}));

		apdat_.chipModels_ = new[]{new ChipModel{flag_ = 128, haveNum_ = 2}};
		apdat_.map_.modelTable_ = new[]{new FastVector()};
		apdat_.map_.modelTable_[0].AddElement(new object());
		// Term 7 on chip 0 counts 3, the 2 held plus the 1 placed in modelTable_[0], so 3..3
		// holds; the bare {0, 7, 0} is expected to fail.
		Assert.True(apdat_.CheckTermScript(new[]{0, 7, 0, 3, 3}));
		Assert.False(apdat_.CheckTermScript(new[]{0, 7, 0}));
	}

	[Fact]
	public void DelayIdsAndScriptsBothWays()
	{
		int[][][] s = new int[16][][];
		for (int i = 0; i < s.Length; i++)
		{
			s[i] = new[]{new[]{i}};
		}
		Event(1, s[0]);
		apdat_.characters_ = new[]{null, new CharacterData{execsScript_ = s[1], employScript_ = s[2], comeScript_ = s[3]}};
		apdat_.itemData_ = new[]{null, new ItemData{execsScript_ = s[4], findsScript_ = s[5], purchaseScript_ = s[6], labScript_ = s[7]}};
		apdat_.territoryData_ = new[]{null, new TerritoryData{execsScript_ = s[8], findsScript_ = s[9]}};
		apdat_.lordData_ = new[]{null, new LordData{execsScript_ = s[10], findsScript_ = s[11], winScript_ = s[12], loseScript_ = s[13]}};
		apdat_.imperialData_ = new[]{null, new ImperialData{battleScript_ = s[14], winScript_ = s[15]}};
		for (int i = 0; i < s.Length; i++)
		{
			// Each of the 16 script slots sits on entry 1 of its table, so ids are slot × 1000 +
			// 1: event 1 gives 1, character 1's employ script 2001, imperial 1's win script 15001.
			// Entry 0 is null in every table, so the lookups must skip nulls.
			Assert.Equal(i * 1000 + 1, apdat_.GetDelayId(s[i]));
			Assert.Same(s[i], apdat_.GetDelayScript(i * 1000 + 1));
		}
		// A script no entry owns gives −1, and slot 16 gives no script.
		Assert.Equal(-1, apdat_.GetDelayId(new int[0][]));
		Assert.Null(apdat_.GetDelayScript(16001));
	}
}
}
