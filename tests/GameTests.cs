/*
 * Each test drives the example host through its typed commands from the clean state GameTest
 * restores. It then checks which objects are shown, labels, statics, PlayerPrefs and the event
 * log. Waits are in game seconds at 30 frames a second. Pairs of waits that straddle a deadline,
 * such as 1.9 then 0.2, pin each timed effect between two frame counts. The level targets the
 * tests rely on are 5 kills for level 1, 7 for level 2, 10 for level 4 and 20 for level 10.
 */
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
    [Fact]
    public void A_level_starts_frozen_on_its_objective_with_only_its_own_level_object_and_its_target()
    {
        // PlayLevel presses level 4 in the menu and waits 0.2 seconds, six frames, before these
        // checks.
        PlayLevel(4);
        Assert.True(Shown("objectiveScreen"));
        Assert.Equal("Level 4: clear the area", Label("objectiveStatement"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "level4" }, Engine.objects.Where(g => g.name.StartsWith("level") && g.activeSelf).Select(g => g.name));
        Assert.Equal(10, StaticClass.targetEnemies);
    }

    [Fact]
    public void A_level_outside_one_to_ten_keeps_the_last_target()
    {
        // The target is set before the switch; level 11 has no target of its own, so the 3 must
        // survive.
        StaticClass.targetEnemies = 3;
        PlayLevel(11);
        Assert.Equal("Game", Engine.scene);
        Assert.Equal(3, StaticClass.targetEnemies);
    }

    [Fact]
    public void In_game_menu_resumes_pauses_shows_the_guide_and_goes_back_to_the_menu()
    {
        PlayLevel(1);
        Run("InGameMenuHandler.OnButton ObjectiveOK");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("objectiveScreen"));
        Run("InGameMenuHandler.OnButton Pause");
        // Pausing slows time to 0.01 rather than stopping it, unlike the objective screen and
        // death, which set 0.
        Assert.Equal(0.01f, Time.timeScale);
        Assert.True(Shown("pauseMenu"));
        Run("InGameMenuHandler.OnButton Resume", "InGameMenuHandler.OnButton ControlGuide");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("pauseMenu"));
        Assert.True(Shown("controlGuide"));
        Run("InGameMenuHandler.OnButton ControlGuideOK");
        Assert.False(Shown("controlGuide"));
        Run("InGameMenuHandler.OnButton MainMenu");
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void Restart_resets_the_target_and_reloads_the_level()
    {
        PlayLevel(1);
        // Entering the Monk brings the enemies, and each kill lowers level 1's target of 5, so two
        // kills leave 3.
        Run("InGameMenuHandler.OnButton ObjectiveOK", "enter Monk", "kill", "kill");
        Assert.Equal(3, StaticClass.targetEnemies);
        Run("InGameMenuHandler.OnButton Restart");
        // Restart must put the target back to 5 and reload the level with the objective screen
        // open and the enemies hidden.
        Assert.Equal(5, StaticClass.targetEnemies);
        Assert.True(Shown("objectiveScreen") && !Shown("Enemy"));
    }

    [Fact]
    public void In_game_sliders_start_at_the_stored_values_and_set_the_camera_volume_and_doubled_sensitivity()
    {
        Start("Menu");
        // The menu sliders are set before the level starts; the in-game music slider and the
        // camera's volume must pick up 0.5.
        Run("slide musicSlider 0.5", "slide sensitivitySlider 0.25", "MenuSceneHandler.OnLevelButton 1", "wait 0.2");
        var camera = Host.Find("MainCamera");
        Assert.Equal(0.5f, Host.Find("music").GetComponent<UnityEngine.UI.Slider>().value);
        Assert.Equal(0.5f, camera.GetComponent<AudioSource>().volume);
        Run("slide sensitivity 0.4");
        Assert.Equal(0.4f, StaticClass.sensitivity);
        var state = camera.GetComponent<vThirdPersonCamera>().CameraStateList.tpCameraStates[0];
        // Sensitivity 0.4 is stored as it is and doubled to 0.8 on both camera axes.
        Assert.Equal((0.8f, 0.8f), (state.xMouseSensitivity, state.yMouseSensitivity));
    }

    [Fact]
    public void Meeting_the_target_wins_two_seconds_later_with_cash_and_the_next_level_which_Next_loads()
    {
        PlayLevel(1);
        // Five kills meet the target. Wait 1.9 is 57 frames and leaves the win screen hidden; the
        // next 6 frames pass the two-second mark.
        Run("InGameMenuHandler.OnButton ObjectiveOK", "enter Monk", "kill", "kill", "kill", "kill", "kill", "wait 1.9");
        Assert.False(Shown("gamewin"));
        Run("wait 0.2");
        Assert.True(Shown("gamewin"));
        Assert.Equal((100, 2), (Pref("CurrentCash"), Pref("LevelsUnlocked")));
        Run("InGameMenuHandler.OnButton Next");
        // Next moves to level 2, whose target is 7.
        Assert.Equal((2, 7), (StaticClass.levelIndex, StaticClass.targetEnemies));
        Assert.Equal("Level 2: clear the area", Label("objectiveStatement"));
    }

    [Fact]
    public void An_earlier_level_won_keeps_the_higher_unlock_and_Next_after_level_ten_loads_the_menu()
    {
        PlayerPrefs.SetInt("LevelsUnlocked", 5);
        PlayLevel(1);
        // Winning level 1 with 5 levels already unlocked must not lower the stored 5 to 2.
        Run("LevelMasterHandler.LevelWinFunction");
        Assert.Equal(5, Pref("LevelsUnlocked"));
        // With the level index forced to 10 there is no next level, so Next returns to the menu.
        StaticClass.levelIndex = 10;
        Run("InGameMenuHandler.OnButton Next");
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void Death_freezes_play_and_opens_game_over()
    {
        PlayLevel(1);
        Run("InGameMenuHandler.OnButton ObjectiveOK", "hurt 100");
        Assert.True(Shown("gameover"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Game_over_opens_once_only()
    {
        PlayLevel(1, android: true);
        Run("InGameMenuHandler.OnButton ObjectiveOK");
        // Clearing the log makes the count below cover only the death and what follows it.
        Engine.events.Clear();
        Run("hurt 100", "wait 0.1");
        // Hiding game over by hand and waiting again checks that it is not reopened and that no
        // second interstitial is shown.
        Host.Find("gameover").SetActive(false);
        Run("wait 0.1");
        Assert.False(Shown("gameover"));
        Assert.Equal(1, Logged("ads: interstitial shown"));
    }

    [Fact]
    public void Each_zoom_flips_always_aiming()
    {
        PlayLevel(1);
        var shooter = Host.Find("Player").GetComponent<vShooterManager>();
        Run("InGameMenuHandler.zoom");
        Assert.True(shooter.alwaysAiming);
        Run("InGameMenuHandler.zoom");
        Assert.False(shooter.alwaysAiming);
    }

    [Fact]
    public void Timer_counts_down_a_game_second_at_a_time_across_the_minute()
    {
        Scenes.timeLeft = "2:00";
        PlayLevel(1);
        // One game second after the objective closes, 2:00 must read 1:59, crossing into the lower
        // minute.
        Run("InGameMenuHandler.OnButton ObjectiveOK", "wait 1");
        Assert.Equal("1:59", Label("timer"));
        Assert.False(Shown("gameover"));
    }

    [Fact]
    public void Timer_at_zero_opens_game_over_and_freezes_play()
    {
        Scenes.timeLeft = "0:02";
        PlayLevel(1);
        // With two seconds on the clock, 1.9 seconds leaves play running and 2.1 seconds ends it.
        Run("InGameMenuHandler.OnButton ObjectiveOK", "wait 1.9");
        Assert.False(Shown("gameover"));
        Run("wait 0.2");
        Assert.True(Shown("gameover") && StaticClass.paused);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Arrow_shows_after_its_countdown_facing_the_monk()
    {
        PlayLevel(1);
        // 15.5 seconds is too early for the arrow and 16.5 is late enough, so its countdown ends
        // between the two.
        Run("InGameMenuHandler.OnButton ObjectiveOK", "wait 15.5");
        Assert.False(Shown("arrow"));
        Run("wait 1");
        Assert.True(Shown("arrow"));
        Assert.Equal("Monk", Host.Find("Arrow").transform.facing.gameObject.name);
    }

    [Fact]
    public void Arrow_faces_the_enemy_only_while_the_monk_is_gone_and_holds_its_countdown_during_game_over()
    {
        PlayLevel(1);
        // Game over is open before play starts. 17 seconds is past the 16.5 that show the arrow in
        // normal play, so a still-hidden arrow shows the countdown is held.
        Host.Find("gameover").SetActive(true);
        Run("InGameMenuHandler.OnButton ObjectiveOK", "enter Monk", "wait 17");
        Assert.False(Shown("arrow"));
        Assert.Equal("Monk", Host.Find("Arrow").transform.facing.gameObject.name);
        // Once the Monk is inactive, the arrow must turn to the Enemy parent within three frames.
        Host.Find("Monk").SetActive(false);
        Run("wait 0.1");
        Assert.Equal("Enemy", Host.Find("Arrow").transform.facing.gameObject.name);
    }

    [Fact]
    public void Walking_into_the_monk_starts_its_talk_and_the_mission_and_brings_the_enemies()
    {
        PlayLevel(1);
        Run("enter Monk");
        var model = Host.Find("monkModel");
        Assert.True(model.GetComponent<Animator>().GetBool("talk"));
        Assert.Equal("Player", model.transform.facing.gameObject.name);
        Assert.True(Shown("talk") && Shown("missionObjective") && Shown("Enemy"));
    }

    [Fact]
    public void Dialogue_types_johns_line_then_the_monks_each_with_its_sound_and_image()
    {
        PlayLevel(1);
        // After 0.3 seconds John's first line is being typed; by 1.1 seconds the monk's reply has
        // begun and the images have swapped.
        Run("InGameMenuHandler.OnButton ObjectiveOK", "enter Monk", "wait 0.3");
        Assert.StartsWith("Who", Label("dialogue"));
        Assert.True(Shown("johnimage") && !Shown("alphaimage"));
        Run("wait 0.8");
        Assert.StartsWith("A f", Label("dialogue"));
        Assert.True(Shown("alphaimage") && !Shown("johnimage"));
        // Each clip plays exactly once for its line; 1.5 seconds later both second lines have
        // played once as well.
        Assert.Equal((1, 1), (Logged("sound john1"), Logged("sound monk1")));
        Run("wait 1.5");
        Assert.Equal((1, 1), (Logged("sound john2"), Logged("sound monk2")));
        Assert.DoesNotContain(Engine.events, e => e.Contains("Exception"));
    }

    [Fact]
    public void Two_enemies_come_first_and_each_kill_brings_the_next()
    {
        PlayLevel(1);
        Run("enter Monk");
        // Entering the Monk shows two enemies, and no third one appears before the first kill.
        Assert.True(Shown("enemy1") && Shown("enemy2") && !Shown("enemy3"));
        Run("kill");
        Assert.True(Shown("enemy3") && !Shown("enemy4"));
        Assert.Equal(4, StaticClass.targetEnemies);
    }

    [Fact]
    public void Enemy_waves_stop_at_the_last_enemy()
    {
        PlayLevel(10);
        // Twenty kills use up all twenty enemies of level 10 and bring its target to 0, with no
        // enemy left active and no exception logged.
        Run(Enumerable.Repeat("kill", 20).Prepend("enter Monk").ToArray());
        Assert.DoesNotContain(Engine.objects, g => g.name.StartsWith("enemy") && g.activeSelf);
        Assert.DoesNotContain(Engine.events, e => e.Contains("Exception"));
        Assert.Equal(0, StaticClass.targetEnemies);
    }

    [Fact]
    public void The_chosen_characters_texture_is_on_the_soldier()
    {
        // 500 cash pays for character 1; NextCharacter and Next then pick it, so its texture,
        // soldier2, must reach the soldier's material.
        PlayerPrefs.SetInt("CurrentCash", 500);
        Start("Menu");
        Run("MenuSceneHandler.OnButton Play", "CharacterSelectionHandler.OnBuy 1", "CharacterSelectionHandler.OnButton NextCharacter",
            "CharacterSelectionHandler.OnButton Next", "MenuSceneHandler.OnLevelButton 1", "wait 0.2");
        Assert.Equal("soldier2", Script<ChangeCharacter>().soldiermaterial.mainTexture.name);
    }

    [Fact]
    public void Blood_splash_hides_a_game_second_after_each_time_it_shows()
    {
        PlayLevel(1);
        // The splash lasts one game second: still shown at 0.9, gone at 1.1, and another hurt
        // shows it again.
        Run("InGameMenuHandler.OnButton ObjectiveOK", "hurt 10", "wait 0.9");
        Assert.True(Shown("blood"));
        Run("wait 0.2");
        Assert.False(Shown("blood"));
        Run("hurt 10");
        Assert.True(Shown("blood"));
    }
}
