/*
 * Forwards a click to mySpecs.BuyRim with this button's rim index and price, leaving purchase
 * handling there.
 */
using System;
using UnityEngine;

[Serializable]
public class BuyRim : MonoBehaviour
{
	public int RimIndex;

	public CarLockedNew mySpecs;

	public int RimPrice;

	public BuyRim() {
	}

	public virtual void Start ()
	{
	}

	public virtual void OnClick ()
	{
		mySpecs.BuyRim(RimIndex, RimPrice);
	}

    public virtual void Main()
    {
    }
}
