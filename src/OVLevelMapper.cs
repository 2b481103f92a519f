/*
 * Maps a mind category and a position within it to a level name, stores the chosen category and
 * per-level achievement counts in PlayerPrefs, and passes newly earned achievements to a Steam
 * controller. The constructor fills seven ordered lists of fifteen names each.
 * currentMainLevelType picks the list and subLevelID picks the index, so every name lookup, every
 * PlayerPrefs key built from a name, and the Steam ID arithmetic depend on those two values.
 * SetSteamController must be called before saveAchievementsForSubLevel for Steam unlocks to
 * happen, though the PlayerPrefs write happens either way.
 */
using UnityEngine;
using System.Collections.Generic;

public class OVLevelMapper
{

	/// <summary>
	/// An uninitialised field of this type defaults to simple, the first member, so a fresh mapper
	/// starts in the simple list.
	/// </summary>
	public enum LevelType {simple, calm, bright, creative, clouded, aggressive, twisted};
	/// <summary>
	/// Selects which of the seven lists the name lookups use and which Steam offset applies; each
	/// setLevelType overload writes it and persists its string form.
	/// </summary>
	public LevelType currentMainLevelType;
    /// <summary>
    /// Stays null until SetSteamController runs; saveAchievementsForSubLevel checks it only after
    /// the PlayerPrefs writes.
    /// </summary>
    OVSteamController steamController;
    
	/// <summary>
	/// Each list holds fifteen names in play order and the index equals subLevelID, so reordering
	/// entries changes which name, which PlayerPrefs key and which Steam IDs a position maps to.
	/// </summary>
	private List<string> simpleMindLevels;
	private List<string> calmMindLevels;
	private List<string> brightMindLevels;
	private List<string> creativeMindLevels;
	private List<string> cloudedMindLevels;
	private List<string> aggressiveMindLevels;
	private List<string> twistedMindLevels;
	
	/// <summary>
	/// Zero-based index into the current list with a valid range of 0 to 14; it also sets the Steam
	/// ID offset of three per level.
	/// </summary>
	public int subLevelID;

	
	//Constructors
	public OVLevelMapper(){
	
		// Lists are built here so name lookups work right after construction.
		initLevelMapper();
	}
	//Public Functions
	//========================
	//SETUP FUNCTIONS
	//========================
	
