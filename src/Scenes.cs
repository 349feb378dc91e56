/*
 * Holds scene names and the star-tier rules: 32 levels are grouped 8 to a tier, and each tier from
 * 2 upward needs a total number of stars. CheckTiers stores the highest tier reached in the static
 * field unlockedTiers. isTierAllowed tests whether a star total meets the requirement of a level's
 * tier.
 */
using UnityEngine;

public class Scenes : MonoBehaviour
{
    public const string MAIN_MENU = "MainMenu";
    public const string LEVELS = "Levels2";
    public const string LEVEL = "Level";
    public const string SETTINGS = "Settings";
    public const string STORE = "Store";
    public const string CREDITS = "Credits";
    public const string CONTROLS_SETTINGS = "ControlsSettings";
    public const string LANGUAGE = "Language";

    /// <summary>
    /// Starts at 1 and is recomputed by CheckTiers whenever stars are loaded or added.
    /// </summary>
    public static int unlockedTiers = 1;

    // ## TIERS CONFIGURATIONS AND METHODS ##

    public static int TIER_2_STARS = 17;
    /// <summary>
    /// GetTier returns at most 4 for levels 1 to 32, so isTierAllowed reads only the thresholds up
    /// to TIER_4_STARS.
    /// </summary>
    public static int TIER_3_STARS = 38;
    public static int TIER_4_STARS = 65;
    public static int TIER_5_STARS = 91;
    public static int TIER_6_STARS = 116;
    public static int TIER_7_STARS = 141;

    public const int TOTAL_LEVEL_NUMBER = 32;
    
    public const int TIER_LEVELS = 8;
    
    public static void CheckTiers(int numStars)
    {
        // Thresholds are tested from the highest down, so the first match wins: 40 stars passes 38
        // but not 65, which gives tier 3.
        if (numStars >= TIER_7_STARS)
        {
            unlockedTiers = 7;
        }
        else if (numStars >= TIER_6_STARS)
        {
            unlockedTiers = 6;
        }
        else if (numStars >= TIER_5_STARS)
        {
            unlockedTiers = 5;
        }
        else if(numStars >= TIER_4_STARS)
        {
            unlockedTiers = 4;
        }
        else if (numStars >= TIER_3_STARS)
        {
            unlockedTiers = 3;
        }
        else if (numStars >= TIER_2_STARS)
        {
            unlockedTiers = 2;
        }
        else
        {
            unlockedTiers = 1;
        }
    }

    public static int GetStarsForTier(int tier)
    {
        switch (tier)
        {
            case 2:
                {
                    return TIER_2_STARS;
                }
            case 3:
                {
                    return TIER_3_STARS;
                }
            case 4:
                {
                    return TIER_4_STARS;
                }
            case 5:
                {
                    return TIER_5_STARS;
                }
            case 6:
                {
                    return TIER_6_STARS;
                }
            case 7:
                {
                    return TIER_7_STARS;
                }
            default:
                {
                    // Tier 1, and any other value, needs 0 stars, so isTierAllowed always allows
                    // it.
                    return 0;
                }
        }
    }

    public static bool isTierAllowed(int numStars, int levelNumber)
    {
        int starsForTier = GetStarsForTier(GetTier(levelNumber));
        if(numStars < starsForTier)
        {
            return false;
        }
        return true;
    }

    public static int GetTier(int levelNumber)
    {
        // Rounds up: levels 1 to 8 give tier 1, level 9 gives tier 2 and level 32 gives tier 4.
        return Mathf.CeilToInt((float)levelNumber / TIER_LEVELS);
    }
}
