/*
 * Script lines for one imperial battle and for its win.
 */
namespace data{

public class ImperialData
{
	public int[][] battleScript_;
	public int[][] winScript_;
}
}