	public void initLevelMapper(){
		
		// Assigning fresh lists means a second call resets the contents instead of appending
		// duplicates.
		simpleMindLevels = new List<string>();
		calmMindLevels = new List<string>();
		brightMindLevels = new List<string>();
		creativeMindLevels = new List<string>();
		cloudedMindLevels = new List<string>();
		aggressiveMindLevels = new List<string>();
		twistedMindLevels = new List<string>();

		// Concatenating this with an int gives names such as Level1; the last twisted entry
		// appends a string instead.
		string level = "Level";

		simpleMindLevels.Add(level+1);
		simpleMindLevels.Add(level+2);
		simpleMindLevels.Add(level+3);
		simpleMindLevels.Add(level+4);
		simpleMindLevels.Add(level+7);
		simpleMindLevels.Add(level+99);
		simpleMindLevels.Add(level+11);
		simpleMindLevels.Add(level+14);
		simpleMindLevels.Add(level+16);
		simpleMindLevels.Add(level+17);
		simpleMindLevels.Add(level+23);
		simpleMindLevels.Add(level+30);
		simpleMindLevels.Add(level+48);
		simpleMindLevels.Add(level+74);

		simpleMindLevels.Add(level+24);


		calmMindLevels.Add(level+5);
		calmMindLevels.Add(level+6);
		calmMindLevels.Add(level+8);
		calmMindLevels.Add(level+9);
		calmMindLevels.Add(level+13);
		calmMindLevels.Add(level+15);
		calmMindLevels.Add(level+21);
		calmMindLevels.Add(level+22);
		calmMindLevels.Add(level+45);
		calmMindLevels.Add(level+47);

		calmMindLevels.Add(level+25);
		calmMindLevels.Add(level+10);
		calmMindLevels.Add(level+60);
		calmMindLevels.Add(level+57);
		calmMindLevels.Add(level+69);


		brightMindLevels.Add(level+12);
		brightMindLevels.Add(level+31);
		brightMindLevels.Add(level+18);
		brightMindLevels.Add(level+19);
		brightMindLevels.Add(level+27);
		brightMindLevels.Add(level+28);
		brightMindLevels.Add(level+52);
		brightMindLevels.Add(level+34);
		brightMindLevels.Add(level+39);
		brightMindLevels.Add(level+41);
		brightMindLevels.Add(level+42);

		brightMindLevels.Add(level+43);
		brightMindLevels.Add(level+51);
		brightMindLevels.Add(level+103);
		brightMindLevels.Add(level+78);

		creativeMindLevels.Add(level+84);
		creativeMindLevels.Add(level+100);
		creativeMindLevels.Add(level+49);
		creativeMindLevels.Add(level+36);
		creativeMindLevels.Add(level+53);
		creativeMindLevels.Add(level+76);
		creativeMindLevels.Add(level+77);
		creativeMindLevels.Add(level+80);
		creativeMindLevels.Add(level+63);
		creativeMindLevels.Add(level+83);
		creativeMindLevels.Add(level+46);
		creativeMindLevels.Add(level+89);
		creativeMindLevels.Add(level+90);
		creativeMindLevels.Add(level+96);

		creativeMindLevels.Add(level+40);


		cloudedMindLevels.Add(level+20);
		cloudedMindLevels.Add(level+32);
		cloudedMindLevels.Add(level+50);
		cloudedMindLevels.Add(level+61);
		cloudedMindLevels.Add(level+66);
		cloudedMindLevels.Add(level+68);
		cloudedMindLevels.Add(level+82);
		cloudedMindLevels.Add(level+86);
		cloudedMindLevels.Add(level+87);
		cloudedMindLevels.Add(level+88);
		cloudedMindLevels.Add(level+94);

		cloudedMindLevels.Add(level+101);
		cloudedMindLevels.Add(level+104);
		cloudedMindLevels.Add(level+95);
		cloudedMindLevels.Add(level+97);


		aggressiveMindLevels.Add(level+26);
		aggressiveMindLevels.Add(level+29);
		aggressiveMindLevels.Add(level+33);
		aggressiveMindLevels.Add(level+44);
		aggressiveMindLevels.Add(level+55);
		aggressiveMindLevels.Add(level+56);
		aggressiveMindLevels.Add(level+64);
		aggressiveMindLevels.Add(level+65);
		aggressiveMindLevels.Add(level+70);
		aggressiveMindLevels.Add(level+71);
		aggressiveMindLevels.Add(level+73);

		aggressiveMindLevels.Add(level+81);
		aggressiveMindLevels.Add(level+85);
		aggressiveMindLevels.Add(level+92);
		aggressiveMindLevels.Add(level+93);

		twistedMindLevels.Add(level+72);
		twistedMindLevels.Add(level+35);
		twistedMindLevels.Add(level+37);
		twistedMindLevels.Add(level+38);
		twistedMindLevels.Add(level+58);
		twistedMindLevels.Add(level+59);
		twistedMindLevels.Add(level+62);
		twistedMindLevels.Add(level+67);
		twistedMindLevels.Add(level+75);
		twistedMindLevels.Add(level+79);
		twistedMindLevels.Add(level+91);

		twistedMindLevels.Add(level+98);
		twistedMindLevels.Add(level+54);
		twistedMindLevels.Add(level+102);
		twistedMindLevels.Add(level+"Boss");
	}

	

	//========================
	//LEVEL TYPE
	//========================
	public void setLevelTypeFromPP(){
		// If the key was never saved, GetString returns an empty string, which matches no branch,
		// so the type is left as it was and is then written back to PlayerPrefs.
		setLevelType(PlayerPrefs.GetString("LoadLevelMainType"));
	}

	public void setLevelType(LevelType levelTpe)
	{
		currentMainLevelType = levelTpe;
		// Persisting here is what lets setLevelTypeFromPP restore the choice later.
		PlayerPrefs.SetString("LoadLevelMainType", getCurrentmainLevelTypeAsString() );
	}

	public void setLevelType(GameObject levelButton)
	{
		// The button's GameObject name must be one of the seven strings checked by the string
		// overload, otherwise the type does not change.
		setLevelType(levelButton.name);
	}

