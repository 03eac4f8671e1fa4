/*
 * Forwards a click to mySpecs.BuySpoiler with this button's spoiler index and price, leaving
 * purchase handling there.
 */
using System;
using UnityEngine;

[Serializable]
public class BuySpoiler : MonoBehaviour
{
	public int SpoilerIndex;

	public CarLockedNew mySpecs;

	public int SpoilerPrice;

	public BuySpoiler() {
	}

	public virtual void Start ()
	{
	}

	public virtual void OnClick ()
	{
		mySpecs.BuySpoiler(SpoilerIndex, SpoilerPrice);
	}

    public virtual void Main()
    {
    }
}
