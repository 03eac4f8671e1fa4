/*
 * Makes this button's menu the only open one. If it is not already active, it hides RaceButton and
 * each entry of OtherMenus. It tints OtherButtons with OtherColor and this sprite with
 * SelectedColor.
 */
using UnityEngine;

public class ShowMyMenu : MonoBehaviour {
public GameObject myMenu;

public GameObject[] OtherMenus;
public bool isStory;
public GameObject RaceButton;

public Color SelectedColor;
public Color OtherColor;
public UISprite[] OtherButtons;

	 public virtual void  OnClick () {
		if(!myMenu.activeSelf){
		 this.RaceButton.SetActive(false);
			for(int i = 0;i < OtherMenus.Length;i++){
				OtherMenus[i].SetActive(false);
				// OtherButtons is paired with OtherMenus by position and needs at least as many
				// entries.
				OtherButtons[i].color = OtherColor;
			}
			myMenu.SetActive(true);
			
			gameObject.GetComponent<UISprite>().color = SelectedColor;

		}
	
	}
	
	 /// <summary>
	 /// Same steps as OnClick, for calls from code.
	 /// </summary>
	 public virtual void  ShowMe () {
		if(!myMenu.activeSelf){
		 this.RaceButton.SetActive(false);
			for(int i = 0;i < OtherMenus.Length;i++){
				OtherMenus[i].SetActive(false);
				OtherButtons[i].color = OtherColor;
			}
			myMenu.SetActive(true);
			
			gameObject.GetComponent<UISprite>().color = SelectedColor;

		}
	
	}
}
