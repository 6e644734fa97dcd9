/*
 * Drives the menu scene through scripted commands and checks what becomes visible, which
 * preferences are saved, what StaticClass holds and which engine events are recorded. Each test
 * seeds any preferences before Start, so the scene already sees them as it loads. It then issues
 * button, slider, wait and video commands through Run and asserts on Shown, Pref, Label, Logged
 * and the Engine event list. Waits are picked to fall just either side of a timer, proving both
 * that something has not happened yet and that it then has.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Disclaimer_opens_three_seconds_after_a_first_start_and_agreeing_closes_and_saves_it()
    {
        Start("Menu");
        // The 2.9 and 0.2 second waits straddle the three-second delay: at 2.9 seconds the
        // disclaimer must still be hidden, and at 3.1 it must be open.
        Run("wait 2.9");
        Assert.False(Shown("disclaimer"));
        Run("wait 0.2");
        Assert.True(Shown("disclaimer"));
        Run("DisclaimerHandler.OnButton Agree");
        Assert.False(Shown("disclaimer"));
        // Agreeing must leave the done and yes flags at 1 and the no flag at 0, compared as one
        // tuple.
        Assert.Equal((1, 1, 0), (Pref("disclaimerdone"), Pref("disclaimeryes"), Pref("disclaimerno")));
    }

    [Fact]
    public void Disclaimer_once_done_stays_closed_until_asked_for()
    {
        // Seeded before Start so the scene treats the disclaimer as already handled from the
        // moment it loads.
        PlayerPrefs.SetInt("disclaimerdone", 1);
        Start("Menu");
        // Four seconds is past the three-second first-start delay, so a still-hidden disclaimer
        // shows the saved flag suppressed it.
        Run("wait 4");
        Assert.False(Shown("disclaimer"));
        Run("DisclaimerHandler.OnButton Showdisclaimer");
        Assert.True(Shown("disclaimer"));
    }

    [Fact]
    public void Main_menu_buttons_open_and_close_their_screens_open_store_pages_and_quit()
    {
        Start("Menu");
        Run("MenuSceneHandler.OnButton Play");
        Assert.True(Shown("characterScreen"));
        Assert.False(Shown("mainMenu"));
        Run("MenuSceneHandler.OnButton Exit");
        Assert.True(Shown("exitScreen"));
        Run("MenuSceneHandler.OnButton No");
        Assert.False(Shown("exitScreen"));
        Run("MenuSceneHandler.OnButton Settings");
        Assert.True(Shown("settings"));
        // Run takes several commands and issues them in order, so settings closes before the
        // control guide opens.
        Run("MenuSceneHandler.OnButton Cross", "MenuSceneHandler.OnButton ControlGuide");
        Assert.False(Shown("settings"));
        Assert.True(Shown("controlGuide"));
        Run("MenuSceneHandler.OnButton ControlGuideOK", "MenuSceneHandler.OnButton RateUs", "MenuSceneHandler.OnButton MoreGames");
        Assert.False(Shown("controlGuide"));
        // Two store-page openings are expected, one for each of the two store buttons pressed just
        // before.
        Assert.Equal(2, Engine.events.Count(e => e.StartsWith("open URL https://play.google.com/store/apps/")));
        // Yes is sent through Host.Execute directly so its false return can be checked together
        // with Engine.quit.
        Assert.False(Host.Execute("MenuSceneHandler.OnButton Yes"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Level_screen_goes_back_to_the_characters_or_on_to_loading_and_an_unknown_button_only_clicks()
    {
        Start("Menu");
        Run("MenuSceneHandler.OnButton Play", "CharacterSelectionHandler.OnButton Next", "MenuSceneHandler.OnButton LevelBack");
        Assert.True(Shown("characterPreview"));
        Assert.False(Shown("levelScreen"));
        // The active objects are captured first so the unknown button can be shown to change none
        // of them.
        var before = Engine.objects.Where(g => g.activeInHierarchy).ToList();
        Run("MenuSceneHandler.OnButton Nothing");
        Assert.Equal(before, Engine.objects.Where(g => g.activeInHierarchy).ToList());
        // The click must be the very last recorded event, so the unknown button did nothing beyond
        // it.
        Assert.Equal("sound click", Engine.events.Last());
        Run("CharacterSelectionHandler.OnButton Next", "MenuSceneHandler.OnButton LevelNext");
        Assert.True(Shown("loading"));
        Assert.False(Shown("levelScreen"));
    }

    [Fact]
    public void Settings_sliders_go_into_StaticClass_and_the_camera_volume_and_Reset_puts_them_back()
    {
        Start("Menu");
        // The two values differ so each slider can be matched to its own StaticClass field.
        Run("slide musicSlider 0.4", "slide sensitivitySlider 0.3");
        Assert.Equal((0.4f, 0.3f), (StaticClass.music, StaticClass.sensitivity));
        Assert.Equal(0.4f, Host.Find("MainCamera").GetComponent<AudioSource>().volume);
        Run("MenuSceneHandler.OnButton Reset");
        // Reset must return both values to 1.
        Assert.Equal((1f, 1f), (StaticClass.music, StaticClass.sensitivity));
    }

    [Fact]
    public void A_level_button_keeps_the_level_and_the_Game_scene_switches_in_after_a_tenth_of_a_second()
    {
        Start("Menu");
        // At 0.05 seconds the index is stored and loading is showing while the scene is still
        // Menu; another 0.1 seconds, 0.15 in all, passes the tenth-of-a-second switch.
        Run("MenuSceneHandler.OnLevelButton 3", "wait 0.05");
        Assert.Equal(3, StaticClass.levelIndex);
        Assert.True(Shown("loading"));
        Assert.Equal("Menu", Engine.scene);
        Run("wait 0.1");
        Assert.Equal("Game", Engine.scene);
    }

    [Fact]
    public void Character_screen_opens_on_the_first_character_switches_and_takes_it_into_the_level_screen()
    {
        PlayerPrefs.SetInt("CharactersUnlocked", 1);
        PlayerPrefs.SetInt("CurrentCash", 42);
        Start("Menu");
        Run("MenuSceneHandler.OnButton Play");
        Assert.True(Shown("character1") && !Shown("character2"));
        // Lock names carry the character number first, so character 1 has no lock while character
        // 2 still has one.
        Assert.False(Shown("lock1.1"));
        Assert.True(Shown("lock2.1"));
        Assert.Equal("42", Label("coins"));
        Run("CharacterSelectionHandler.OnButton NextCharacter");
        Assert.True(Shown("character2") && !Shown("character1"));
        // With only one character unlocked, the second character is shown without Next, so it
        // cannot be taken.
        Assert.False(Shown("nextButton"));
        Run("CharacterSelectionHandler.OnButton PreviousCharacter");
        Assert.True(Shown("character1") && Shown("nextButton"));
        Run("CharacterSelectionHandler.OnButton Next");
        // Taking the first character stores 1, so characterIndex counts from 1.
        Assert.Equal(1, StaticClass.characterIndex);
        Assert.True(Shown("levelScreen") && !Shown("characterPreview"));
        Run("CharacterSelectionHandler.OnButton Back");
        Assert.True(Shown("mainMenu") && !Shown("characterScreen"));
    }

    [Fact]
    public void A_bought_second_character_keeps_the_Next_button_whichever_way_it_is_reached()
    {
        PlayerPrefs.SetInt("CharactersUnlocked", 2);
        Start("Menu");
        // PreviousCharacter from the first character lands on the second, and two NextCharacter
        // steps also end there, so Next must survive both routes.
        Run("MenuSceneHandler.OnButton Play", "CharacterSelectionHandler.OnButton PreviousCharacter");
        Assert.True(Shown("character2") && Shown("nextButton"));
        Run("CharacterSelectionHandler.OnButton NextCharacter", "CharacterSelectionHandler.OnButton NextCharacter");
        Assert.True(Shown("character2") && Shown("nextButton"));
    }

    [Fact]
    public void Buying_the_second_character_charges_500_unlocks_it_and_lets_it_be_taken()
    {
        PlayerPrefs.SetInt("CurrentCash", 600);
        Start("Menu");
        // 600 cash minus the 500 price leaves 100, and buying id 1 sets CharactersUnlocked to 2.
        Run("MenuSceneHandler.OnButton Play", "CharacterSelectionHandler.OnButton NextCharacter", "CharacterSelectionHandler.OnBuy 1");
        Assert.Equal((100, 2), (Pref("CurrentCash"), Pref("CharactersUnlocked")));
        Assert.False(Shown("lock2.1") || Shown("lock2.2") || Shown("lock2.3"));
        Assert.True(Shown("nextButton"));
        Assert.False(Shown("lowCoins"));
        Run("CharacterSelectionHandler.OnButton Next");
        Assert.Equal(2, StaticClass.characterIndex);
    }

    [Fact]
    public void A_buy_with_too_little_cash_or_an_unknown_id_charges_nothing_and_a_cheaper_buy_keeps_the_higher_unlock()
    {
        PlayerPrefs.SetInt("CurrentCash", 900);
        Start("Menu");
        // With 900 cash, id 2 costs too much and id 3 is not a known id, yet each must only raise
        // the low-coins notice.
        Run("MenuSceneHandler.OnButton Play", "CharacterSelectionHandler.OnBuy 2");
        Assert.True(Shown("lowCoins"));
        // The notice is hidden by hand so that the second showing can only come from the id 3
        // attempt.
        Host.Find("lowCoins").SetActive(false);
        Run("CharacterSelectionHandler.OnBuy 3");
        Assert.True(Shown("lowCoins"));
        Assert.Equal((900, 0), (Pref("CurrentCash"), Pref("CharactersUnlocked")));
        // With unlocks already at 3, buying id 1 still takes 500, leaving 400 from 900, while
        // CharactersUnlocked stays 3 instead of dropping to 2.
        PlayerPrefs.SetInt("CharactersUnlocked", 3);
        Run("CharacterSelectionHandler.OnBuy 1");
        Assert.Equal((400, 3), (Pref("CurrentCash"), Pref("CharactersUnlocked")));
    }

    [Fact]
    public void A_rewarded_video_from_the_menu_watched_to_its_end_adds_100_cash()
    {
        Start("Menu", android: true);
        // The video end command stands for the rewarded video playing through, and video close in
        // the next test stands for closing it early.
        Run("MenuSceneHandler.RewardVideoFunction", "video end");
        Assert.Equal(100, Pref("CurrentCash"));
    }

    [Fact]
    public void A_rewarded_video_closed_early_adds_nothing()
    {
        Start("Menu", android: true);
        Run("MenuSceneHandler.RewardVideoFunction", "video close");
        Assert.Equal(1, Logged("ads: rewarded video closed early"));
        Assert.Equal(0, Pref("CurrentCash"));
    }

    [Fact]
    public void Watch_video_panel_shows_the_cash_in_three_digits_and_a_finished_video_adds_100()
    {
        PlayerPrefs.SetInt("CurrentCash", 7);
        Start("Menu", android: true);
        // Cash of 7 is padded to three digits as 007, and after the 100 reward it reads 107.
        Assert.Equal("007", Label("videoCoins"));
        Run("watchvideoimplementation.watchvideo", "video end");
        Assert.Equal("107", Label("videoCoins"));
    }

    [Fact]
    public void Watch_video_panel_without_a_video_shows_the_no_ad_notice_for_two_seconds()
    {
        Start("Menu");
        // The 1.9 and 0.2 second waits straddle the two-second notice, visible at 1.9 seconds and
        // gone at 2.1.
        Run("watchvideoimplementation.watchvideo", "wait 1.9");
        Assert.True(Shown("noad"));
        Run("wait 0.2");
        Assert.False(Shown("noad"));
    }

    [Fact]
    public void On_Android_the_menu_starts_the_ads_and_the_banner_hides_when_the_level_loads()
    {
        Start("Menu", android: true);
        // On an Android start these four ad events must appear in exactly this order.
        Assert.Equal(new[] { "ads: SDK started for YOUR_HEYZAP_PUBLISHER_ID", "ads: rewarded video fetched", "ads: banner shown at top", "ads: interstitial shown" },
            Engine.events.Where(e => e.StartsWith("ads:")));
        Run("MenuSceneHandler.OnButton Play");
        // Pressing Play adds a second interstitial to the one shown at start.
        Assert.Equal(2, Logged("ads: interstitial shown"));
        // The 0.2 second wait passes the tenth-of-a-second level load, by which time the banner
        // must have been hidden once.
        Run("MenuSceneHandler.OnLevelButton 1", "wait 0.2");
        Assert.Equal(1, Logged("ads: banner hidden"));
    }

    [Fact]
    public void No_ad_code_runs_off_Android_and_no_banner_or_menu_interstitial_with_AdRemoval()
    {
        Start("Menu");
        // Off Android, a full pass through play, back and a level load must record no ad event.
        Run("MenuSceneHandler.OnButton Play", "CharacterSelectionHandler.OnButton Back", "MenuSceneHandler.OnLevelButton 1", "wait 0.2");
        Assert.DoesNotContain(Engine.events, e => e.StartsWith("ads:"));
        // Events are cleared so the counts that follow cover only the AdRemoval run.
        Engine.events.Clear();
        PlayerPrefs.SetInt("AdRemoval", 1);
        // The platform is switched to Android mid-test, and the following commands run with
        // AdRemoval set.
        Application.platform = RuntimePlatform.Android;
        Run("InGameMenuHandler.OnButton MainMenu", "MenuSceneHandler.OnLevelButton 1");
        Assert.Equal(0, Logged("ads: banner shown at top") + Logged("ads: interstitial shown"));
        // AdRemoval stops the banner and the interstitial, but the rewarded video is still fetched
        // once.
        Assert.Equal(1, Logged("ads: rewarded video fetched"));
    }

    [Fact]
    public void Ad_test_screen_starts_the_SDK_and_opens_the_mediation_test_suite()
    {
        Start("AdTest");
        // Skip(1) leaves out the first recorded event, so only these two, in this order, are
        // compared.
        Assert.Equal(new[] { "ads: SDK started for YOUR_HEYZAP_PUBLISHER_ID", "ads: mediation test suite shown" }, Engine.events.Skip(1));
    }

    [Fact]
    public void Menu_music_follows_the_volume_slider_last()
    {
        Start("Menu");
        // The later slide, 0.6 on Volumeslider, is the value the menu music must end at.
        Run("slide musicslider 0.3", "slide Volumeslider 0.6");
        Assert.Equal(0.6f, Host.Find("menuMusic").GetComponent<AudioSource>().volume);
    }
}
