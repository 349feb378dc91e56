/*
 * Holds shared names and keys. These are object names the scripts look up or compare against,
 * string keys for stored values, and defaults for the control settings.
 */
using UnityEngine;

public class Constants : MonoBehaviour {

	/// <summary>
	/// Names of UI objects in the scene.
	/// </summary>
	public const string PANEL_CONTAINER		= "PanelContainer";
	public const string INFO_PANEL			= "InfoPanel";
	public const string INFO_TEXT			= "InfoText";
	public const string PLAYER_CONTROL		= "PlayerControl";
	public const string STARS_PANEL			= "StarsPanel";
	public const string COIN_TEXT			= "CoinText";

	/// <summary>
	/// Trigger scripts compare a collider's object name with this value to recognize the player, so
	/// the player object must carry exactly this name.
	/// </summary>
	public const string PLAYER				= "ball";
	public const string START_POINT			= "startPoint";
	public const string CHECKPOINT			= "checkpoint";
	public const string SHIELD_1			= "shield1";
	public const string SHIELD_2			= "shield2";

	/// <summary>
	/// Player ball radius, in world units.
	/// </summary>
	public const float PLAYER_RADIUS		= 0.19f;

	// DATABASE VALORI
	public static string STARS = "stars";
	/// <summary>
	/// Unlike the const entries, these are static fields. They are not compile-time constants and
	/// can be reassigned at runtime.
	/// </summary>
	public static string COINS = "coins";
	public static string WHEEL_ENEMY = "wheelenemy";
	public static string MINE = "mine";
	public static string TRANSPARENT_BLOCK = "transparentblock";

	// PlayerPrefs
	public static string MUSIC_ENABLED = "MUSIC_ENABLED";
	public static string FX_ENABLED = "FX_ENABLED";

	public static string POSITION_X = "position x";
	public static string POSITION_Y = "position y";
	public static string TIME = "time";
	public static string LEVEL_RATING = "Level Rating";
	public static string RATING = "Rating";
	public static string RATING_LEVEL_NUMBER = "rating level";

	/// <summary>
	/// Each settings key is paired with the default used for it: controls scale 1.0 and controls
	/// alpha 0.
	/// </summary>
	public const string CONTROLS_SCALE	= "CONTROLS_SCALE";
	public const float CONTROLS_SCALE_DEFAULT	= 1.0f;

	public const string CONTROLS_ALPHA	= "CONTROLS_ALPHA";
	public const float CONTROLS_ALPHA_DEFAULT	= 0;

	public const string LANGUAGE = "LANGUAGE";
	public const string LANGUAGE_DEFAULT = "";

	// DISABLE ADS - 1 NOADS 0 ADS
	public const string IS_NO_ADS = "IS_NO_ADS";
	public const int IS_NO_ADS_DEFAULT = 0;
}
