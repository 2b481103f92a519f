/*
 * Checks campaign stages. The tests cover which level file a group and stage load, the labels,
 * art, music and color lookup shown, moving between stages with a fade, resets and reloads,
 * achievement counts and workshop files. MakeLevels saves a one-ground level under each needed
 * name, and the play or workshop scene then reads those files. LevelMapperTests checks the mapper
 * on its own after Frame.Reset, covering group names, stage bounds, achievement ids and the group
 * kept in PlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// Campaign stages: the example's play and workshop scenes, with level files made in its editor.
public class StageTests : SceneTest
{
    // Each level: a ground tile at (5, 5) with the spawn point in front of it.
    void MakeLevels(params string[] names)
    {
        // Every name gets the same level, so the player always spawns at (5, 5, -1).
        Start("creator");
        Type("LevelCreator changeTile 0", "click 5 5", "LevelCreator changeTile 2", "click 5 5");
        foreach (string name in names)
            Type("LevelCreator saveLevel " + name);
    }

    static string Label(string name) { return Get<Text>(name).text; }

    [Theory]
    [InlineData("CalmMind", 1, "Level6", "THE CALM MIND", 3)]
    [InlineData("TwistedMind", 7, "Level67", "THE TWISTED MIND", 19)]
    [InlineData("AggressiveMind", 14, "Level93", "THE AGGRESSIVE MIND", 17)]
    [InlineData("NoSuchMind", 0, "Level1", "THE SIMPLE MIND", 0)]     // an unknown group leaves the first
    public void AStageStartsFromItsFileWithItsLabelsArtMusicAndLut(string group, int stage, string file, string title, int art)
    {
        MakeLevels(file);
        // The arguments are the group and the zero-based stage, and the number label shows the
        // stage plus one.
        Start("play", group, stage.ToString());

        // The level root is named after its file.
        Assert.NotNull(Find(file));
        Vector3 spawn = Find("Player").transform.position;
        Assert.Equal((5f, 5f, -1f), (spawn.x, spawn.y, spawn.z));
        Assert.Equal(("0 OUT OF 3", title, (stage + 1).ToString()), (Label("AchievementsLabel"), Label("LevelNameLabel"), Label("LevelNumberLabel")));
        Assert.Equal("Background" + art, Get<SpriteRenderer>("Background").sprite.name);
        AudioSource music = Get<AudioSource>("LevelCreator");
        Assert.Equal("Music" + art, music.clip.name);
        Assert.True(music.isPlaying);
        Assert.StartsWith("Lut", Get<AmplifyColorEffect>("Camera").LutTexture.name);
        // Only the last stage, 14, lacks a next-level button.
        Assert.Equal(stage < 14, Find("NextLevelButton") != null);
    }

    [Fact]
    public void TheNextStageLoadsWhileTheCameraIsGray()
    {
        MakeLevels("Level6", "Level8");
        Start("play", "CalmMind", "1");

        Type("LevelCreator loadNextLevelWithFade", "frames 10");
        Grayscale grayscale = Get<Grayscale>("Camera");
        // Ten frames in, the camera is gray with its ramp below -0.3, and the old stage number
        // still shows.
        Assert.True(grayscale.enabled && grayscale.rampOffset < -0.3f);
        Assert.Equal("2", Label("LevelNumberLabel"));

        // Sixty more frames finish the fade: grayscale is off with its ramp at 0, Level8 is built
        // and Level6 is gone.
        Type("frames 60");
        Assert.False(grayscale.enabled);
        Assert.Equal(0, grayscale.rampOffset);
        Assert.Equal("3", Label("LevelNumberLabel"));
        Assert.NotNull(Find("Level8"));
        Assert.Null(Find("Level6"));
    }

    [Fact]
    public void TheLastStageStaysLastAndRestartsRebuildIt()
    {
        MakeLevels("Level69");
        Start("play", "CalmMind", "14");
        GameObject first = Find("Level69");

        // Stage 14 has no next stage, so loadNextLevel rebuilds Level69 and the label stays 15.
        Type("LevelCreator loadNextLevel");
        GameObject next = Find("Level69");
        Type("LevelCreator resetLevel", "frames 70");
        GameObject reset = Find("Level69");
        Type("LevelCreator reloadLevel");

        Assert.Equal("15", Label("LevelNumberLabel"));
        // Four distinct roots show that next, reset and reload each built a new copy, yet only one
        // Level69 exists at the end.
        Assert.Equal(4, new[] { first, next, reset, Find("Level69") }.Distinct().Count());
        Assert.Equal(1, UnityEngine.Object.FindObjectsOfType<GameObject>().Count(g => g.name == "Level69"));
    }

    [Fact]
    public void TheMusicChangesWhenStage6BeginsOrAtRandom()
    {
        MakeLevels("Level13", "Level15");
        OVLevelCreator creator = Start("play", "CalmMind", "4");
        AudioSource music = Get<AudioSource>("LevelCreator");

        // At stage 4 the check keeps Music3, and after moving to stage 5 the same check switches
        // to Music4.
        Type("LevelCreator changeMusicIfNeeded", "LevelCreator loadNextLevel");
        Assert.Equal("Music3", music.clip.name);
        Type("LevelCreator changeMusicIfNeeded");
        Assert.Equal("Music4", music.clip.name);

        music.clip = null;
        music.Stop();
        // With the clip cleared and playback stopped, random music makes reloadLevel pick a clip
        // and start it.
        creator.playRandomBackgroundMusic = true;
        Type("LevelCreator reloadLevel");
        Assert.StartsWith("Music", music.clip.name);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void TheTwistedGroupsLastStageIsACopyOfTheGolemLevel()
    {
        // No level file is made here: the stage is a GolemLevel copy holding the Player at (12, 3,
        // -1).
        Start("play", "TwistedMind", "14");

        GameObject golem = Find("GolemLevel(Clone)");
        Transform player = Find("Player").transform;
        Assert.Same(golem.transform, player.parent);
        Assert.Equal((12f, 3f, -1f), (player.position.x, player.position.y, player.position.z));
        Assert.NotNull(Find("Giant"));

        Type("LevelCreator resetLevel", "frames 70");
        // resetLevel replaces the copy rather than adding a second one.
        Assert.Equal(1, UnityEngine.Object.FindObjectsOfType<GameObject>().Count(g => g.name == "GolemLevel(Clone)"));
        Assert.NotSame(golem, Find("GolemLevel(Clone)"));
    }

    [Fact]
    public void AchievementsKeepTheBestCountAndUnlockOnlyTheNewSlots()
    {
        MakeLevels("Level6", "Level8");
        Start("play", "CalmMind", "1");

        // CalmMind stage 1 owns ids 48 to 50, so a count of 2 unlocks 48 and 49.
        Type("LevelCreator setAchievementsForLevel 2");
        Assert.Equal((2, 2), (PlayerPrefs.GetInt("Level6_Achievements"), PlayerPrefs.GetInt("TotalAchievements")));
        Assert.Equal(new[] { true, true, false }, new[] { 48, 49, 50 }.Select(Unlocked));

        // A count of 3 unlocks 50, and the lower 1 changes nothing. Stage 2 owns ids 51 to 53,
        // where 1 unlocks 51, so the total becomes 3 + 1 = 4.
        Type("LevelCreator setAchievementsForLevel 3", "LevelCreator setAchievementsForLevel 1", "LevelCreator loadNextLevel", "LevelCreator setAchievementsForLevel 1");
        Assert.Equal((3, 1, 4), (PlayerPrefs.GetInt("Level6_Achievements"), PlayerPrefs.GetInt("Level8_Achievements"), PlayerPrefs.GetInt("TotalAchievements")));
        Assert.Equal(new[] { true, true, false }, new[] { 50, 51, 52 }.Select(Unlocked));
        // The total is also written to PlayerPrefs.json in the data folder.
        Assert.Contains("\"TotalAchievements\":4", File.ReadAllText(Path.Combine(dataPath, "PlayerPrefs.json")));
    }

    [Fact]
    public void AWorkshopLevelPlaysFromAnyPath()
    {
        MakeLevels("Mine");
        string path = Path.Combine(dataPath, "from the workshop");
        // Moving the file out of StreamingAssets shows that the workshop loader takes the given
        // path.
        File.Move(Path.Combine(dataPath, "StreamingAssets", "Mine"), path);
        OVLevelCreator creator = Start("workshop");

        Type("LevelCreator LoadSteamworkshopLevel " + path);

        Assert.Equal(5, Find("Ground(Clone)").transform.position.x);
        Assert.Equal(-1, Find("Player").transform.position.z);
        Assert.Equal(File.ReadAllText(path), creator.getStringFromLevelData(path));

        // A file that holds another kind of object builds none of it.
        string other = Path.Combine(dataPath, "not a level");
        // Serializing another type makes a valid BinaryFormatter stream that is not a level.
        using (FileStream file = File.Create(other))
#pragma warning disable SYSLIB0011
            new BinaryFormatter().Serialize(file, new NotALevel());
#pragma warning restore SYSLIB0011
        Type("LevelCreator LoadSteamworkshopLevel " + other);
        // built becomes true only when a NotALevel is deserialized, so false means the loader
        // never deserialized the stream.
        Assert.False(NotALevel.built);
    }

    [Serializable]
    class NotALevel
    {
        /// <summary>
        /// The flag is static so the callback can report back to the test.
        /// </summary>
        public static bool built;

        [OnDeserialized]
        void Built(StreamingContext context) { built = true; }
    }
}

// The level mapper's rules, which the stages rest on.
public class LevelMapperTests : SceneTest
{
    static readonly string[] groups = { "SimpleMind", "CalmMind", "BrightMind", "CreativeMind", "CloudedMind", "AggressiveMind", "TwistedMind" };

    /// <summary>
    /// No scene starts; only the host state is reset with this folder, so each mapper is made
    /// directly.
    /// </summary>
    public LevelMapperTests() { Frame.Reset(dataPath); }

    [Fact]
    public void SevenGroupsHoldFifteenStagesEachUnderDistinctNames()
    {
        OVLevelMapper mapper = new OVLevelMapper();
        // SelectMany reads a group's 15 names before setLevelType runs for the next group, so the
        // shared mapper is on the right group for each name.
        string[] names = groups.SelectMany(group =>
        {
            mapper.setLevelType(group);
            Assert.Equal(group, mapper.getCurrentmainLevelTypeAsString());
            return Enumerable.Range(0, 15).Select(mapper.getCurrentLevelName);
        }).ToArray();

        // 7 groups × 15 stages give 105 names, all different, and the last is LevelBoss.
        Assert.Equal(105, names.Distinct().Count());
        Assert.Equal("LevelBoss", names.Last());
        // Stages run from 0 to 14, so asking for 15 throws.
        Assert.Throws<ArgumentOutOfRangeException>(() => mapper.getCurrentLevelName(15));
    }

    [Fact]
    public void TheStageStopsAtTheFifteenth()
    {
        OVLevelMapper mapper = new OVLevelMapper();
        mapper.setSubLevelID(13);
        Assert.True(mapper.hasNextLevel());

        // From 13, the first step reaches 14 and the second is ignored.
        mapper.setSubLevelIDToNextLevel();
        mapper.setSubLevelIDToNextLevel();

        Assert.Equal(14, mapper.subLevelID);
        Assert.False(mapper.hasNextLevel());
    }

    /// <summary>
    /// The rows fit group index × 45 + stage × 3. CalmMind is group 1, so 45 + 2 × 3 = 51, and
    /// TwistedMind is group 6, so 270 + 14 × 3 = 312.
    /// </summary>
    [Theory]
    [InlineData("SimpleMind", 0, 0)]
    [InlineData("CalmMind", 2, 51)]
    [InlineData("TwistedMind", 14, 312)]
    public void EachStageHasThreeAchievementIdsAfterItsGroupsBase(string group, int stage, int id)
    {
        OVLevelMapper mapper = new OVLevelMapper();
        mapper.setLevelType(group);
        mapper.setSubLevelID(stage);

        Assert.Equal(id, mapper.getSteamAchievementNumber());
    }

    [Fact]
    public void TheChosenGroupIsWhatTheNextStartRestores()
    {
        // A throwaway mapper saves the group by name or by enum, and the second mapper restores it
        // from PlayerPrefs.
        new OVLevelMapper().setLevelType("CalmMind");
        OVLevelMapper restored = new OVLevelMapper();
        restored.setLevelTypeFromPP();
        Assert.Equal(OVLevelMapper.LevelType.calm, restored.currentMainLevelType);

        new OVLevelMapper().setLevelType(OVLevelMapper.LevelType.twisted);
        restored.setLevelTypeFromPP();
        Assert.Equal(OVLevelMapper.LevelType.twisted, restored.currentMainLevelType);
    }

    [Fact]
    public void WithoutASteamControllerTheCountIsStillSaved()
    {
        OVLevelMapper mapper = new OVLevelMapper();
        PlayerPrefs.SetInt("TotalAchievements", 5);

        // A fresh mapper is on stage 0, so 2 is stored for it and added to 5, giving 7.
        mapper.saveAchievementsForSubLevel(2);

        Assert.Equal((2, 7), (mapper.getAchievementsForSubLevel(0), PlayerPrefs.GetInt("TotalAchievements")));
        // No id from 0 to 314, the 7 × 45 ids in all, is unlocked.
        Assert.DoesNotContain(Enumerable.Range(0, 315), Unlocked);
    }
}
