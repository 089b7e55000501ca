/*
 * A character's state and its three script lists, each with an optional special talk type and
 * texts.
 */
namespace data{
	using System;

public class CharacterData
{
	// 1: at the tavern and plaza
	public int state_;
	public int[][] execsScript_;
	public int[][] employScript_;
	public int[][] comeScript_;
	public int specialExecTalkType_;
	public String[] specialExecTalkText_;
	public int specialEmployTalkType_;
	public String[] specialEmployTalkText_;
	public int specialComeTalkType_;
	public String[] specialComeTalkText_;

	public void Find()
	{
		// Sets 1 whatever the state was before, unlike ItemData.Find.
		state_ = 1;
	}
}
}
