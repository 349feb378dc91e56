/*
 * Message popup whose text is set by the caller; Ok destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupOk : Popup
{
	public Text text;
	
	public void SetText(string s)
	{
		text.text = s;
	}
	
	public void Ok()
	{
		Hide(true);
	}
}
