/*
 * Forwards a click to mySpecs.BuyBodyKit with this button's kit index and price, leaving purchase
 * handling there.
 */
using System;
using UnityEngine;

[Serializable]
public class BuyKit : MonoBehaviour
{
	public int KitIndex;

	public CarLockedNew mySpecs;

	public int KitPrice;

	public BuyKit() {
	}

	public virtual void Start ()
	{
	}

	public virtual void OnClick ()
	{
		mySpecs.BuyBodyKit(KitIndex, KitPrice);
	}

    public virtual void Main()
    {
    }
}
