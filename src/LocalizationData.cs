using System;

//LocalizationData
[Serializable]
public class LocalizationData {
	public LocalizationItem[] items;		//Items of the localization data
}