	/// <summary>
	/// An unrecognised name keeps the previous type, and the save below still runs, so PlayerPrefs
	/// ends up holding the current type.
	/// </summary>
	public void setLevelType(string mainLevelName)
	{
		if(mainLevelName == "SimpleMind"){
			currentMainLevelType = LevelType.simple;
		}else if(mainLevelName == "CalmMind"){
			currentMainLevelType = LevelType.calm;
		}else if(mainLevelName == "BrightMind"){
			currentMainLevelType = LevelType.bright;
		}else if(mainLevelName == "CreativeMind"){
			currentMainLevelType = LevelType.creative;
		}else if(mainLevelName == "CloudedMind"){
			currentMainLevelType = LevelType.clouded;
		}else if(mainLevelName == "AggressiveMind"){
			currentMainLevelType = LevelType.aggressive;
		}else if(mainLevelName == "TwistedMind"){
			currentMainLevelType = LevelType.twisted;
		}

		PlayerPrefs.SetString("LoadLevelMainType", getCurrentmainLevelTypeAsString() );
	}


	public string getCurrentmainLevelTypeAsString()
	{
		if(currentMainLevelType == LevelType.simple){
			return "SimpleMind";
		}else if(currentMainLevelType == LevelType.calm){
			return "CalmMind";
		}else if(currentMainLevelType == LevelType.bright){
			return "BrightMind";
		}else if(currentMainLevelType == LevelType.creative){
			return "CreativeMind";
		}else if(currentMainLevelType == LevelType.clouded){
			return "CloudedMind";
		}else if(currentMainLevelType == LevelType.aggressive){
			return "AggressiveMind";
		}else if(currentMainLevelType == LevelType.twisted){
			return "TwistedMind";
		}
		// Reached only if the field holds a value outside the seven named members, for example one
		// produced by a cast.
		Debug.LogError("getCurrentmainLevelTypeAsString: currentlMainLevelTypeNotSetUp!");
		return null;
	}

	public string getCurrentmainLevelTypeAsGUIString()
	{
		if(currentMainLevelType == LevelType.simple){
			return "THE SIMPLE MIND";
		}else if(currentMainLevelType == LevelType.calm){
			return "THE CALM MIND";
		}else if(currentMainLevelType == LevelType.bright){
			return "THE BRIGHT MIND";
		}else if(currentMainLevelType == LevelType.creative){
			return "THE CREATIVE MIND";
		}else if(currentMainLevelType == LevelType.clouded){
			return "THE CLOUDED MIND";
		}else if(currentMainLevelType == LevelType.aggressive){
			return "THE AGGRESSIVE MIND";
		}else if(currentMainLevelType == LevelType.twisted){
			return "THE TWISTED MIND";
		}
		Debug.LogError("getCurrentmainLevelTypeAsString: currentlMainLevelTypeNotSetUp!");
		return null;
	}

	/// <summary>
	/// Same mapping as getCurrentmainLevelTypeAsString but for any given value, and it reads or
	/// changes no state.
	/// </summary>
	public string getLevelTypeAsString(LevelType tmpType)
	{
		if(tmpType == LevelType.simple){
			return "SimpleMind";
		}else if(tmpType == LevelType.calm){
			return "CalmMind";
		}else if(tmpType == LevelType.bright){
			return "BrightMind";
		}else if(tmpType == LevelType.creative){
			return "CreativeMind";
		}else if(tmpType == LevelType.clouded){
			return "CloudedMind";
		}else if(tmpType == LevelType.aggressive){
			return "AggressiveMind";
		}else if(tmpType == LevelType.twisted){
			return "TwistedMind";
		}
		Debug.LogError("getLevelTypeAsString: tmpType does not exists.");
		return null;
	}

	public bool hasNextLevel()
	{
		// True for indices 0 to 13, that is, whenever one more entry exists in a fifteen-entry
		// list.
		if(subLevelID < 14)
		{
			return true;
		}

		return false;
	}

	public string getCurrentLevelName()
	{
		if(currentMainLevelType == LevelType.simple){
			// An index outside 0 to 14 makes the List indexer throw ArgumentOutOfRangeException.
			return simpleMindLevels[subLevelID];
		}else if(currentMainLevelType == LevelType.calm){
			return calmMindLevels[subLevelID];
		}else if(currentMainLevelType == LevelType.bright){
			return brightMindLevels[subLevelID];
		}else if(currentMainLevelType == LevelType.creative){
			return creativeMindLevels[subLevelID];
		}else if(currentMainLevelType == LevelType.clouded){
			return cloudedMindLevels[subLevelID];
		}else if(currentMainLevelType == LevelType.aggressive){
			return aggressiveMindLevels[subLevelID];
		}else if(currentMainLevelType == LevelType.twisted){
			return twistedMindLevels[subLevelID];
		}
		Debug.LogError("OVLEvelMapper: getCurrentLevelName did not find the current main level type.");
		return string.Empty;
	}

