/*
 * Serializable save model holding star, coin and shield totals plus per-level progress, where
 * levelsData[i] belongs to level i + 1. playingLevel is the 1-based level in play, and 0 means it
 * must be parsed from the active scene's name. GetLevelData grows the list on demand, so the other
 * methods read entries through it. Star changes feed the tier rules in Scenes, and unlocking saves
 * through StorageControl.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class PlayerData
{
    public int totalStars;
    public int totalCoins;
    public int totalShields;
    
    [SerializeField] public List<LevelData> levelsData = new List<LevelData>();
    public int activeLevels = 1;
    public int playingLevel;

    public PlayerData()
    {
        // A new player starts with 3 shields and only level 1 unlocked.
        totalShields = 3;
        
        LevelData l = new LevelData
        {
            isActive = true,
            levelNumber = 1
        };
        
        levelsData.Add(l);
    }

    public LevelData GetCurrentLevelData()
    {
        // StorageControl sets this to 0 after loading, so the level is recovered from the scene
        // name: "Level12" minus the "Level" prefix gives 12.
        if(playingLevel == 0)
        {
            string sceneName = SceneManager.GetActiveScene().name;
            
            if (sceneName.Equals("LevelGenerico"))
            {
                // The generic level scene gets a fresh LevelData that is not tied to any list
                // entry.
                return new LevelData();
            }
            
            playingLevel = int.Parse(sceneName.Substring(Scenes.LEVEL.Length));
        }
        LevelData levelData = GetLevelData(playingLevel - 1).Clone();
        // Coins are zeroed so each run counts only the coins it collects.
        levelData.numCoins = 0;
        return levelData;
    }

    public void SetCurrentLevelData(LevelData l)
    {
        LevelData currentLevelData = levelsData[playingLevel - 1];
        // Only the difference in stars is added, so a stored 2 replaced by 3 adds 1; all coins
        // from the run are added to the total.
        AddStars(l.numStars -  currentLevelData.numStars);
        totalCoins += l.numCoins;
        levelsData[playingLevel - 1] = l;
    }

    public void LoadNextLevel()
    {
        // Checks the star requirement of the next level's tier; if it is not met, the level list
        // scene "Levels2" is loaded instead.
        if (Scenes.isTierAllowed(totalStars, playingLevel + 1))
        {
            LoadLevel(playingLevel + 1);
        }
        else
        {
            SceneManager.LoadScene("Levels2");
        }
    }

    public void LoadLevel(int level)
    {
        if (level > Scenes.TOTAL_LEVEL_NUMBER)
        {
            SceneManager.LoadScene("MainMenu");
        }
        else
        {
            SceneManager.LoadScene("Level" + level);
            // SceneManager.LoadScene finishes on the next frame, so playingLevel is already
            // updated when the new scene starts.
            playingLevel = level;
        }
    }

    public void ActivateNextLevel()
    {
        // Acts only when the furthest unlocked level is finished; because the index is 0-based,
        // GetLevelData(playingLevel) returns the next level's entry.
        if (playingLevel >= activeLevels)
        {
            if (playingLevel + 1 <= Scenes.TOTAL_LEVEL_NUMBER)
            {
                LevelData l = GetLevelData(playingLevel);
                l.isActive = true;
                activeLevels = playingLevel + 1;
                StorageControl.SaveData();
            }
        }
    }

    public void ActivateAllLevels()
    {
        // Index i holds level i + 1, so the loop starts after the levels already unlocked and
        // GetLevelData creates each missing entry in order.
        for (int i = activeLevels; i < Scenes.TOTAL_LEVEL_NUMBER; i++)
        {
            GetLevelData(i);
            levelsData[i].isActive = true;
            activeLevels++;
        }
        StorageControl.SaveData();
    }

    public LevelData GetLevelData(int index)
    {
        // Appends at most one entry, so index should not be larger than Count.
        if (levelsData.Count < index + 1)
        {
            LevelData l = new LevelData();
            l.levelNumber = index + 1;
            levelsData.Add(l);
        }
        return levelsData[index];
    }

    public int GetStars()
    {
        return totalStars;
    }

    public void AddStars(int stars)
    {
        totalStars += stars;
        
        // Recomputes Scenes.unlockedTiers from the new total.
        Scenes.CheckTiers(totalStars);
    }
}
