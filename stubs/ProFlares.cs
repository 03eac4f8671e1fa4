// Stand-in for ProFlares' SpinInput: the behaviour that lets the player orbit the menu camera by
// hand. The menu only turns it on and off; with no input device here it does nothing more.
using UnityEngine;

namespace ProFlares
{
	public class SpinInput : MonoBehaviour
	{
	}
}
