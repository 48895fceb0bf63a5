namespace Selvefen.DiceRoller
{
	/// <summary>
	/// When the dice roller calls back after a throw: allFinished raises AllFinishedRolling once every die is at rest.
	/// </summary>
	public enum RollCallBack
	{
		allFinished
	}
}
