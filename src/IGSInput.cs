/// <summary>
/// Ride controls read by GSRideController each physics step; UIGame implements it with the
/// on-screen buttons.
/// </summary>
public interface IGSInput
{
	bool IsThrottlePressed();

	bool IsBrakePressed();

	bool IsJumpPressed();

	bool IsTiltLeftPressed();

	bool IsTiltRightPressed();
}
