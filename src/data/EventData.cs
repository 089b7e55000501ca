/*
 * One event's id, script lines and happened flag; stringTable_ is shared by all events.
 */
namespace data{
	using System;

public class EventData
{
	public static String[] stringTable_ = new String[0];

	public int id_;
	public int[][] execsScript_;
	// 発生済み
	public bool happened_;
}
}
