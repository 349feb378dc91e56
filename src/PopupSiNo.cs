/*
 * Yes/no popup: each button passes its answer to the handler given through SetHandler and then
 * destroys the popup. Because of this, SetHandler must be called before the popup is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupSiNo : Popup
{
	public Text text;
	private Func<bool, bool> action;

	public void SetText(string s)
	{
		text.text = s;
	}

	public void SetHandler(Func<bool, bool> action)
	{
		this.action = action;
	}

	public void Yes()
	{
		action.Invoke(true);
		Hide(true);
	}

	public void No()
	{
		action.Invoke(false);
		Hide(true);
	}
}
