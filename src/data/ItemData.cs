/*
 * An item's found state, category, stock, goods counts and four script lists.
 */
namespace data{

public class ItemData
{
	// 0 unknown, 1 found
	public int state_;
	public int category_;
	public int stock_;
	public int goodsMakes_;
	public int goodsSales_;
	public int[][] purchaseScript_;
	public int[][] execsScript_;
	public int[][] findsScript_;
	public int[][] labScript_;

	public void Find()
	{
		// Only moves 0 to 1, so a state such as 3 is kept.
		if (state_ == 0)
		{
			state_ = 1;
		}
	}
}
}
