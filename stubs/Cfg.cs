// Stand-in for the framework's settings and translation (bririlin.common.cfg).
namespace bririlin.common.cfg{
	using System;

public class Config
{
	public static bool DEBUG;
	public static bool PRINT;
}

public class Language
{
	// The game's text is Japanese and no other language is loaded, so the text comes back as it is.
	public static String TranslateText(String text, bool tag)
	{
		return text;
	}
}
}
