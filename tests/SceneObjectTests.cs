/*
 * Checks language and volume, both kept in PlayerPrefs, along with two scripted hazards in a play
 * stage. The settings tests change a value through a typed line or a direct call, then start the
 * scene again to show the value is restored. The axe and giant tests start stage 14 of TwistedMind
 * and either step frames directly or type hit commands.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Language, volume, the axe trap and the giant, as the example's scene holds them.
public class SceneObjectTests : SceneTest
{
    static string[] Labels()
    {
        string[] names = { "StartLabel", "OptionsLabel", "UnlockLabel", "CounterLabel" };
        // Four text labels come first, then the sort dropdown's option texts, so one array holds
        // every translated string.
        return names.Select(n => Get<Text>(n).text).Concat(Get<Dropdown>("SortDropdown").options.Select(o => o.text)).ToArray();
    }

    [Fact]
    public void TheChosenLanguageRelabelsTheSceneAndStaysForTheNextRun()
    {
        Start("creator");
        Assert.Equal(new[] { "START GAME", "OPTIONS", "UNLOCK WITH 10 ACHIEVEMENTS", "3 OUT OF 10", "SORT BY VOTES", "SORT BY NEWEST", "SORT BY TRENDING" }, Labels());

        // Index 3 selects German, as the saved PlayerPrefs value below shows.
        Type("Language SetLanguage 3");

        string[] german = { "SPIEL STARTEN", "EINSTELLUNGEN", "FREISCHALTEN MIT 10 ACHIEVEMENTS", "3 VON 10", "SORTIEREN NACH STIMMENZAHL", "SORTIERT NACH NEUESTE", "SORTIEREN NACH TRENDING" };
        Assert.Equal(german, Labels());
        Assert.Equal("German", PlayerPrefs.GetString("Language"));
        Start("creator");
        // A second start reads the saved language, so the German labels come back without another
        // call.
        Assert.Equal(german, Labels());
    }

    [Fact]
    public void LabelsAreFoundInTheShownLanguageAndAFieldChangeIsPickedUp()
    {
        Start("creator");
        OVLanguageChanger changer = Get<OVLanguageChanger>("Language");

        changer.SetLanguage(OVLanguageChanger.Language.German);
        // French labels must be found while the scene shows German text, not English.
        changer.SetLanguage(OVLanguageChanger.Language.French);
        Assert.Equal("DÉMARRER JEU", Get<Text>("StartLabel").text);

        changer.language = OVLanguageChanger.Language.Turkish;
        // Setting only the field and then typing frames 0 still switches to Turkish and saves it.
        Type("frames 0");
        // Turkish writes the counter as 3 / 10.
        Assert.Equal(("OYUNU BAŞLATMAK", "3 / 10"), (Get<Text>("StartLabel").text, Get<Text>("CounterLabel").text));
        Assert.Equal("Turkish", PlayerPrefs.GetString("Language"));
    }

    [Fact]
    public void AnUnknownSavedLanguageFallsBackToEnglish()
    {
        Start("creator");
        PlayerPrefs.SetString("Language", "Klingon");
        PlayerPrefs.Save();

        Start("creator");

        Assert.Equal("START GAME", Get<Text>("StartLabel").text);
        // The unknown name is replaced by English in PlayerPrefs.
        Assert.Equal("English", PlayerPrefs.GetString("Language"));
    }

    [Fact]
    public void TheVolumeScalesEverySourceFromItsBaseAndStaysForTheNextRun()
    {
        Start("creator");
        // Volume 100 plays the LevelCreator source at its base level of 0.8.
        Assert.Equal(("100", 0.8f), (Get<Text>("VolumeLabel").text, Get<AudioSource>("LevelCreator").volume));

        Type("Options DecreaseVol", "Options DecreaseVol", "Options DecreaseVol");
        Assert.Equal("70", Get<Text>("VolumeLabel").text);
        // Three steps of 10 give 70, and 0.8 × 0.7 = 0.56, checked to four places.
        Assert.Equal(0.56f, Get<AudioSource>("LevelCreator").volume, 4);

        Start("creator");
        Assert.Equal("70", Get<Text>("VolumeLabel").text);
        Assert.Equal(0.56f, Get<AudioSource>("LevelCreator").volume, 4);
    }

    [Fact]
    public void TheVolumeStaysWithin0And100()
    {
        Start("creator");

        Type("Options IncreaseVol");
        Assert.Equal("100", Get<Text>("VolumeLabel").text);
        // Eleven steps of 10 from 100 would pass zero, but the label stops at 0 and the source
        // goes silent.
        for (int i = 0; i < 11; i++)
            Type("Options DecreaseVol");
        Assert.Equal("0", Get<Text>("VolumeLabel").text);
        Assert.Equal(0, Get<AudioSource>("LevelCreator").volume);
    }

    [Fact]
    public void TheAxeRestsThenRisesAbout3UnitsAndFallsBackAgainAndAgain()
    {
        Start("play", "TwistedMind", "14");
        Transform axe = Find("Axe").transform;
        List<float> heights = new List<float>();
        for (int frame = 0; frame < 300; frame++)
        {
            Frame.Run(GameHost.FrameTime);
            heights.Add(axe.localPosition.y);
        }

        // The axe rests at 6 for 40 frames, peaks between 9.15 and 9.3, is near 6 at frame 150 and
        // peaks again, and no single frame moves it by 0.07 or more.
        Assert.All(heights.Take(40), y => Assert.Equal(6, y));
        Assert.InRange(heights.Take(150).Max(), 9.15f, 9.3f);
        Assert.InRange(heights[150], 5.9f, 6.1f);
        Assert.InRange(heights.Skip(150).Max(), 9.15f, 9.3f);
        Assert.True(heights.Zip(heights.Skip(1), (a, b) => System.Math.Abs(b - a)).All(step => step < 0.07f));
    }

    [Fact]
    public void TheGiantTakesTwoHitsAndDiesOnTheThird()
    {
        Start("play", "TwistedMind", "14");
        GameObject giant = Find("Giant");

        // Two hits fire Take Damage and keep the collider. The third fires Die and turns the
        // collider off.
        Type("Giant registerHit", "Giant registerHit");
        Assert.Equal(new[] { "Take Damage", "Take Damage" }, giant.GetComponent<Animator>().triggers);
        Assert.True(giant.GetComponent<Collider>().enabled);

        Type("Giant registerHit");
        Assert.Equal("Die", giant.GetComponent<Animator>().triggers.Last());
        Assert.False(giant.GetComponent<Collider>().enabled);
    }
}
