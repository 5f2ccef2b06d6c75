/*
 * Drives the Menu and Game scenes to check difficulty, movement, pausing, section spawning, coins,
 * spikes, the death screen's insults and the falling-spike phase. Expected scores are built from
 * the spawned platforms with Play.Value. Saved values are checked by starting a second scene on
 * the data folder returned by Play.NewData. Play.Die supplies every death: it waits out the 3 s
 * grace time and hits spikes until the death screen shows, forcing the given score before each
 * hit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Theory]
    [InlineData("Easy", 0, 1f, "really?")]
    [InlineData("Medium", 1, 0.5f, "pretty good")]
    [InlineData("Hard", 2, 0.2f, "wow")]
    [InlineData("Impossible", 3, 0.1f, "AWESOME")]
    public void A_difficulty_sets_the_drag_and_the_insult_for_it(string level, int difficulty, float drag, string insult)
    {
        Host host = Play.Start("Menu");
        host.Execute("click PlayButton");
        host.Execute("click " + level);
        // The scene switch comes within 0.1 s of the difficulty click, not on the click itself.
        Assert.Contains("scene Game", host.Execute("wait 0.1"));
        Assert.Equal(difficulty, DifficultyButton.difficulty);
        Assert.Equal(drag, Play.Find("Player").GetComponent<Rigidbody2D>().drag);
        Assert.Contains("insalt: " + insult, Play.Die(host, 25000));
    }

    [Fact]
    public void Keys_push_the_player_both_ways_and_Escape_pauses()
    {
        Play.Start("Game");
        // Reference run: 100 frames of 0.01 s with D held, then one keyless frame of
        // Host.FrameSeconds. The second run holds D for 1 s at the host's own frame step and must
        // match this speed within 0.001, so the push does not depend on the frame rate.
        for (int frame = 0; frame < 100; frame++)
        {
            Engine.Frame(0.01f, KeyCode.D);
        }
        Engine.Frame(Host.FrameSeconds);
        float speedAt100Fps = Play.Find("Player").GetComponent<Rigidbody2D>().velocity.x;

        Host host = Play.Start("Game");
        Rigidbody2D body = Play.Find("Player").GetComponent<Rigidbody2D>();
        host.Execute("hold D 1");
        Assert.True(body.velocity.x > 0);
        Assert.Equal(body.velocity.x, speedAt100Fps, 0.001f);
        host.Execute("hold A 2");
        Assert.True(body.velocity.x < 0);
        // Escape opens the pause menu and stops time with timeScale 0.
        Assert.Contains("PauseMenu shown", host.Execute("press Escape"));
        Assert.Equal(0, Time.timeScale);
    }

    [Theory]
    [InlineData("ResumeButton", "PauseMenu hidden")]
    [InlineData("PauseMenuButton", "scene Menu")]
    [InlineData("PauseQuitButton", "quit")]
    public void The_pause_menu_resumes_goes_to_the_menu_or_quits(string button, string result)
    {
        Host host = Play.Start("Game");
        host.Execute("press Escape");
        Assert.Contains(result, host.Execute("click " + button));
        // Resume and the menu button restore timeScale to 1; quitting leaves it at 0.
        Assert.Equal(button == "PauseQuitButton" ? 0 : 1, Time.timeScale);
    }

    [Fact]
    public void A_section_adds_1000_and_its_platforms_values_and_the_fourth_section_back_goes()
    {
        Host host = Play.Start("Game");
        // One trigger spawns the section named "1" with 4 to 11 platforms and 1 to 7 coins. Score
        // gains 1000 plus each platform's Play.Value; a SpikyPlatform3, for example, adds 2 + 3 -
        // 1 = 4.
        List<string> lines = host.Execute("touch Player SectionSpawnTrigger");
        List<GameObject> platforms = Play.Platforms("1");
        Assert.InRange(platforms.Count, 4, 11);
        Assert.InRange(Play.Count("Coin"), 1, 7);
        Assert.Contains("scoreText: Score: " + (1000 + platforms.Sum(Play.Value)), lines);

        // After three more triggers, section "0" has been removed but section "1" is still there.
        for (int i = 0; i < 3; i++)
        {
            host.Execute("touch Player SectionSpawnTrigger");
        }
        Assert.Null(Play.Find("0"));
        Assert.NotNull(Play.Find("1"));
    }

    [Fact]
    public void A_coin_adds_a_coin_and_100_and_is_saved()
    {
        string data = Play.NewData();
        Host host = Play.Start("Game", data);
        host.Execute("touch Player SectionSpawnTrigger");
        // The score after the section spawn is the base, and the coin must add exactly 100 to it.
        int score = Play.Script<GameController>().score;
        List<string> lines = host.Execute("touch Player Coin");
        Assert.Contains("coinText: Coins: 1", lines);
        Assert.Contains("scoreText: Score: " + (score + 100), lines);

        host = Play.Start("Menu", data);
        // A Menu started on the same data folder shows the saved coin on opening.
        Assert.Contains("coinText: Coins: 1", host.Opening);
    }

    [Fact]
    public void A_spike_in_the_grace_time_changes_nothing_and_after_it_costs_a_life_and_the_platforms()
    {
        Host host = Play.Start("Game");
        // Spawns sections until a Spike exists. A touch inside the grace time leaves lives alone;
        // after 3 s a touch costs one, down to 4, and removes every EntirePlatform.
        while (Play.Count("Spike") == 0)
        {
            host.Execute("touch Player SectionSpawnTrigger");
        }
        Assert.DoesNotContain("lifeText: Lives: 4", host.Execute("touch Player Spike"));
        host.Execute("wait 3");
        Assert.Contains("lifeText: Lives: 4", host.Execute("touch Player Spike"));
        Assert.Equal(0, Play.Count("EntirePlatform"));
    }

    [Theory]
    [InlineData(500, "epic fail")]
    [InlineData(2000, "fail")]
    [InlineData(4000, "try again")]
    [InlineData(6000, "get insalted")]
    [InlineData(8000, "getting better")]
    [InlineData(12000, "you have dishorned my marshmallow")]
    [InlineData(17000, "MISSION FAILED")]
    [InlineData(40000, "doorknobs are fun to play with")]
    [InlineData(60000, "thats what you get for entering my cool zone")]
    [InlineData(95000, "soo close!")]
    [InlineData(150000, "congratulations! you have reached 100,000 score!")]
    [InlineData(250000, "did you know I was originally gonna only give you 3 lives?")]
    public void The_last_life_shows_the_death_screen_with_the_final_score_and_its_insult(int score, string insult)
    {
        Host host = Play.Start("Game");
        List<string> lines = Play.Die(host, score);
        Assert.Contains("DeathScreen shown", lines);
        Assert.Contains("finalScoreText: Final Score: " + score, lines);
        Assert.Contains("insalt: " + insult, lines);
    }

    [Fact]
    public void Spikes_start_falling_at_30000_and_the_star_is_won_at_100000()
    {
        string data = Play.NewData();
        Host host = Play.Start("Game", data);
        GameController game = Play.Script<GameController>();
        // Sections raise the score to 30000. No streak exists yet, but one appears within 1.2 s.
        while (game.score < 30000)
        {
            host.Execute("touch Player SectionSpawnTrigger");
        }
        Assert.Equal(0, Play.Count("streak"));
        host.Execute("wait 1.2");
        Assert.Equal(1, Play.Count("streak"));
        while (game.score < 100000)
        {
            host.Execute("touch Player SectionSpawnTrigger");
        }

        // Reaching 100000 saves the star, which shows as StarEquip being interactable in a new
        // Menu on the same data.
        host = Play.Start("Menu", data);
        Assert.True(Play.Interactable("StarEquip"));
    }

    [Fact]
    public void A_falling_spike_beeps_is_pushed_down_and_goes_after_its_wait()
    {
        Host host = Play.Start("Game");
        while (Play.Script<GameController>().score < 30000)
        {
            host.Execute("touch Player SectionSpawnTrigger");
        }
        host.Execute("wait 1.2");
        DestroySpikes spike = Play.Script<DestroySpikes>();
        // Timeline of one falling spike: it beeps at 1.2 s; by 2.95 s it is pushed down, its
        // streak is off and the beep has stopped; it exists at 6.95 s and is destroyed by 7.95 s.
        Assert.True(spike.beep.isPlaying);
        host.Execute("wait 1.75");
        Assert.True(spike.fallingSpike.GetComponent<Rigidbody2D>().velocity.y < 0);
        Assert.False(spike.redStreak);
        Assert.False(spike.beep.isPlaying);
        Assert.True(spike.gameObject);
        host.Execute("wait 4");
        Assert.True(spike.gameObject);
        host.Execute("wait 1");
        Assert.False(spike.gameObject);
    }

    [Fact]
    public void The_clear_zone_removes_the_platform_whose_check_it_touches()
    {
        Host host = Play.Start("Game");
        host.Execute("touch Player SectionSpawnTrigger");
        int platforms = Play.Count("EntirePlatform");
        // The platform is the parent of the first DistanceCheck found. The ClearZone touch
        // destroys that platform, leaving one fewer EntirePlatform.
        GameObject platform = GameObject.Find("DistanceCheck").transform.parent.gameObject;
        host.Execute("touch ClearZone DistanceCheck");
        Assert.False(platform);
        Assert.Equal(platforms - 1, Play.Count("EntirePlatform"));
    }
}
