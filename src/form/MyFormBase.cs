/*
 * Base for the game's forms. LT translates text and then fills its <n> placeholders from
 * tab-separated args.
 */
namespace form{
	using System;
	using bririlin.common.cfg;
	using bririlin.unity.form;
	using bririlin.unity.util;

public class MyFormBase : FormBase
{
	public MyFormBase(int id) : base(id)
	{
	}

	public static String LT(String text)
	{
		return Language.TranslateText(text, true);
	}

	// args are tab-separated and put in for <0>, <1>...
	public static String LT(String text, String args)
	{
		return StringUtil.Replace(LT(text), args);
	}
}
}
