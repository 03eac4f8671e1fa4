/*
 * Forwards a click to mySpecs.BuyTires with this button's tire index and price, leaving purchase
 * handling there.
 */
using System;
using UnityEngine;

[Serializable]
public class BuyTires : MonoBehaviour
{
	public int TireIndex;

	public CarLockedNew mySpecs;

	public int TirePrice;

	public BuyTires() {
	}

	public virtual void Start ()
	{
	}

	public virtual void OnClick ()
	{
		mySpecs.BuyTires(TireIndex, TirePrice);
	}

    public virtual void Main()
    {
    }
}
