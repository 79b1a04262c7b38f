/*
 * Each Level gets its own ClearCondition, whose two flags start false.
 */
namespace Data
{
	public class ClearCondition
	{
		public bool isGetBaby;
		public bool isKillWolf;
	}

	public class Level
	{
		public ClearCondition clearCondition = new ClearCondition();
	}
}
