/*
 * Runs a tile-based level editor and the level loader for play mode on one scene component. In
 * creator mode, Update places prefab tiles where the mouse ray hits and deletes them, pairs
 * teleporters and activator buttons by cross-referencing their generated names, and saveLevel
 * serializes the children of the current area to StreamingAssets. In play mode, loadLevel reads a
 * level file, and createLevel rebuilds the tiles under a fresh area; startLevel then moves the
 * player to the spawn point and re-enables it. The field area is the shared parent of all tiles
 * and the player, and setUpArea must run whenever it changes. Background, music and colour lookup
 * are picked from the level mapper's current type and sub-level.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class OVLevelCreator : MonoBehaviour {
    /// <summary>
    /// Chooses which player component (OVPlayerController or OVBallPlayer) is reset and re-enabled
    /// on each load.
    /// </summary>
    public PlayerType playerType;

    public bool debugMode;

    /// <summary>
    /// When set, Start loads nothing, and levels arrive only through LoadSteamworkshopLevel with a
    /// full file path.
    /// </summary>
    public bool usedForSteamWorkShop;

    public string levelName;

    /// <summary>
    /// Enables mouse editing in Update; startLevel clears it, and testLevel sets it again to return
    /// to editing.
    /// </summary>
    public bool inCreatorMode;

    /// <summary>
    /// Start forces this to the inverse of inCreatorMode; while false, loadLevel skips the menu
    /// labels, achievement reset and background.
    /// </summary>
    [HideInInspector] public bool saveProgress = true;

    [SerializeField]
    GameObject[] tiles;

    [SerializeField]
    SpriteRenderer background;

    [SerializeField]
    Sprite[] backgroundImages;

    [SerializeField]
    AudioClip[] backgroundMusic;

    public bool playRandomBackgroundMusic;

    /// <summary>
    /// Index into tiles used for the next placement; set through changeTile.
    /// </summary>
    int tileID;

    GameObject player;

    GameObject cam;

    OVIngameMenu ingameMenu;

    GameObject newLevel;
    /// <summary>
    /// Current parent of every placed or loaded tile, and of the player during play; only setUpArea
    /// assigns it.
    /// </summary>
    GameObject area;

    /// <summary>
    /// The two most recent placements, kept so the second tile of a teleporter or activator pair
    /// can be linked to the first.
    /// </summary>
    GameObject lastPlacedTile;
    GameObject secondLastPlacedTile;

    int levelCounter = 1;

    /// <summary>
    /// True between placing the first and second tile of a pair, meaning the next placement
    /// completes the pair.
    /// </summary>
    bool connectTeleports = false;
    bool connectActivatorButton = false;

    OVLevelMapper levelMapper;

    [SerializeField]
    GameObject overrideArea;

    public OVSteamController steamController;

    /// <summary>
    /// Prefab used instead of a level file for the twisted type's sub-level 14; savedGolemLevel
    /// holds the live instance so a reload can destroy it first.
    /// </summary>
    public GameObject golemLevel;
    public GameObject savedGolemLevel;

    public float fadeSpeed = 1.0f;

    public enum PlayerType
    {
        MINDCUBE,
        MINDREFLECTION
    };

    /// <summary>
    /// Wires up scene objects and, unless the component is used for the workshop, either builds an
    /// empty editable level or loads and starts a level. In normal play the mapper takes the level
    /// type from PlayerPrefs and the sub-level from the "LoadLevelID" key, and both decide the file
    /// name.
    /// </summary>
    void Start()
    {
        player = GameObject.Find("Player");
        cam = GameObject.Find("Camera");

        if(!inCreatorMode)
        {
            saveProgress = true;
        }
        else
        {
            saveProgress = false;
        }

        if(saveProgress)
        {
            // Only looked up when progress is saved, so the menu fields are used only on paths
            // where saveProgress is true.
            ingameMenu = GameObject.Find("MenuController").GetComponent<OVIngameMenu>();
        }

        if(!usedForSteamWorkShop)
        {
            if(inCreatorMode)
            {
                createLevelStructure();
            }
            else
            {
                if(debugMode)
                {
                    levelMapper = new OVLevelMapper();
                    loadLevel(levelName);
                    startLevel();

                }
                else
                {
                    levelMapper = new OVLevelMapper();
                    levelMapper.setLevelTypeFromPP();
                    levelMapper.setSubLevelID(PlayerPrefs.GetInt("LoadLevelID"));

                    Debug.Log("LoadLevel: " + levelMapper.getCurrentLevelName());

                    levelName = levelMapper.getCurrentLevelName();
                    loadLevel(levelName);
                    startLevel();

                    if (!playRandomBackgroundMusic)
                    {
                        setMusic();
                    }
                    else
                    {
                        playRandomMusic();
                    }
                }

                levelMapper.SetSteamController(steamController);
            }
        }

    }

	/// <summary>
	/// Editor input only: holding the left mouse button places tiles and holding the right deletes
	/// them. Both use GetKey, so they repeat every frame while the button is held.
	/// </summary>
	void Update () {

	    if(inCreatorMode)
        {
            if(Input.GetKey(KeyCode.Mouse0))
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, 100))
                {
                    // Tiles normally go only on background cells; tile ID 2 may go on anything
                    // that is not tagged FakeGround.
                    if (hit.collider.tag == "Background" || (tileID == 2 && hit.collider.tag != "FakeGround"))
                    {
                        // Placed one unit toward the camera from the hit cell, so it sits in front
                        // of the background cell.
                        Vector3 pos = new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y, hit.collider.transform.position.z - 1.0f);

                        secondLastPlacedTile = lastPlacedTile;
                        lastPlacedTile = placeTile(pos);

                        if (tileID == 3 || tileID == 4)
                        {
                            adjustSpikes(lastPlacedTile);
                        }
                        else if (tileID == 6)
                        {
                            adjustDoor(lastPlacedTile);
                        }
                        else if (tileID == 9)
                        {
                            // The first teleporter only raises the flag; the second names both and
                            // links each to the other's name, which is how the pair is found again
                            // at runtime and on delete.
                            if (connectTeleports == false)
                            {
                                connectTeleports = true;
                            }
                            else
                            {
                                connectTeleports = false;

                                // Time.time does not change within a frame, so both names get the
                                // same hash suffix; the "Teleport" and "Teleport2" prefixes keep
                                // them distinct.
                                secondLastPlacedTile.name = "Teleport" + calculateMD5Hash(Time.time.ToString());
                                lastPlacedTile.name = "Teleport2" + calculateMD5Hash(Time.time.ToString());

                                lastPlacedTile.GetComponent<OVTeleporter>().referenceTeleporterName = secondLastPlacedTile.name;
                                secondLastPlacedTile.GetComponent<OVTeleporter>().referenceTeleporterName = lastPlacedTile.name;
                            }
                        }
                        else if (tileID == 11)
                        {
                            adjustRightPlant(lastPlacedTile);
                        }
                        else if (tileID == 12)
                        {
                            adjustLeftPlant(lastPlacedTile);
                        }
                        else if (tileID == 19)
                        {
                            // Same pairing scheme as teleporters; placeTile spawns tiles[tileID +
                            // 1] for the second one, which becomes the receiver and points back to
                            // the activator.
                            if (connectActivatorButton == false)
                            {
                                connectActivatorButton = true;
                            }
                            else
                            {
                                connectActivatorButton = false;

                                secondLastPlacedTile.name = "ButtonActivator" + calculateMD5Hash(Time.time.ToString());
                                lastPlacedTile.name = "ButtonReceiver" + calculateMD5Hash(Time.time.ToString());

                                lastPlacedTile.GetComponent<OVActivatorButton>().referenceName = secondLastPlacedTile.name;
                                lastPlacedTile.GetComponent<OVActivatorButton>().activatorButtonType = OVActivatorButton.ActivatorButtonType.Receiver;
                                secondLastPlacedTile.GetComponent<OVActivatorButton>().referenceName = lastPlacedTile.name;
                                secondLastPlacedTile.GetComponent<OVActivatorButton>().activatorButtonType = OVActivatorButton.ActivatorButtonType.Activator;
                            }
                        }
                    }
                }
            }
            else if (Input.GetKey(KeyCode.Mouse1))
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // Never deletes the background grid or the object named "UI"; anything else under
                // the cursor is destroyed.
                if (Physics.Raycast(ray, out hit, 100) && hit.collider.tag != "Background" && hit.collider.name != "UI")
                {

                    if (hit.collider.gameObject.GetComponent<OVTeleporter>() != null)
                    {
                        // A linked piece also deletes its partner by name; an unlinked one can
                        // only be the first of an unfinished pair, so the pairing flag is cleared
                        // instead.
                        if (hit.collider.gameObject.GetComponent<OVTeleporter>().referenceTeleporterName != string.Empty)
                        {
                            Destroy(GameObject.Find(hit.collider.gameObject.GetComponent<OVTeleporter>().referenceTeleporterName));
                        }
                        else
                        {
                            connectTeleports = false;
                        }
                    }

                    if (hit.collider.gameObject.GetComponent<OVActivatorButton>() != null)
                    {
                        if (hit.collider.gameObject.GetComponent<OVActivatorButton>().referenceName != string.Empty)
                        {
                            Destroy(GameObject.Find(hit.collider.gameObject.GetComponent<OVActivatorButton>().referenceName));
                        }
                        else
                        {
                            connectActivatorButton = false;
                        }
                    }

                    Destroy(hit.collider.gameObject);
                }
            }
        }
	}

    /// <summary>
    /// Called on a tile change while a teleporter pair is half placed: destroys the unpaired tile
    /// and clears the flag, so no orphan teleporter stays in the level.
    /// </summary>
    void resetTeleportCounterIfNeeded()
    {
        if(connectTeleports)
        {
            connectTeleports = false;
            Destroy(lastPlacedTile);
        }
    }

    void resetActivatorCounterIfNeeded()
    {
        if (connectActivatorButton)
        {
            connectActivatorButton = false;
            Destroy(lastPlacedTile);
        }
    }

    /// <summary>
    /// Clears any unfinished pair before switching, because the pairing logic in Update assumes
    /// both tiles of a pair share one tile ID.
    /// </summary>
    public void changeTile(int tileID)
    {
        resetTeleportCounterIfNeeded();
        resetActivatorCounterIfNeeded();

        this.tileID = tileID;
    }

    /// <summary>
    /// Builds an empty editable level: a root object with an "Area" child that receives all placed
    /// tiles. The root's position matches the one createLevel uses for loaded areas.
    /// </summary>
    void createLevelStructure()
    {
        GameObject newLevel = new GameObject();
        newLevel.name = "NewLevel";
        this.newLevel = newLevel;

        GameObject area = new GameObject();
        area.name = "Area";
        area.transform.parent = newLevel.transform;

        newLevel.transform.position = new Vector3(10.5f, 10.5f, 1.0f);

        setUpArea(area);
    }

    /// <summary>
    /// Instantiates the selected prefab under area at the given position. While an activator pair
    /// is open, it uses the next prefab, e.g. tile 19 places tiles[20] for the receiver.
    /// </summary>
    GameObject placeTile(Vector3 position)
    {
        int tmpTileID = tileID;

        if(connectActivatorButton)
        {
            tmpTileID = tileID + 1;
        }

        GameObject g = Instantiate(tiles[tmpTileID]);
        g.transform.position = position;
        g.transform.parent = area.transform;

        return g;
    }

    /// <summary>
    /// Turns a new door away from a neighbouring tile found within 0.5 units, checking above, then
    /// left, then right. The first hit wins. In every case it then shifts 0.25 units along the
    /// door's new local up.
    /// </summary>
    void adjustDoor(GameObject g)
    {
        // Mask for every physics layer except layer 8, so objects on that layer are ignored by the
        // neighbour probes below.
        LayerMask mask = 1 << 8;
        mask = ~mask;

        if(Physics.Raycast(g.transform.position, Vector3.up, 0.5f, mask))
        {
            g.transform.rotation = g.transform.rotation * Quaternion.Euler(0.0f, 0.0f, 180.0f);
            g.transform.position = g.transform.position + 0.25f * g.transform.up;
        }
        else if(Physics.Raycast(g.transform.position, Vector3.left, 0.5f, mask))
        {
            g.transform.rotation = g.transform.rotation * Quaternion.Euler(0.0f, 0.0f, -90.0f);
            g.transform.position = g.transform.position + 0.25f * g.transform.up;
        }
        else if (Physics.Raycast(g.transform.position, Vector3.right, 0.5f, mask))
        {
            g.transform.rotation = g.transform.rotation * Quaternion.Euler(0.0f, 0.0f, 90.0f);
            g.transform.position = g.transform.position + 0.25f * g.transform.up;
        }
        else
        {
            g.transform.position = g.transform.position + 0.25f * g.transform.up;
        }
    }

    /// <summary>
    /// Rotates a left plant about the x axis toward a neighbour checked above, below, right and
    /// left in that order. It then drops it half a unit along its rotated local up, so the offset
    /// follows the chosen orientation.
    /// </summary>
    void adjustLeftPlant(GameObject g)
    {
        LayerMask mask = 1 << 8;
        mask = ~mask;

        if (Physics.Raycast(g.transform.position, Vector3.up, 0.5f, mask))
        {
            g.transform.rotation = g.transform.rotation * Quaternion.Euler(90.0f, 0.0f, 0.0f);
        }
        else if (Physics.Raycast(g.transform.position, -Vector3.up, 0.5f, mask))
        {
            g.transform.rotation = g.transform.rotation * Quaternion.Euler(-90.0f, 0.0f, 0.0f);
        }
        else if (Physics.Raycast(g.transform.position, Vector3.right, 0.5f, mask))
        {
            g.transform.rotation = g.transform.rotation * Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
        else if (Physics.Raycast(g.transform.position, Vector3.left, 0.5f, mask))
        {
            g.transform.rotation = g.transform.rotation * Quaternion.Euler(180.0f, 0.0f, 0.0f);
        }
        
        g.transform.position = g.transform.position - 0.5f * g.transform.up;
    }

    /// <summary>
    /// Mirror of adjustLeftPlant with left and right swapped in the probe order and in the final
    /// rotation.
    /// </summary>
    void adjustRightPlant(GameObject g)
    {
        LayerMask mask = 1 << 8;
        mask = ~mask;

        if (Physics.Raycast(g.transform.position, Vector3.up, 0.5f, mask))
        {
            g.transform.rotation = g.transform.rotation * Quaternion.Euler(90.0f, 0.0f, 0.0f);
        }
        else if (Physics.Raycast(g.transform.position, -Vector3.up, 0.5f, mask))
        {
            g.transform.rotation = g.transform.rotation * Quaternion.Euler(-90.0f, 0.0f, 0.0f);
        }
        else if (Physics.Raycast(g.transform.position, Vector3.left, 0.5f, mask))
        {
            g.transform.rotation = g.transform.rotation * Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
        else if (Physics.Raycast(g.transform.position, Vector3.right, 0.5f, mask))
        {
            g.transform.rotation = g.transform.rotation * Quaternion.Euler(-180.0f, 0.0f, 0.0f);
        }
        
        g.transform.position = g.transform.position - 0.5f * g.transform.up;
    }

    /// <summary>
    /// Turns spikes away from a neighbour above, left or right, in that order, with no rotation
    /// when none is found. It then moves them half a unit against their new local up, toward the
    /// cell they were placed on.
    /// </summary>
    void adjustSpikes(GameObject g)
    {
        LayerMask mask = 1 << 8;
        mask = ~mask;

        if (Physics.Raycast(g.transform.position, Vector3.up, 0.5f, mask))
        {
            g.transform.rotation = g.transform.rotation * Quaternion.Euler(0.0f, 0.0f, 180.0f);
        }
        else if (Physics.Raycast(g.transform.position, Vector3.left, 0.5f, mask))
        {
            g.transform.rotation = g.transform.rotation * Quaternion.Euler(0.0f, 0.0f, 90.0f);
        }
        else if (Physics.Raycast(g.transform.position, Vector3.right, 0.5f, mask))
        {
            g.transform.rotation = g.transform.rotation * Quaternion.Euler(0.0f, 0.0f, -90.0f);
        }

        g.transform.position = g.transform.position + g.transform.up * -0.5f;
    }

    /// <summary>
    /// Serializes every direct child of area as an OVSaveObject holding its tile ID, position and
    /// rotation. Paired tiles also store their own name and their partner's name. An empty
    /// tmpLevelName saves under levelName. FileMode.Create overwrites an existing file.
    /// </summary>
    public void saveLevel(string tmpLevelName)
    {
        setUpArea(overrideArea);

        List<OVSaveObject> referenceList = new List<OVSaveObject>();

        foreach(Transform t in area.transform)
        {
            OVSaveObject o = new OVSaveObject(getIDForObject(t.gameObject), t.position, t.rotation);
            
            if(t.gameObject.tag == "Teleporter")
            {
                o.objRef = t.gameObject.GetComponent<OVTeleporter>().referenceTeleporterName;
                o.overrideName = t.gameObject.name;
            }

            if (t.gameObject.tag == "ActivatorButton")
            {
                o.objRef = t.gameObject.GetComponent<OVActivatorButton>().referenceName;
                o.overrideName = t.gameObject.name;
            }

            // Skips an object the list already holds, per OVSaveObject's own equality.
            if (referenceList.Contains(o) == false)
            {
                referenceList.Add(o);
            }
        }

        string path = Application.dataPath + "/StreamingAssets/" + levelName;

        if(tmpLevelName != string.Empty)
        {
            path = Application.dataPath + "/StreamingAssets/" + tmpLevelName;
        }

        FileStream file = new FileStream(path, FileMode.Create);
        BinaryFormatter format = new BinaryFormatter();
        try
        {
            format.Serialize(file, referenceList);
        }
        finally
        {
            // Closes the file even when serialization throws, so the level file is not left
            // locked.
            file.Close();
            Debug.Log("Done with Serialization");
        }
    }

    /// <summary>
    /// Debug mode replays levelName; otherwise the mapper advances to the next sub-level and its
    /// file is loaded and started.
    /// </summary>
    public void loadNextLevel()
    {
 		if(debugMode)
        {
            loadLevel(levelName);
            startLevel();    
        }
        else
        {
            levelMapper.setSubLevelIDToNextLevel();
            levelName = levelMapper.getCurrentLevelName();
            loadLevel(levelName);
            startLevel();
        }
    }

    /// <summary>
    /// Coroutine that fades the camera to full grayscale, loads the next level and fades back. It
    /// first waits for rampOffset to reach 0, so it does not start while another fade is running.
    /// At speed 1 each half of the fade takes about one second of frame time.
    /// </summary>
    public IEnumerator loadNextLevelWithFade()
    {
        Grayscale grayScale = cam.GetComponent<Grayscale>();
        grayScale.enabled = true;

        float speed = 1.0f;

        while (grayScale.rampOffset != 0)
        {
            yield return null;
        }

        while (grayScale.rampOffset > -1.0f)
        {
            grayScale.rampOffset -= Time.deltaTime * speed;
            yield return null;
        }

        // Clamped because the loop can step past -1 on the last frame.
        grayScale.rampOffset = -1.0f;

        if (debugMode)
        {
            loadLevel(levelName);
            startLevel();
        }
        else
        {
            levelMapper.setSubLevelIDToNextLevel();
            levelName = levelMapper.getCurrentLevelName();
            loadLevel(levelName);
            startLevel();
        }
        
        while (grayScale.rampOffset < 0)
        {
            grayScale.rampOffset += Time.deltaTime * speed;
            yield return null;
        }

        grayScale.rampOffset = 0.0f;
        grayScale.enabled = false;
    }

    public void reloadLevel()
    {
        loadLevel(levelName);
        startLevel();
    }

    /// <summary>
    /// Same fade sequence as loadNextLevelWithFade, but loads tmpLevelName. The twisted sub-level
    /// 14 is routed to the golem prefab for MINDCUBE. With MINDCUBE in creator mode, nothing is
    /// loaded between the two fades.
    /// </summary>
    public IEnumerator loadLevelWithFade(string tmpLevelName)
    {
        Grayscale grayScale = cam.GetComponent<Grayscale>();
        grayScale.enabled = true;

        float speed = 1.0f;

        while (grayScale.rampOffset != 0)
        {
            yield return null;
        }

        while (grayScale.rampOffset > -1.0f)
        {
            grayScale.rampOffset -= Time.deltaTime * speed;
            yield return null;
        }

        grayScale.rampOffset = -1.0f;

        if (playerType == PlayerType.MINDCUBE)
        {
            if ((!inCreatorMode && !debugMode))
            {
                if (levelMapper.currentMainLevelType == OVLevelMapper.LevelType.twisted && levelMapper.subLevelID == 14)
                {
                    LoadGolemLevel();
                }
                else
                {
                    loadLevel(tmpLevelName);
                    startLevel();
                }
            }
            else if (!inCreatorMode)
            {
                loadLevel(tmpLevelName);
                startLevel();
            }
        }
        else if(playerType == PlayerType.MINDREFLECTION)
        {
            loadLevel(tmpLevelName);
            startLevel();
        }

        while (grayScale.rampOffset < 0)
        {
            grayScale.rampOffset += Time.deltaTime * speed;
            yield return null;
        }

        grayScale.rampOffset = 0.0f;
        grayScale.enabled = false;
    }

    /// <summary>
    /// Tears down the current area, reads the level file into save objects and rebuilds it with
    /// createLevel. It does not place or enable the player; callers follow with startLevel. An
    /// empty tmpLevelName falls back to levelName.
    /// </summary>
    public void loadLevel(string tmpLevelName)
    {
        clearLevel();

        if(playerType == PlayerType.MINDCUBE)
        {
            if (!inCreatorMode && !debugMode)
            {
                // This level has no file: the golem prefab replaces it, and LoadGolemLevel also
                // positions and enables the player.
                if (levelMapper.currentMainLevelType == OVLevelMapper.LevelType.twisted && levelMapper.subLevelID == 14)
                {
                    LoadGolemLevel();
                    return;
                }
            }
        }
        
        List<OVSaveObject> referenceList = new List<OVSaveObject>();

        string path = Application.dataPath + "/StreamingAssets/" + levelName;

        if (tmpLevelName != string.Empty)
        {
            path = Application.dataPath + "/StreamingAssets/" + tmpLevelName;
        }

        FileStream file = new FileStream(path, FileMode.Open);
        try
        {
            // Read through OVSaveObject.readList rather than this class's BinaryFormatter, so the
            // two must agree on the file format.
            referenceList = OVSaveObject.readList(file);
        }
        finally
        {
            file.Close();
            
            Debug.Log("Done with Deserialization");
        }
        
        if (saveProgress)
        {
            if (playerType == PlayerType.MINDCUBE)
            {
                player.GetComponent<OVPlayerController>().resetAchievements();
            }
            else if(playerType == PlayerType.MINDREFLECTION)
            {
                player.GetComponent<OVBallPlayer>().resetAchievements();
            }

            ingameMenu.inGameAchievementsLabel.text = "0 OUT OF 3";
            ingameMenu.levelNameNameLabel.text = levelMapper.getCurrentmainLevelTypeAsGUIString();
            // Shown one-based, e.g. subLevelID 4 reads "5".
            ingameMenu.levelNameNumberLabel.text = "" + (levelMapper.subLevelID + 1);

           
            // 14 is the last sub-level here, so the next-level button is hidden.
            if (levelMapper.subLevelID == 14)
            {
                ingameMenu.nextLevelButton.gameObject.SetActive(false);
            }

            setBackground();
        }

        if(playRandomBackgroundMusic)
        {
            playRandomMusic();
        }

        if(!debugMode)
        {
            SetLut();
        }

        createLevel(referenceList);
    }

    /// <summary>
    /// Loads a level file from an absolute path and starts it at once. It skips the menu,
    /// achievement, background and colour-lookup updates that loadLevel makes.
    /// </summary>
    public void LoadSteamworkshopLevel(string fullPath)
    {      
        clearLevel();

        List<OVSaveObject> referenceList = new List<OVSaveObject>();

        FileStream file = new FileStream(fullPath, FileMode.Open);
        try
        {
            referenceList = OVSaveObject.readList(file);

        }
        finally
        {
            file.Close();
        }

        createLevel(referenceList);
        startLevel();

        if (playRandomBackgroundMusic)
        {
            playRandomMusic();
        }
    }

    /// <summary>
    /// Replaces a file-based level with a fresh instance of the golem prefab, destroying the
    /// previous instance first. It repeats the menu, achievement, background and colour updates of
    /// loadLevel, and the player setup of startLevel. The spawn position is fixed at (12, 3, -1)
    /// instead of coming from a spawn point.
    /// </summary>
    void LoadGolemLevel()
    {
        if(savedGolemLevel != null)
        {
            Destroy(savedGolemLevel);
        }

        GameObject golem = Instantiate(golemLevel);
        savedGolemLevel = golem;
        golem.SetActive(true);

        player.transform.position = new Vector3(12.0f, 3.0f, -1.0f);
        setUpArea(golem);

        if (playerType == PlayerType.MINDCUBE)
        {
            player.GetComponent<OVPlayerController>().resetAchievements();
        }
        else if (playerType == PlayerType.MINDREFLECTION)
        {
            player.GetComponent<OVBallPlayer>().resetAchievements();
        }

        ingameMenu.inGameAchievementsLabel.text = "0 OUT OF 3";
        ingameMenu.levelNameNameLabel.text = levelMapper.getCurrentmainLevelTypeAsGUIString();
        ingameMenu.levelNameNumberLabel.text = "" + (levelMapper.subLevelID + 1);

        if (levelMapper.subLevelID == 14)
        {
            ingameMenu.nextLevelButton.gameObject.SetActive(false);
        }

        setBackground();
        SetLut();

        // The player is disabled while it is moved and re-parented, then re-enabled below with its
        // death flag cleared.
        player.SetActive(false);
        player.transform.position = new Vector3(12.0f, 3.0f, -1.0f);
        this.inCreatorMode = false;
        player.transform.parent = area.transform;

        if (playerType == PlayerType.MINDCUBE)
        {
            player.GetComponent<OVPlayerController>().animator.gameObject.SetActive(true);

            player.SetActive(true);
            player.GetComponent<OVPlayerController>().isDead = false;
            player.GetComponent<OVPlayerController>().enabled = true;
        }
        else if (playerType == PlayerType.MINDREFLECTION)
        {
            player.SetActive(true);
            player.GetComponent<OVBallPlayer>().isDead = false;
            player.GetComponent<OVBallPlayer>().enabled = true;
        }
    }

    /// <summary>
    /// Returns the whole file as UTF-8 text; the file stream is closed when StreamToString disposes
    /// its reader.
    /// </summary>
    public string getStringFromLevelData(string path)
    {
        FileStream file = new FileStream(path, FileMode.Open);
        return StreamToString(file);
    }

    /// <summary>
    /// Rewinds first, so a stream that was already read is returned in full; disposing the reader
    /// also disposes the stream.
    /// </summary>
    public string StreamToString(Stream stream) 
    {
        stream.Position = 0;
        using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }

    /// <summary>
    /// Unparents the player before destroying area, so the player survives the teardown.
    /// </summary>
    public void clearLevel()
    {
        player.transform.parent = null;
        Destroy(area);
    }

    /// <summary>
    /// Toggles between editing and playing the current edit. From the editor it saves to
    /// "TestLevel" and starts it; from play it reloads "TestLevel" and re-enters creator mode with
    /// the player disabled. Ignored while the MINDCUBE player is rotating.
    /// </summary>
    public void testLevel()
    {
        if(playerType == PlayerType.MINDCUBE)
        {
            if (player.GetComponent<OVPlayerController>().isRotating)
            {
                return;
            }
        }
            

        if(inCreatorMode)
        {
            saveLevel("TestLevel");

            startLevel();
        }
        else
        {
            player.SetActive(false);
            player.transform.parent = null;

            loadLevel("TestLevel");

            inCreatorMode = true;

            area.transform.rotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
        }
    }

    /// <summary>
    /// Restarts through the fade coroutine; debug mode restarts the "TestLevel" file instead of
    /// levelName.
    /// </summary>
    public void resetLevel()
    {
        if(debugMode)
        {
            StartCoroutine(loadLevelWithFade("TestLevel"));
        }
        else
        {
            StartCoroutine(loadLevelWithFade(levelName));
        }
        
    }

    /// <summary>
    /// Creates a new area at the same position as the editor's level root and makes it current
    /// through setUpArea. It then instantiates tiles[o.ID] for each save object. Paired tiles get
    /// their saved names back, so partner lookups by name still match.
    /// </summary>
    void createLevel(List<OVSaveObject> referenceList)
    {
        GameObject area = new GameObject();
        area.transform.position = new Vector3(10.5f, 10.5f, 1.0f);

        setUpArea(area);

        area.name = levelName;

        foreach (OVSaveObject o in referenceList)
        {
            GameObject g = Instantiate(tiles[o.ID]);

            if (g.tag == "Teleporter")
            {
                g.GetComponent<OVTeleporter>().referenceTeleporterName = o.objRef;
                g.name = o.overrideName;
            }

            if (g.tag == "ActivatorButton")
            {
                g.GetComponent<OVActivatorButton>().referenceName = o.objRef;
                g.name = o.overrideName;
            }

            g.transform.position = o.returnPos();
            g.transform.rotation = o.returnRot();
            g.transform.parent = area.transform;
        }
    }

    /// <summary>
    /// Hides spawn point and special item visuals, moves the player to a spawn point, parents it
    /// under area and re-enables it as playable. With several spawn points the player ends at
    /// whichever the search returns last. Clearing inCreatorMode here stops Update from editing.
    /// </summary>
    void startLevel()
    {
        player.SetActive(false);

        GameObject[] spawnPoints = GameObject.FindGameObjectsWithTag("SpawnPoint");

        foreach (GameObject g in spawnPoints)
        {
            g.GetComponent<MeshRenderer>().enabled = false;
            g.GetComponent<Collider>().enabled = false;
            g.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;

            player.transform.position = g.transform.position;
        }

        GameObject[] specialItems = GameObject.FindGameObjectsWithTag("SpecialItem");

        foreach (GameObject g in specialItems)
        {
            g.GetComponent<MeshRenderer>().enabled = false;
            // Made a trigger, so the item no longer blocks movement while its mesh is hidden.
            g.GetComponent<Collider>().isTrigger = true;
        }

        this.inCreatorMode = false;

        player.transform.parent = area.transform;

        if (playerType == PlayerType.MINDCUBE)
        {
            player.GetComponent<OVPlayerController>().animator.gameObject.SetActive(true);

            player.SetActive(true);
            player.GetComponent<OVPlayerController>().isDead = false;
            player.GetComponent<OVPlayerController>().enabled = true;
        }
        else if (playerType == PlayerType.MINDREFLECTION)
        {
            player.SetActive(true);
            player.GetComponent<OVBallPlayer>().isDead = false;
            player.GetComponent<OVBallPlayer>().enabled = true;
        }
    }

    /// <summary>
    /// Single point that switches the current level: keeps area and overrideArea equal, resets the
    /// area's and player's rotation and hands the area to the active player controller as its
    /// currentLevel.
    /// </summary>
    void setUpArea(GameObject newArea)
    {
        overrideArea = newArea;
        this.area = newArea;
        area.transform.rotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);

        if (playerType == PlayerType.MINDCUBE)
        {
            player.GetComponent<OVPlayerController>().currentLevel = newArea;
        }
        else if (playerType == PlayerType.MINDREFLECTION)
        {
            player.GetComponent<OVBallPlayer>().currentLevel = newArea;
        }
        player.transform.rotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
    }

    /// <summary>
    /// Maps a scene object back to its tile index for saving, by comparing its name with each
    /// prefab name plus the "(Clone)" suffix Unity appends on Instantiate. The tag tests sit inside
    /// the loop, so a paired tile that fails the first name test returns 9, 19 or 20 at once.
    /// Returns 999999 and logs an error when nothing matches.
    /// </summary>
    int getIDForObject(GameObject g)
    {
        for (int i = 0; i < tiles.Length; i++)
        {
            // Also accepts the same suffix followed by a trailing space.
            if (g.name == tiles[i].name + "(Clone)" || g.name == tiles[i].name + "(Clone) ")
            {
                return i;
            }
            else if (g.tag == "Teleporter")
            {
                return 9;
            }
            else if (g.tag == "ActivatorButton")
            {
                if (g.GetComponent<OVActivatorButton>().activatorButtonType == OVActivatorButton.ActivatorButtonType.Activator)
                {
                    return 19;
                }
                else
                {
                    return 20;
                }
            }
        }
        Debug.LogError("Tile ID does not match tile pattern: " + g.name);
        return 999999;
    }

    /// <summary>
    /// Returns the MD5 of the ASCII bytes of input as 32 uppercase hex characters, two per byte;
    /// used here only to make unique object names.
    /// </summary>
    public string calculateMD5Hash(string input)
    {
        MD5 md5 = System.Security.Cryptography.MD5.Create();
        byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
        byte[] hash = md5.ComputeHash(inputBytes);

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            sb.Append(hash[i].ToString("X2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Resets the on-screen counter and passes the value to the mapper to store for the current
    /// sub-level.
    /// </summary>
    public void setAchievementsForLevel(int i)
    {
        ingameMenu.inGameAchievementsLabel.text = "0 OUT OF 3";
        levelMapper.saveAchievementsForSubLevel(i);
    }

    /// <summary>
    /// Picks the background as three images per level type plus a band from the sub-level.
    /// Sub-levels 0–4 add 0, 5–9 add 1 and 10 and above add 2. For example, calm at sub-level 7
    /// gives 3 + 1 = 4, and twisted at 14 gives 18 + 2 = 20, so the array needs at least 21
    /// entries.
    /// </summary>
    public void setBackground()
    {
        int index = 0;

        if(levelMapper.currentMainLevelType == OVLevelMapper.LevelType.simple)
        {
            index += 0;
        }
        else if (levelMapper.currentMainLevelType == OVLevelMapper.LevelType.calm)
        {
            index += 3;
        }
        else if (levelMapper.currentMainLevelType == OVLevelMapper.LevelType.bright)
        {
            index += 6;
        }
        else if (levelMapper.currentMainLevelType == OVLevelMapper.LevelType.creative)
        {
            index += 9;
        }
        else if (levelMapper.currentMainLevelType == OVLevelMapper.LevelType.clouded)
        {
            index += 12;
        }
        else if (levelMapper.currentMainLevelType == OVLevelMapper.LevelType.aggressive)
        {
            index += 15;
        }
        else if (levelMapper.currentMainLevelType == OVLevelMapper.LevelType.twisted)
        {
            index += 18;
        }

        if(levelMapper.subLevelID < 5)
        {
            index += 0;
        }
        else if(levelMapper.subLevelID < 10)
        {
            index += 1;
        }
        else
        {
            index += 2;
        }

        background.sprite = backgroundImages[index];
    }

    /// <summary>
    /// Stops the current track and plays a clip chosen uniformly from backgroundMusic; Random.Range
    /// with ints excludes the upper bound, so every index is valid.
    /// </summary>
    public void playRandomMusic()
    {
        GetComponent<AudioSource>().Stop();
        int i = Random.Range(0, backgroundMusic.Length);
        GetComponent<AudioSource>().clip = backgroundMusic[i];
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Sub-levels 5 and 10 are where setMusic's band changes, so only there does the track need to
    /// switch.
    /// </summary>
    public void changeMusicIfNeeded()
    {
        Debug.Log(levelMapper.subLevelID);

        if(levelMapper.subLevelID == 5 || levelMapper.subLevelID == 10)
        {
            setMusic();
        }
    }

    /// <summary>
    /// Uses the same type-times-three plus sub-level band index as setBackground, so
    /// backgroundMusic needs the same 21-slot layout.
    /// </summary>
    public void setMusic()
    {
        GetComponent<AudioSource>().Stop();

        int index = 0;

        if (levelMapper.currentMainLevelType == OVLevelMapper.LevelType.simple)
        {
            index += 0;
        }
        else if (levelMapper.currentMainLevelType == OVLevelMapper.LevelType.calm)
        {
            index += 3;
        }
        else if (levelMapper.currentMainLevelType == OVLevelMapper.LevelType.bright)
        {
            index += 6;
        }
        else if (levelMapper.currentMainLevelType == OVLevelMapper.LevelType.creative)
        {
            index += 9;
        }
        else if (levelMapper.currentMainLevelType == OVLevelMapper.LevelType.clouded)
        {
            index += 12;
        }
        else if (levelMapper.currentMainLevelType == OVLevelMapper.LevelType.aggressive)
        {
            index += 15;
        }
        else if (levelMapper.currentMainLevelType == OVLevelMapper.LevelType.twisted)
        {
            index += 18;
        }

        if (levelMapper.subLevelID < 5)
        {
            index += 0;
        }
        else if (levelMapper.subLevelID < 10)
        {
            index += 1;
        }
        else
        {
            index += 2;
        }

        GetComponent<AudioSource>().clip = backgroundMusic[index];
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Applies a randomly chosen colour lookup texture from OVLutChangeHelper on this object to the
    /// camera's AmplifyColorEffect.
    /// </summary>
    void SetLut()
    {
        int index = Random.Range(0, this.gameObject.GetComponent<OVLutChangeHelper>().luts.Length);

        cam.GetComponent<AmplifyColorEffect>().LutTexture = this.gameObject.GetComponent<OVLutChangeHelper>().luts[index];
    }
}
