/*
 * A popup form for talk, dialogs, news, event messages, waits, chip notices and menus, told apart
 * by type_. Each Make factory sets number_, fills placeholders, and splits the text on tabs into
 * texts_, one entry per page or line. Draw writes the chip line if there is one, then each text. A
 * wait form counts number_ down while it is on top and pops itself.
 */
namespace form{
	using System;
	using bririlin.unity.form;
	using bririlin.unity.graph;
	using bririlin.unity.util;
	using game;

public class SubForm : MyFormBase
{
	// 種類: these and TYPE_CHIP are messages, any other type is a menu
	public const int TYPE_TALK = 0;
	public const int TYPE_DIALOG = 1;
	public const int TYPE_NEWS = 2;
	public const int TYPE_EVENT = 3;
	public const int TYPE_WAIT = 4;
	public const int TYPE_CHIP = 23;

	public int type_;
	// the speaker, dialog id, news number or frames to wait
	public int number_;
	public int talkType_;
	// the pages or lines shown
	public String[] texts_ = new String[0];
	public ChipModel chipModel_;
	public int waitArg_;

	public SubForm(int type) : base(5)
	{
		type_ = type;
	}

	static SubForm Make(int type, int number, String text, String args)
	{
		SubForm form = new SubForm(type);
		form.number_ = number;
		// Placeholders are filled before splitting: text "a<0>\tb" with args "x" gives {"ax",
		// "b"}, and null args leave the text as it is.
		form.texts_ = StringUtil.Replace(text, args).Split('\t');
		return form;
	}

	public static SubForm MakeTalkForm(int chara, String text)
	{
		return Make(TYPE_TALK, chara, text, null);
	}

	public static SubForm MakeTalkForm(String text, String args)
	{
		return Make(TYPE_TALK, -1, text, args);
	}

	public static SubForm MakeTalkForm(int chara, int type, String[] texts, String args)
	{
		// The texts are joined with tabs and split again after filling, so a tab inside one text
		// makes an extra entry.
		SubForm form = Make(TYPE_TALK, chara, String.Join("\t", texts), args);
		form.talkType_ = type;
		return form;
	}

	public static SubForm MakeDialog(String text)
	{
		return Make(TYPE_DIALOG, -1, text, null);
	}

	public static SubForm MakeDialog(int id, String text, String choices)
	{
		// texts_[0] is the question and the tab-separated choices follow it.
		return Make(TYPE_DIALOG, id, text + "\t" + choices, null);
	}

	public static SubForm MakeNews(int number, String args)
	{
		// texts_[0] is the number as text and the args follow as further entries, unfilled, since
		// Make gets null args.
		return Make(TYPE_NEWS, number, number + "\t" + args, null);
	}

	public static SubForm MakeEvent(String message, String args)
	{
		return Make(TYPE_EVENT, -1, message, args);
	}

	public static SubForm MakeWait(int frames)
	{
		// A wait form has no texts, so Draw writes nothing for it.
		SubForm form = new SubForm(TYPE_WAIT);
		form.number_ = frames;
		return form;
	}

	public bool IsMenu()
	{
		// Negative types also count as messages, since only types above TYPE_WAIT can pass.
		return type_ > TYPE_WAIT && type_ != TYPE_CHIP;
	}

	/// <summary>
	/// number_ drops before the check, so MakeWait(2) pops on its second Update on top, and 1 or
	/// less pops on the first.
	/// </summary>
	public override void Update()
	{
		// The wait form closes itself after its frames on top.
		if (type_ == TYPE_WAIT && --number_ <= 0)
		{
			FormManager.GetInstance().Pop(this);
		}
	}

	public override void Draw(Graphics g)
	{
		if (chipModel_ != null)
		{
			g.DrawString("chip " + chipModel_.id_, 8, 8);
		}
		for (int i = 0; i < texts_.Length; i++)
		{
			// The texts start at y 24 and are 16 pixels apart, below the chip line at 8.
			g.DrawString(texts_[i], 8, 24 + i * 16);
		}
	}
}
}
