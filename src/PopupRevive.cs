/*
 * Revive popup whose Resume shows a rewarded ad; Reward then resumes play, and Failed disables the
 * button.
 */
using UnityEngine.UI;

public class PopupRevive : Popup
{

	public Button btnRevive;
	
	public new void Resume()
	{
		AdsManager.ShowAdRevive(this);
	}

	public void Reward()
	{
		base.Resume();
	}
	
	public void Skipped()
	{
	}

	public void Failed()
	{
		btnRevive.enabled = false;
	}
}
