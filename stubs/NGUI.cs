// Stand-in for NGUI's widgets: a button that can be turned off, a label's text, a toggle's check
// and a sprite's colour, the members the game's menu scripts set. Nothing is drawn.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UIToggle : MonoBehaviour
{
	public bool isChecked;
}

public class UISprite : MonoBehaviour
{
	public Color color;
}
