/// <summary>
/// When a UIThreeSec tip plays.
/// </summary>
public enum ShowCondition
{
	Default,
	facebookTip,
	moneyTip,
	fbOnFinish
}
