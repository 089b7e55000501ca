/*
 * xUnit tests of AppData's system helpers, each starting from the fresh game that GameTest builds.
 * They cover money and its report, saved record and status bar, money drawing, the rising income
 * effect, saving humans and scripts, the calendar, BGM, sound effects and jingles, the geometry
 * helpers, and clearing menus from the form stack.
 */
using System;
using System.IO;
using bririlin.unity.graph;
using bririlin.unity.util;
using form;
using game;
using java.io;
using Xunit;

namespace tests{

public class GameSystemTest : GameTest
{
	[Fact]
	public void MoneyKeepsReportHighScoreAndStatusBar()
	{
		apdat_.save_.strs[0] = "P";
		apdat_.AddMoney(100);
		// Once ints[14] is 1, money still moves (100 + 50 − 30 = 120), but sysSave_.lngs[2] is
		// expected to stay at the 100 left by the first AddMoney.
		apdat_.save_.ints[14] = 1;
		apdat_.AddMoney(50);
		apdat_.SubMoney(30);
		Assert.Equal(120, apdat_.save_.lngs[0]);
		Assert.Equal(100, apdat_.sysSave_.lngs[2]);
		Assert.Equal("P", apdat_.sysSave_.strs[1]);
		// SubMoney's 30 is filed as expense (kind 1) under category 7.
		Assert.Equal(30, apdat_.report_[1][7]);

		apdat_.Push(new SubForm(30));
		// No frame is run, so the screen holding the marks for 5000 at 15,4 and 23,4 must come
		// from AddMoney or Push redrawing it, with a menu pushed.
		apdat_.AddMoney(4880);
		Assert.Contains("15,4 seb35:5\n23,4 seb36:1", manager_.screen_.ToString());
	}

	[Fact]
	public void DrawMoneyDigitsCommasAndAnchors()
	{
		Graphics g = new Graphics();
		// With flag 4 the marks end left of x 100 (59, 70, 78), and the return value is 70, where
		// the second mark starts.
		Assert.Equal(70, apdat_.DrawMoney(g, 100, 50, 5000, 4));
		Assert.Equal(new[]{"59,50 seb35:11", "70,50 seb35:5", "78,50 seb36:1"}, g.lines_);
		g.Clear();
		// Flags 2|32 with sprite 10 move y up to 45 and start at the returned 84. The frame-10
		// mark is drawn third but at x 90, back in the gap after the 2.
		Assert.Equal(84, apdat_.DrawMoney(g, 100, 50, 1200, 2 | 32, 10, false));
		Assert.Equal(new[]{"84,45 seb10:1", "92,45 seb10:2", "90,45 seb10:10", "100,45 seb10:0", "108,45 seb10:0"}, g.lines_);
		g.Clear();
		// Flag 64 alone moves y up 10 to 90 and keeps x 0 as the left edge.
		apdat_.DrawMoney(g, 0, 100, 7, 64);
		Assert.Equal(new[]{"0,90 seb35:11", "11,90 seb35:7"}, g.lines_);
	}

	[Fact]
	public void IncomeEffectRisesAndGoes()
	{
		apdat_.AddEffectSurplus(0, 0, 100, 100, 500);
		// The mark is at y 96 after 1 frame and at 93 after 10. The effect still exists after 20
		// frames and is gone after the 21st.
		Assert.Contains("84,96 seb35:11", Frames(1));
		Assert.Contains("84,93 seb35:11", Frames(9));
		Frames(10);
		Assert.Equal(1, apdat_.effect_.elementCount);
		Frames(1);
		Assert.Equal(0, apdat_.effect_.elementCount);
	}

	[Fact]
	public void HumansAndScriptsSaveAndLoad()
	{
		FastVector humans = new FastVector();
		// A negative x and a y above 65535 check that all four bytes of each int come back.
		humans.AddElement(new Human{kind_ = 3, x_ = -5, y_ = 70000});
		humans.AddElement(new Human{kind_ = 1});
		FastVector scripts = new FastVector();
		scripts.AddElement(new[]{1, 2});
		scripts.AddElement(new int[0]);
		MemoryStream ms = new MemoryStream();
		OutputStream os = new OutputStream(ms);
		apdat_.SerializeHumans(os, humans);
		// A null list is written so that it loads back as null, not as an empty list.
		apdat_.SerializeHumans(os, null);
		apdat_.SerializeScripts(os, scripts);

		// Reads share the one stream, so they must come in the same order as the writes.
		ms.Position = 0;
		InputStream input = new InputStream(ms);
		FastVector loaded = apdat_.DeserializeHumans(input);
		Human human = (Human)loaded.elementData[0];
		Assert.Equal(2, loaded.elementCount);
		Assert.Equal(new[]{3, -5, 70000}, new[]{human.kind_, human.x_, human.y_});
		Assert.Null(apdat_.DeserializeHumans(input));
		FastVector loadedScripts = apdat_.DeserializeScripts(input);
		Assert.Equal(new[]{1, 2}, (int[])loadedScripts.elementData[0]);
		Assert.Empty((int[])loadedScripts.elementData[1]);
	}

