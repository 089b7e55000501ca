/*
 * A chip type's id, state, held count and flag bits; Check is true when any of the given bits is
 * set.
 */
namespace game{

public class ChipModel
{
	public int id_;
	// 0 unknown, 1 can be made
	public int state_;
	public int haveNum_;
	public int flag_;

	public void ChangeState(int state)
	{
		state_ = state;
	}

	public bool Check(int flag)
	{
		return (flag_ & flag) != 0;
	}
}
}
