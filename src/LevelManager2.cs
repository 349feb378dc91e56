/*
 * Pages the level selection by tier, feeding a fixed set of renderers one tier of levels at a time
 * and showing the star total. Start opens at the tier of the player's active level. PageLeft and
 * PageRight step between tiers and rebuild the renderers. The static flag shows the more-stars
 * popup at most once per run, when the active level's tier is still locked.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager2 : MonoBehaviour
{
    static bool isPopupMoreStars = true;

    public List<GameObject> renderers;

    public Text textStars;
    public GameObject popupMoreStars;

    private PlayerData playerData;
    private List<LevelData> levelsData;
    private int tierLevelsNumber;
    private int tiersTotalNumber;
    private int actualTier;

    // Use this for initialization
    [ExecuteInEditMode]
    void Start()
    {
        playerData = GameObject.Find("PlayerControl").GetComponent<StorageControl>().playerData;
        int actualLevel = playerData.activeLevels;

        // Scenes.GetTier counts from 1, so actualTier is zero-based and later comparisons add 1
        // back.
        actualTier = Scenes.GetTier(actualLevel) - 1;
        tiersTotalNumber = Scenes.GetTier(Scenes.TOTAL_LEVEL_NUMBER);
        tierLevelsNumber = Scenes.TIER_LEVELS;
        levelsData = playerData.levelsData;

        if (actualTier + 1 > Scenes.unlockedTiers && isPopupMoreStars)
        {
            popupMoreStars.SetActive(true);
            isPopupMoreStars = false;
        }

        InitRenderers();
    }

    private void InitRenderers()
    {
        int stars = playerData.GetStars();
        // Shows stars/needed while the star target for tier actualTier + 1 is not yet reached;
        // otherwise it shows only the count.
        int starsForNextTier = Scenes.GetStarsForTier(actualTier + 1);

        if (starsForNextTier > stars)
        {
            textStars.text = stars + "/" + starsForNextTier;
        }
        else
        {
            textStars.text = "" + stars;
        }


        // Covers one tier's global level indices; e.g. with 12 levels per tier and actualTier 1 it
        // covers indices 12–23, feeds renderers 0–11 and labels them 13–24.
        for (int i = tierLevelsNumber * actualTier; i < (tierLevelsNumber * actualTier) + tierLevelsNumber; i++)
        {
            LevelData levelData = null;
            // Indices beyond the saved data pass null, which renders an empty item that ignores
            // clicks.
            if (i < levelsData.Count)
            {
                levelData = levelsData[i];
            }

            renderers[i % tierLevelsNumber].GetComponent<LevelItemRenderer2>().SetData(levelData, i + 1);
        }
    }

    public void PageRight()
    {
        // tiersTotalNumber is one-based, so the last zero-based tier is tiersTotalNumber - 1.
        if (actualTier < tiersTotalNumber - 1)
        {
            actualTier++;
            InitRenderers();
        }

    }

    public void PageLeft()
    {
        if (actualTier > 0)
        {
            actualTier--;
            InitRenderers();
        }
    }

    public void OnClickBack()
    {
        SceneManager.LoadScene("MainMenu");
    }

}
