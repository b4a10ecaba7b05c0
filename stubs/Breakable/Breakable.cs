// Stand-in for the Breakable asset (global namespace): a breakable object (a glass pane) with hit
// points and a coin value. A hit takes one hit point (a critical hit three); at zero it breaks and hides.
using UnityEngine;

public class Breakable : MonoBehaviour
{
	private double hp;
	private double coins;
	private bool broken;

	public void initItem(double hpPerItem, double coinsPerItem)
	{
		hp = hpPerItem;
		coins = coinsPerItem;
		broken = false;
	}

	public double getCurrentHP()
	{
		return broken ? 0 : hp;
	}

	/// <summary>Takes a hit; returns how many objects broke (1 when this hit broke it, else 0).</summary>
	public int getDamage(bool isCritical)
	{
		if (broken)
			return 0;
		hp -= isCritical ? 3 : 1;
		if (hp > 0)
			return 0;
		KillSelf(true);
		return 1;
	}

	/// <summary>Breaks the object at once; withEffect tells whether the shatter would be shown.</summary>
	public void KillSelf(bool withEffect)
	{
		broken = true;
		hp = 0;
		gameObject.SetActive(false);
	}
}