	[Fact]
	public void CalendarSeasonsAndDays()
	{
		// Months 1 and 11 give season 3, months 2 and 4 give 0, month 5 gives 1 and month 8 gives
		// 2.
		Assert.Equal(new[]{3, 0, 0, 1, 2, 3}, new[]{apdat_.GetSeason(1), apdat_.GetSeason(2), apdat_.GetSeason(4), apdat_.GetSeason(5), apdat_.GetSeason(8), apdat_.GetSeason(11)});
		Assert.Equal(413, apdat_.DateToDays(1, 2, 3));
		Assert.Equal(604805, apdat_.DateToTime(0, 0, 1, 5));
	}

	[Fact]
	public void BgmAndSoundEffects()
	{
		Sound[] sound = apdat_.resSound_.sound;
		apdat_.PlayBgm(1);
		// Starting BGM 2 stops BGM 1.
		apdat_.PlayBgm(2);
		Assert.Equal(new[]{0, 2}, new[]{sound[1].GetState(), sound[2].GetState()});
		SoundPlayer.GetInstance().Play(sound[1]);
		// Asking again for BGM 2, which is already playing, leaves sound 1 (started directly)
		// playing; PlayBgm(-1) then stops both.
		apdat_.PlayBgm(2);
		Assert.Equal(2, sound[1].GetState());
		apdat_.PlayBgm(-1);
		Assert.Equal(new[]{0, 0}, new[]{sound[1].GetState(), sound[2].GetState()});

		apdat_.PlaySe(11);
		// Of two requests in one frame, only sound 10 ends up playing.
		apdat_.PlaySe(10);
		apdat_.PlaySeFinal();
		Assert.Equal(new[]{2, 0}, new[]{sound[10].GetState(), sound[11].GetState()});
		sound[10].Stop();
		// The same effect asked for again right after it played stays silent.
		apdat_.PlaySe(10);
		apdat_.PlaySeFinal();
		Assert.Equal(0, sound[10].GetState());
	}

	[Fact]
	public void JinglePausesBgm()
	{
		Sound[] sound = apdat_.resSound_.sound;
		apdat_.PlayBgm(0);
		apdat_.PlayJingle(12);
		// BGM 0 is paused while jingle 12 plays through 19 frames; on the 20th frame the jingle
		// stops and BGM 0 plays again.
		Frames(19);
		Assert.Equal(new[]{0, 2}, new[]{sound[0].GetState(), sound[12].GetState()});
		Frames(1);
		Assert.Equal(new[]{2, 0}, new[]{sound[0].GetState(), sound[12].GetState()});
	}

	[Fact]
	public void CrossPointsAndRotation()
	{
		// For (0,0) and (4,0) the expected points are (2,1) and (2,-1): the midpoint moved up or
		// down by a quarter of the distance. The five-argument form returns one of them, and the
		// four-argument form returns both.
		Assert.Equal(new[]{2, 1}, apdat_.GetCrossPoint(0, 0, 4, 0, true));
		Assert.Equal(new[]{2, -1}, apdat_.GetCrossPoint(0, 0, 4, 0, false));
		Assert.Equal(new[]{new[]{2, 1}, new[]{2, -1}}, apdat_.GetCrossPoint(0, 0, 4, 0));

		// Each turn is 90 degrees: one maps (x, y) to (-y, x), so (2,3) gives (-3,2); two give
		// (-2,-3); three give (3,-2), as the float form checks.
		Assert.Equal(new[]{-3, 2}, apdat_.RotatePoint(2, 3, 1));
		Assert.Equal(new[]{-2, -3}, apdat_.RotatePoint(2, 3, 2));
		Assert.Equal(new[]{-2, -3}, apdat_.RotatePoint(5, 5, 4));
		Assert.Equal(new[]{3f, -2f}, apdat_.RotatePoint(2f, 3f, 3));
		Assert.Equal(new[]{48, 5}, apdat_.RotateCellPoint(10, 5, 1));
		Assert.Equal(new[]{49, 23}, apdat_.RotateCellPoint(10, 5, 2));
	}

	[Fact]
	public void MenusRemovedMessagesStay()
	{
		SubForm menu = new SubForm(30);
		SubForm dialog = SubForm.MakeDialog("a");
		SubForm notice = new SubForm(SubForm.TYPE_CHIP);
		apdat_.Push(menu);
		apdat_.Push(dialog);
		apdat_.Push(notice);
		// The menu is expected on top though it was pushed first. Once menus are removed, the
		// dialog is on top, the TYPE_CHIP notice stays as a message, and the game form is still at
		// index 0.
		Assert.Same(menu, manager_.GetTopForm());
		apdat_.RemoveAllMenuForms();
		Assert.Equal(3, manager_.GetFormsNum());
		Assert.Same(dialog, manager_.GetTopForm());
		Assert.Same(apdat_.frmGame_, manager_.GetForm(0));
	}
}
}
