// The menu buttons: PLAY, OPTIONS, CLOSE, EXIT, MENU, back, the press rule and click sounds.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuButtonTests : EngineTest
{
    [Fact]
    public void Play_loads_the_mission_select()
    {
        // Button is built in the load callback, so it is in the scene before the first frame runs.
        Load("scene_menu", () => Button<button_play_s>("PLAY"));
        Engine.Frame();
        // Click is made after one frame, which lets the button finish its intro.
        Click();
        Assert.Equal("scene_missions", Application.loadedLevelName);
    }

    [Fact]
    public void Options_puts_up_one_panel_in_place_of_the_base_menu()
    {
        var panel = Prefab("options_set", "panel");
        var menu = Prefab("base_menu", "menu");
        // Two OPTIONS buttons under the pointer: both see the press in the same frame.
        Button<button_options_s>("OPTIONS", menu).options_set = panel;
        Button<button_options_s>("OPTIONS2", menu).options_set = panel;
        Load("scene_menu", () => UnityEngine.Object.Instantiate(menu, Vector3.zero, Quaternion.identity));
        Engine.Frame();
        Click();
        // Three frames let both buttons act and the replaced menu be removed before counting.
        Engine.Frames(3);
        Assert.Equal(1, Count("panel"));
        Assert.NotNull(GameObject.Find("options_set(Clone)"));
        Assert.Null(GameObject.Find("base_menu(Clone)"));
    }

    [Fact]
    public void Close_in_the_menu_brings_back_one_base_menu()
    {
        var panel = Prefab("options_set", "panel");
        var menu = Prefab("base_menu", "menu");
        Button<button_close_s>("CLOSE", panel).base_menu = menu;
        // Two CLOSE buttons again, both pointing at one base menu prefab, so a single menu
        // afterwards rules out a double spawn.
        Button<button_close_s>("CLOSE2", panel).base_menu = menu;
        Load("scene_menu", () => UnityEngine.Object.Instantiate(panel, Vector3.zero, Quaternion.identity));
        Engine.Frame();
        Click();
        Engine.Frames(3);
        Assert.Equal(1, Count("menu"));
        Assert.Null(GameObject.Find("options_set(Clone)"));
        // In the menu scene closing swaps panels without loading another level.
        Assert.Equal("scene_menu", Application.loadedLevelName);
    }

    [Fact]
    public void Close_in_a_mission_continues_the_game()
    {
        var panel = Prefab("options_set", "panel");
        Button<button_close_s>("CLOSE", panel);
        Load("scene1", () => UnityEngine.Object.Instantiate(panel, Vector3.zero, Quaternion.identity));
        // Time is stopped as in a paused mission; six frames then let the label settle.
        Time.timeScale = 0;
        Engine.Frames(6);
        // In a mission the close button reads CONTINUE.
        Assert.Contains("CONTINUE", Labels());
        Click();
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("options_set(Clone)"));
        // Closing inside a mission restores time without bringing a base menu in.
        Assert.Null(GameObject.Find("base_menu(Clone)"));
    }

    [Fact]
    public void Exit_quits()
    {
        Load("scene_menu", () => Button<button_exit_s>("EXIT"));
        Engine.Frame();
        // Before the click no quit has been asked for.
        Assert.False(Application.quitRequested);
        Click();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Menu_returns_to_the_menu_with_time_running_and_is_gone_there()
    {
        Load("scene2", () => Button<button_menu_s>("MENU"));
        // The MENU button is pressed with time stopped; the menu must arrive with time at 1.
        Time.timeScale = 0;
        Engine.Frame();
        Click();
        Assert.Equal("scene_menu", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);

        Load("scene_menu", () => Button<button_menu_s>("MENU"));
        Engine.Frame();
        // In the menu scene itself the MENU button removes itself after one frame.
        Assert.Null(GameObject.Find("MENU"));
    }

    [Fact]
    public void Back_loads_the_menu()
    {
        Load("scene_shop", () => Button<back_s>("BACK"));
        Engine.Frame();
        Click();
        Assert.Equal("scene_menu", Application.loadedLevelName);
    }

    [Fact]
    public void A_press_is_the_frame_the_left_button_goes_down_over_a_button_that_has_begun_its_intro()
    {
        Load("scene_menu", () => new GameObject("PLAY").AddComponent<pgs>());
        var pgs = GameObject.Find("PLAY").GetComponent<pgs>();
        // Row 1 waits 7 steps before its intro begins, and stands one height lower.
        pgs.ImageSettings.vertical_number = 1;
        Click(640, 270);
        Assert.False(pgs.pressed);
        // Eight frames take the button past its 7-step wait.
        Engine.Frames(8);

        // Down outside, then moved over while held: no press.
        Click(100, 100);
        Input.SetMouseButton(0, true);
        MouseAt(640, 270);
        Engine.Frame();
        Assert.False(pgs.pressed);
        Input.SetMouseButton(0, false);
        Engine.Frame();

        // Down over it: pressed for that Update only, though still held.
        Input.SetMouseButton(0, true);
        Engine.Frame();
        // Pressed is true only in the Update where the button went down, and false on the next
        // though still held.
        Assert.True(pgs.pressed);
        Engine.Frame();
        Assert.False(pgs.pressed);
    }

    void AllButtons(GameObject sound)
    {
        // All eight buttons share one click-sound prefab, so the sound count equals the number of
        // buttons that clicked.
        Button<button_play_s>("PLAY").sound_fast = sound;
        Button<button_options_s>("OPTIONS").sound_fast = sound;
        Button<button_close_s>("CLOSE").sound_fast = sound;
        Button<button_exit_s>("EXIT").sound_fast = sound;
        Button<button_menu_s>("MENU").sound_fast = sound;
        Button<button_music_s>("MUSIC").sound_fast = sound;
        Button<button_screen_s>("SCREEN").sound_fast = sound;
        Button<button_sound_s>("SOUND").sound_fast = sound;
    }

    [Theory]
    [InlineData(1, 8)]
    [InlineData(0, 0)]
    public void Each_button_clicks_once_on_its_intro_when_sound_is_on(int sound, int clicks)
    {
        PlayerPrefs.SetInt("sound", sound);
        var click = Prefab("sound_fast");
        Load("scene4", () => AllButtons(click));
        // Thirty frames cover every intro; with sound off no click is made at all.
        Engine.Frames(30);
        Assert.Equal(clicks, Count("sound_fast"));
    }

    [Fact]
    public void The_example_starts_at_the_splash_and_ends_in_the_mission_select()
    {
        object exit = null;
        // The assembly's entry point is run with its printed output caught, and its return value
        // is read as the exit code.
        string text = Printed(() => exit = Assembly.Load("example").EntryPoint.Invoke(null, null));
        Assert.Equal(0, exit);
        Assert.Contains("scene: splash", text);
        Assert.Contains("labels: PLAY | OPTIONS | EXIT", text);
        // The printed run has to end in the mission select, as the last line printed.
        Assert.EndsWith("scene: scene_missions" + Environment.NewLine, text);
    }
}
