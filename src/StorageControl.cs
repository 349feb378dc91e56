/*
 * Persistent singleton that owns PlayerData and stores it as one JSON line in playerdata.json
 * under persistentDataPath. The first instance loads the file in Awake and initializes ads, while
 * later copies destroy themselves. Loading also repairs the data: playingLevel is set to 0 so
 * PlayerData reads it from the scene, tiers are recomputed, level 1 is added when the list is
 * empty, and each level up to activeLevels is unlocked. The static SaveData and SendJson go
 * through instance, so Awake must have run first.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class StorageControl : MonoBehaviour
{

    public const string jsonName = "playerdata.json";
    public static StorageControl instance;
    public PlayerData playerData;
    

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            LoadDataJson();
            
            AdsManager.Initialize();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void SaveDataJson()
    {

        string destination = Path.Combine(Application.persistentDataPath, jsonName);

        if (!File.Exists(destination))
        {
            File.Create(destination).Close();
        }

        string json = JsonUtility.ToJson(playerData);

        // Passing false overwrites the file instead of appending to it.
        StreamWriter sw = new StreamWriter(destination, false);
        sw.WriteLine(json);
        sw.Flush();
        sw.Close();
    }

    public void LoadDataJson()
    {
        string destination = Path.Combine(Application.persistentDataPath, jsonName);

        if (File.Exists(destination)){
            StreamReader sr = new StreamReader(destination);
            // Only the first line is read; this works because JsonUtility.ToJson without pretty
            // printing produces a single line, which SaveDataJson writes.
            string json = sr.ReadLine();
            sr.Close();
            playerData = JsonUtility.FromJson<PlayerData>(json);

            // A stored playingLevel would be stale, so 0 makes GetCurrentLevelData take the level
            // from the scene name.
            playerData.playingLevel = 0;
            
            Scenes.CheckTiers(playerData.GetStars());
            

            if (playerData.levelsData.Count == 0)
            {
                LevelData l = new LevelData
                {
                    isActive = true,
                    levelNumber = 1
                };

                playerData.levelsData.Add(l);
            }

            foreach (LevelData ldata in playerData.levelsData)
            {
                // Levels numbered up to activeLevels are marked unlocked even when their saved
                // flag says otherwise.
                if (ldata.levelNumber <= playerData.activeLevels)
                {
                    ldata.isActive = true;
                }
            }
        }
        else{
            playerData = new PlayerData();
        }
    }

    public void ResetAllData()
    {
        // A new PlayerData has 3 shields and only level 1, and it replaces the saved file at once.
        playerData = new PlayerData();
        SaveDataJson();
    }
    
    public static void SaveData()
    {
        instance.SaveDataJson();
    }

    public static void SendJson()
    {
        // Posts the player data as a JSON body; the request is started without waiting for or
        // checking its result.
        string _url = "http://data.example:82/unity.php";
        string payload = JsonUtility.ToJson(instance.playerData);
        UnityWebRequest www = UnityWebRequest.Post(_url, payload);
        www.SetRequestHeader("Content-Type", "application/json");
        www.SendWebRequest();
    }


    /// <summary>
    /// Appends three sample level entries with fixed unlock and star flags to playerData.
    /// </summary>
    private void CreateStub()
    {
        LevelData l = new LevelData
        {
            isActive = true,
            isStar1 = true,
            isStar2 = true,
            isStar3 = true,
            levelNumber = 1
        };
        playerData.levelsData.Add(l);

        LevelData l2 = new LevelData
        {
            isActive = false,
            isStar1 = false,
            isStar2 = false,
            isStar3 = false,
            levelNumber = 2
        };
        playerData.levelsData.Add(l2);

        LevelData l3 = new LevelData
        {
            isActive = true,
            isStar1 = true,
            isStar2 = false,
            isStar3 = true,
            levelNumber = 3
        };
        playerData.levelsData.Add(l3);
    }
}
