// Mission select, money, the shop's upgrades, reward label, start and wipe, the mission
// title, the enemy timeline, the bonus schedule and mission complete, mission end and pause.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionFlowTests : EngineTest
{
    [Fact]
    public void Pressing_an_open_mission_saves_it_and_goes_to_the_shop()
    {
        // A saved clear of 2 makes mission 2 open.
        PlayerPrefs.SetInt("svi_clear", 2);
        Load("scene_missions", () => Button<missions_s>("mission2").number = 2);
        Engine.Frame();
        Click();
        // A single press writes both the level name and its number, then switches to the shop.
        Assert.Equal("scene2", PlayerPrefs.GetString("svi_load_level"));
        Assert.Equal(2, PlayerPrefs.GetInt("svi_scene_number"));
        Assert.Equal("scene_shop", Application.loadedLevelName);
    }

    [Fact]
    public void A_locked_mission_does_nothing_and_its_lock_goes_when_cleared_far_enough()
    {
        // The clear value is 2, so mission 3 stays locked. The sound setting is switched on so the
        // refusal's sound prefab is spawned and can be counted.
        PlayerPrefs.SetInt("svi_clear", 2);
        PlayerPrefs.SetInt("sound", 1);
        Load("scene_missions", () =>
        {
            Button<missions_s>("mission3").number = 3;
            GameObject.Find("mission3").GetComponent<missions_s>().sound_fast = Prefab("sound_fast");
            Button<lock_s>("lock3").number = 3;
            Button<lock_s>("lock2").number = 2;
        });
        Engine.Frame();
        Click();
        // Ten more steps give a delayed load the chance to happen. The asserts then show that none
        // did and that nothing was saved.
        Engine.Frames(10);
        Assert.Equal("scene_missions", Application.loadedLevelName);
        Assert.Equal("", PlayerPrefs.GetString("svi_load_level"));
        // A lock is kept only while its number is above the saved clear: lock3 stays and lock2 is
        // removed.
        Assert.NotNull(GameObject.Find("lock3"));
        Assert.Null(GameObject.Find("lock2"));
        Assert.Equal(1, Count("sound_fast"));
    }

    [Fact]
    public void Money_shows_dollars_with_commas_and_update_money_saves_it()
    {
        PlayerPrefs.SetFloat("svi_money", 1234567);
        Load("scene_shop", () => Button<money_s>("money"));
        Engine.Frames(5);
        Assert.Contains("$1,234,567", Labels());
        var money = GameObject.Find("money").GetComponent<money_s>();
        // The comma grouping starts at four digits: 999 has none and 1000 gets one.
        Assert.Equal("$123,456", money.convert_to_money(123456));
        Assert.Equal("$999", money.convert_to_money(999));
        Assert.Equal("$1,000", money.convert_to_money(1000));
        money.money = 55;
        // update_money writes the component's money field back to svi_money.
        money.update_money();
        Assert.Equal(55f, PlayerPrefs.GetFloat("svi_money"));
    }

    /// <summary>
    /// Ten distinct textures, so the index of the one drawn gives the upgrade level shown.
    /// </summary>
    static readonly Texture2D[] Images = Enumerable.Range(0, 10).Select(_ => new Texture2D(1, 1)).ToArray();

    MonoBehaviour Scaler(Type type, float money)
    {
        PlayerPrefs.SetInt("sound", 1);
        PlayerPrefs.SetFloat("svi_money", money);
        // Assigned inside the load callback, so it is only valid after Load returns.
        MonoBehaviour scaler = null;
        Load("scene_shop", () =>
        {
            Button<money_s>("money").GetComponent<pgs>().ImageSettings.vertical_number = 3;
            Button<info_text_s>("info_text").GetComponent<pgs>().ImageSettings.vertical_number = -3;
            var button = new GameObject("upgrade");
            button.AddComponent<pgs>();
            scaler = (MonoBehaviour)button.AddComponent(type);
            Set(scaler, "images", Images);
            // The price of one level is 300, which every upgrade test below relies on.
            Set(scaler, "cost", 300);
            Set(scaler, "sound_buy", Prefab("sound_buy"));
            Set(scaler, "sound_no", Prefab("sound_no"));
        });
        return scaler;
    }

    [Theory]
    [InlineData(typeof(scaler_armor_s), "svi_armor", 9)]
    [InlineData(typeof(scaler_engine_s), "svi_engine", 9)]
    [InlineData(typeof(scaler_missile_s), "svi_missile", 9)]
    [InlineData(typeof(scaler_weapon_s), "svi_weapon", 9)]
    [InlineData(typeof(scaler_barrier_s), "svi_barrier", 3)]
    [InlineData(typeof(scaler_bomb_s), "svi_bomb", 3)]
    [InlineData(typeof(scaler_repair_s), "svi_repair", 3)]
    public void An_upgrade_press_buys_one_level_up_to_the_top_while_money_lasts(Type type, string key, int top)
    {
        // Starting one level below the top with 700 allows exactly one purchase: 700 - 300 = 400.
        // The second press then meets the top level, not a shortage of money.
        PlayerPrefs.SetInt(key, top - 1);
        Scaler(type, 700);
        Engine.Frames(5);
        // The button draws the image indexed by the current level, so the image moves from
        // Images[top - 1] to Images[top] on the frame after the purchase.
        Assert.Same(Images[top - 1], GUI.drawn.First(d => Images.Contains(d.texture)).texture);
        Click();
        Assert.Equal(top, PlayerPrefs.GetInt(key));
        Assert.Equal(400f, PlayerPrefs.GetFloat("svi_money"));
        Assert.Equal(1, Count("sound_buy"));
        Engine.Frame();
        Assert.Same(Images[top], GUI.drawn.First(d => Images.Contains(d.texture)).texture);
        // At the top level: nothing bought.
        Click();
        Assert.Equal(top, PlayerPrefs.GetInt(key));
        Assert.Equal(400f, PlayerPrefs.GetFloat("svi_money"));
        Assert.Equal(1, Count("sound_no"));
    }

    [Fact]
    public void Too_little_money_buys_nothing_and_hovering_shows_the_description_until_10_steps_after()
    {
        // 299 is one short of the 300 cost.
        Scaler(typeof(scaler_weapon_s), 299);
        Engine.Frames(5);
        Click();
        // The unsaved level reads as the default 0, so nothing was written.
        Assert.Equal(0, PlayerPrefs.GetInt("svi_weapon"));
        Assert.Equal(299f, PlayerPrefs.GetFloat("svi_money"));
        Assert.Equal(1, Count("sound_no"));
        Engine.Frames(20);
        Assert.Contains("Power of your shots.", Labels());
        // Moving the mouse to the corner ends the hover. The description lasts through 10 more
        // steps and is gone on the 11th.
        MouseAt(0, 0);
        Engine.Frames(10);
        Assert.Contains("Power of your shots.", Labels());
        Engine.Frame();
        Assert.DoesNotContain("Power of your shots.", Labels());
    }

    [Fact]
    public void The_reward_label_shows_while_hovered()
    {
        // The label is tested once with the mouse in the corner and once with it at the centre of
        // the screen.
        Load("scene_missions", () => Button<reward_s>("reward").reward = 1500);
        MouseAt(0, 0);
        Engine.Frames(5);
        Assert.DoesNotContain("Reward: $1500", Labels());
        MouseAt(640, 360);
        Engine.Frames(2);
        Assert.Contains("Reward: $1500", Labels());
    }

    [Fact]
    public void Start_loads_the_chosen_mission_and_the_down_key_wipes_the_shop()
    {
        // The start button loads whatever level name the mission select saved.
        PlayerPrefs.SetString("svi_load_level", "scene7");
        Load("scene_shop", () => Button<button_start_s>("start"));
        Engine.Frame();
        Click();
        Assert.Equal("scene7", Application.loadedLevelName);

        PlayerPrefs.SetInt("svi_weapon", 5);
        Load("scene_shop", () => new GameObject("reset").AddComponent<shop_reset_s>());
        Engine.Frame();
        // Holding the down key deletes the saved upgrades, sets the money to 100000 and reloads
        // the shop.
        Input.SetKey("down", true);
        Engine.Frame();
        Assert.Equal("scene_shop", Application.loadedLevelName);
        Assert.False(PlayerPrefs.HasKey("svi_weapon"));
        Assert.Equal(100000f, PlayerPrefs.GetFloat("svi_money"));
    }

    [Theory]
    [InlineData(1, "Mission 1\nWelcome To Deep")]
    [InlineData(2, "Mission 2\nBlack Water")]
    [InlineData(3, "Mission 3\nBoss: Giant Reptile")]
    [InlineData(4, "Mission 4\nInvaders Storm")]
    [InlineData(5, "Mission 5\nAbonded Factory")]
    [InlineData(6, "Mission 6\nBoss: Electro Devil")]
    [InlineData(7, "Mission 7\nHungry Plants")]
    [InlineData(8, "Mission 8\nWorms Attacks")]
    [InlineData(9, "Mission 9\nLast Hope")]
    [InlineData(10, "Mission 10\nBoss: Overlord")]
    public void The_mission_title_names_the_mission_and_fades_out_upward_at_step_200(int number, string title)
    {
        PlayerPrefs.SetInt("svi_scene_number", number);
        Load("scene" + number, () => Button<mission_start_s>("mission_start"));
        Engine.Frames(200);
        Assert.Contains(title, Labels());
        // GUI y counts from the top of the screen, so a drop of 20 in one step means the title
        // moves up the screen. It is destroyed within the next 25 steps.
        float y = GUI.drawn.Last().rect.y;
        Engine.Frame();
        Assert.Equal(y - 20, GUI.drawn.Last().rect.y, 2);
        Engine.Frames(25);
        Assert.Null(GameObject.Find("mission_start"));
    }

    [Fact]
    public void Recreators_fill_the_timeline_and_the_controller_spawns_each_at_its_step()
    {
        var kinds = new[] { Prefab("enemy_a"), Prefab("enemy_b") };
        // enemy_number is one-based: kind 2 picks enemy_arr[1], which is enemy_b.
        void Recreator(int kind, float x, float z)
        {
            var r = new GameObject("recreator");
            r.transform.position = new Vector3(x, 1, z);
            r.AddComponent<enemy_recreator_s>().enemy_number = kind;
        }
        Load("scene1", () =>
        {
            new GameObject("enemy_controller").AddComponent<enemy_controller_s>().enemy_arr = kinds;
            Recreator(2, 5, 35);
            Recreator(1, -5, 35);
        });
        Engine.Frame();
        // Every recreator object is gone after the first step, having handed its entry to the
        // controller.
        Assert.Null(GameObject.Find("recreator"));
        Engine.Frames(48);
        // After 49 steps no enemy_b exists. On step 50 it appears with its recreator's x and y,
        // but at z 20 instead of 35.
        Assert.Equal(0, Count("enemy_b"));
        Engine.Frame();
        var b = GameObject.FindGameObjectsWithTag("enemy_b").Single();
        Assert.Equal(new Vector3(5, 1, 20), b.transform.position);
        Engine.Frames(9);
        // enemy_a, entered second at the same z, appears 10 steps later, on step 60.
        Assert.Equal(0, Count("enemy_a"));
        Engine.Frame();
        Assert.Equal(new Vector3(-5, 1, 20), GameObject.FindGameObjectsWithTag("enemy_a").Single().transform.position);

        // A recreator that starts once spawning has begun loses only its script.
        var late = new GameObject("late");
        late.transform.position = new Vector3(0, 0, 40);
        late.AddComponent<enemy_recreator_s>().enemy_number = 1;
        Engine.Frames(60);
        Assert.NotNull(GameObject.Find("late"));
        Assert.Null(late.GetComponent<enemy_recreator_s>());
        Assert.Equal(1, Count("enemy_a"));
    }

    static bonus_creater_s Bonuses(int level)
    {
        PlayerPrefs.SetInt("svi_scene_number", level);
        bonus_creater_s creator = null;
        Load("scene" + level, () =>
        {
            creator = new GameObject("bonus_creater").AddComponent<bonus_creater_s>();
            creator.bonus_laser = Prefab("bonus");
            creator.bonus_electro = Prefab("bonus_electro");
            creator.bonus_turbo = creator.bonus_armor = creator.bonus_weapon = creator.bonus_rocket = Prefab("bonus_upgrade");
            creator.complete = Prefab("complete");
            new GameObject("enemy").tag = "tag_enemy";
        });
        return creator;
    }

    [Fact]
    public void Level_one_spawns_its_bonuses_at_their_steps()
    {
        Bonuses(1);
        Engine.Frames(699);
        Assert.Equal(0, Count("bonus"));
        Engine.Frame();
        // The first level-one bonus is the laser prefab, which appears on step 700 at (4, 3, 20).
        Assert.Equal(new Vector3(4, 3, 20), GameObject.FindGameObjectsWithTag("bonus").Single().transform.position);
        // By step 3500 the tally is two upgrades and one electro.
        Engine.Frames(2800);
        Assert.Equal(2, Count("bonus_upgrade"));
        Assert.Equal(1, Count("bonus_electro"));
    }

    [Fact]
    public void Level_ten_spawns_laser_or_electro_every_2000_steps()
    {
        Bonuses(10);
        Engine.Frames(6000);
        // Over 6000 steps there are three bonuses, one per 2000 steps, each either laser or
        // electro.
        Assert.Equal(3, Count("bonus") + Count("bonus_electro"));
    }

    [Theory]
    [InlineData(1, 4200, 1000)]
    [InlineData(2, 4100, 1500)]
    [InlineData(3, 0, 2000)]
    [InlineData(4, 4300, 2500)]
    [InlineData(5, 4500, 3000)]
    [InlineData(6, 0, 3500)]
    [InlineData(7, 5400, 4000)]
    [InlineData(8, 6900, 4500)]
    [InlineData(9, 7200, 5000)]
    [InlineData(10, 0, 6000)]
    public void A_level_completes_once_when_no_enemy_is_left_after_its_minimum(int level, int minimum, int reward)
    {
        // Setting the clear value to the level being played makes completion raise it to level +
        // 1. The starting money of 100 separates the reward from any other value.
        PlayerPrefs.SetInt("svi_clear", level);
        PlayerPrefs.SetFloat("svi_money", 100);
        Bonuses(level);
        Engine.Frames(10);
        Assert.Equal(0, Count("complete"));
        // The one enemy is destroyed at step 10.
        UnityEngine.Object.Destroy(GameObject.Find("enemy"));
        // For level 1, 10 + 4190 puts the check at step 4200, and the level is still not complete
        // there. With a minimum of 0, the level completes within two steps.
        Engine.Frames(Math.Max(2, minimum - 10));
        Assert.Equal(minimum == 0 ? 1 : 0, Count("complete"));
        // Within 100 more steps it completes, and the count shows it happened only once. The
        // rewards listed are 500 times (level + 1) for levels 1 to 9, and 6000 for level 10.
        Engine.Frames(100);
        Assert.Equal(1, Count("complete"));
        Assert.Equal(level + 1, PlayerPrefs.GetInt("svi_clear"));
        Assert.Equal(100f + reward, PlayerPrefs.GetFloat("svi_money"));
    }

    [Fact]
    public void A_replay_keeps_the_cleared_level_and_still_pays()
    {
        PlayerPrefs.SetInt("svi_clear", 6);
        Bonuses(3);
        UnityEngine.Object.Destroy(GameObject.Find("enemy"));
        Engine.Frames(5);
        // A clear of 6 is above level 3, so it is not lowered. No money was saved, so the total is
        // just level 3's reward of 2000.
        Assert.Equal(6, PlayerPrefs.GetInt("svi_clear"));
        Assert.Equal(2000f, PlayerPrefs.GetFloat("svi_money"));
    }

    [Fact]
    public void Mission_complete_sounds_spawns_the_black_screen_at_200_which_loads_the_missions_at_100()
    {
        PlayerPrefs.SetInt("sound", 1);
        var black = Prefab("black");
        black.AddComponent<pgs>();
        black.AddComponent<black_screen_s>();
        Load("scene1", () =>
        {
            var done = Button<mission_completed_s>("complete");
            done.black = black;
            done.sound_completed = Prefab("sound_completed");
        });
        // The completion sound plays at the start. The black screen is absent at step 199 and
        // present by step 299.
        Engine.Frames(199);
        Assert.Equal(1, Count("sound_completed"));
        Assert.Equal(0, Count("black"));
        Engine.Frames(100);
        Assert.Equal(1, Count("black"));
        // The missions scene loads one step after that, at step 300.
        Assert.Equal("scene1", Application.loadedLevelName);
        Engine.Frame();
        Assert.Equal("scene_missions", Application.loadedLevelName);
    }

    [Fact]
    public void Pause_freezes_time_puts_up_one_panel_and_close_resumes()
    {
        var panel = Prefab("options_set", "panel");
        // The CLOSE button is placed on the panel prefab, so every copy of the panel carries one.
        Button<button_close_s>("CLOSE", panel);
        Load("scene1", () =>
        {
            Button<pause_s>("pause").options_set = panel;
            // Two pause buttons share the panel, and one press still yields only one copy.
            Button<pause_s>("pause2").options_set = panel;
            new GameObject("mission_start");
        });
        Engine.Frame();
        Click();
        // The test engine keeps stepping while the time scale is 0, so the later frames still run.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, Count("panel"));
        // Pausing removes the mission title object.
        Assert.Null(GameObject.Find("mission_start"));
        // Pause and CLOSE share the middle of the screen: the next press is seen by both.
        Engine.Frames(3);
        Click();
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("options_set(Clone)"));
    }
}
