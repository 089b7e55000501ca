/*
 * A territory's state, which GetConquestTotal counts, and its execs and finds scripts.
 */
namespace data{

public class TerritoryData
{
	// 2: conquered
	public int state_;
	public int[][] execsScript_;
	public int[][] findsScript_;
}
}
