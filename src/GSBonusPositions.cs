using System;

/// <summary>
/// Stars collected on a level.
/// </summary>
[Flags]
public enum GSBonusPositions
{
	First = 1,
	Second = 2,
	Third = 4
}
