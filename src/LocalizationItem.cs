using System;

//LocalizationItem
[Serializable]
public class LocalizationItem {
	public string key;		//Key to identify the item
	public string value;	//Value of the language item
}
