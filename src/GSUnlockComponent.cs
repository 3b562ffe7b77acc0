using UnityEngine;

/// <summary>
/// Locks the shop item it sits on until its Unlock is met or bought out for BuyoutPrice.
/// </summary>
public class GSUnlockComponent : MonoBehaviour
{
	public GSUnlock Unlock;
	public int BuyoutPrice;
}