	/// <summary>
	/// Like the parameterless overload but indexed by ID, leaving subLevelID untouched, which is
	/// how other positions are queried without moving the current one.
	/// </summary>
	public string getCurrentLevelName(int ID)
	{
		if(currentMainLevelType == LevelType.simple){
			return simpleMindLevels[ID];
		}else if(currentMainLevelType == LevelType.calm){
			return calmMindLevels[ID];
		}else if(currentMainLevelType == LevelType.bright){
			return brightMindLevels[ID];
		}else if(currentMainLevelType == LevelType.creative){
			return creativeMindLevels[ID];
		}else if(currentMainLevelType == LevelType.clouded){
			return cloudedMindLevels[ID];
		}else if(currentMainLevelType == LevelType.aggressive){
			return aggressiveMindLevels[ID];
		}else if(currentMainLevelType == LevelType.twisted){
			return twistedMindLevels[ID];
		}
		Debug.LogError("OVLEvelMapper: getCurrentLevelName did not find the current main level type.");
		return string.Empty;
	}

	public void setSubLevelID(int ID)
	{
		// Not range-checked; an ID outside 0 to 14 only fails later, when a name is looked up.
		subLevelID = ID;
	}
	public void setSubLevelIDToNextLevel()
	{
		// Capped at 14, the last index, so repeated calls stay in range.
		if(subLevelID < 14)
			subLevelID++;
	}

	public int getAchievementsForSubLevel(int levelNumber)
	{
		// The key is the level name plus _Achievements; GetInt returns 0 when the key was never
		// set.
		Debug.Log("Loading PlayerPref: "+getCurrentLevelName(levelNumber)+"_Achievements");
		return PlayerPrefs.GetInt(getCurrentLevelName(levelNumber)+"_Achievements");
	}

    public void saveAchievementsForSubLevel(int amount){
        // Uses subLevelID rather than a parameter, so the current position must be set before
        // saving.
        int levelAmount = PlayerPrefs.GetInt(getCurrentLevelName() + "_Achievements");
		// Only an improvement is recorded; an equal or lower amount changes nothing.
		if(levelAmount < amount){
			// Adds the difference to the running total: with 1 stored and an amount of 3,
			// TotalAchievements rises by 2.
			PlayerPrefs.SetInt("TotalAchievements", PlayerPrefs.GetInt("TotalAchievements")-PlayerPrefs.GetInt(getCurrentLevelName() + "_Achievements") +amount   );
			PlayerPrefs.SetInt(getCurrentLevelName() + "_Achievements", amount);
			// Saved before the Steam check so local progress survives a missing controller.
			PlayerPrefs.Save();
            if(steamController == null)
            {
                Debug.LogError("OVLevelMapper: Steamcontroller is not set up!");
                return;
            }
            int steamAchNumber = getSteamAchievementNumber();
            // Each level owns three consecutive Steam IDs, and only those between the old count
            // and the new one are unlocked. With 1 stored, an amount of 3 and a base of 51, IDs 52
            // and 53 are unlocked.
            for (int i = 0; i < 3; i++)
            {
                if(i<amount && i>=levelAmount)
                {
                    int saveId = steamAchNumber + i;
                    Debug.Log("Steam Acheivement Saved with ID: " + saveId);
                    steamController.UnlockAchievement(saveId);
                }
            }
		}
        
        
    }
    /// <summary>
    /// needed to save achievments
    /// </summary>
    public void SetSteamController(OVSteamController newController)
    {
        steamController = newController;
    }

    /// <summary>
    /// Each category spans 45 IDs (15 levels times 3) and each level spans 3. Example: calm with
    /// subLevelID 2 gives 45 + 2*3 = 51.
    /// </summary>
    public int getSteamAchievementNumber()
    {
        
        int level = 0;

        if (currentMainLevelType == LevelType.simple)
        {
            level = 0;
        }
        else if (currentMainLevelType == LevelType.calm)
        {
            level += 45;
        }
        else if (currentMainLevelType == LevelType.bright)
        {
            level += 90;
        }
        else if (currentMainLevelType == LevelType.creative)
        {
            level += 135;
        }
        else if (currentMainLevelType == LevelType.clouded)
        {
            level += 180;
        }
        else if (currentMainLevelType == LevelType.aggressive)
        {
            level += 225;
        }
        else if (currentMainLevelType == LevelType.twisted)
        {
            level += 270;
        }

        level += subLevelID * 3;
        return level;
    }
}
