using System;

public static class EnumExtensions
{
	/// <summary>
	/// True when every bit of flag is set in value.
	/// </summary>
	public static bool IsSet(this Enum value, Enum flag)
	{
		long bits = Convert.ToInt64(flag);
		return (Convert.ToInt64(value) & bits) == bits;
	}

	/// <summary>
	/// Number of bits set, e.g. First | Third gives 2.
	/// </summary>
	public static int GetFlagsCount(Enum value)
	{
		long bits = Convert.ToInt64(value);
		int count = 0;
		for (; bits != 0; bits &= bits - 1)
		{
			count++;
		}
		return count;
	}
}
