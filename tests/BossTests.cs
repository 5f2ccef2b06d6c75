/*
 * Drives the Boss scene through Host commands and checks King Spike's behaviour from the printed
 * lines and from the BossControl fields attack, score, dialogue1Read and dialogue2Read. Each test
 * starts a fresh scene with Play.Start, so the fixed seed and reset statics make the spawn counts
 * repeatable. Several tests set score and set both dialogue flags true before the first hit, to
 * begin at the phase under test. PowerUp has to run before any KingSpike touch that is expected to
 * deal damage rather than cost a life.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests
{
    /// <summary>
    /// Reads the health from the last HealthText line, taking the text after its final space:
    /// "HealthText: 8800" gives 8800. Last throws if no line starts with HealthText.
    /// </summary>
    static int Health(List<string> lines)
    {
        return int.Parse(lines.Last(line => line.StartsWith("HealthText:")).Split(' ').Last());
    }

    /// <summary>
    /// Waits in Play.WaitFor's default half-second steps until a bossPowerUp-tagged object is live,
    /// then touches it and expects the trail to show.
    /// </summary>
    static void PowerUp(Host host)
    {
        Play.WaitFor(host, () => Play.Count("bossPowerUp") > 0);
        Assert.Contains("SuperAwesomeTrail shown", host.Execute("touch Player bossPowerUp"));
    }

    [Fact]
    public void Spikes_fall_in_waves_and_King_Spike_hurts_unless_the_power_up_was_taken()
    {
        Host host = Play.Start("Boss");
        BossControl boss = Play.Script<BossControl>();
        host.Execute("wait 4.5");
        // With the fixed seed, 4.5 s of the opening wave should leave 2 to 6 streak-tagged objects
        // live.
        Assert.InRange(Play.Count("streak"), 2, 6);
        // Without the power-up, touching King Spike costs a life instead of dealing damage.
        Assert.Contains("lifeText: Lives: 2", host.Execute("touch Player KingSpike"));

        PowerUp(host);
        Assert.Equal(2, boss.attack);
        // Snapshot taken before the hit, so the spikes the hit spawns can be told apart from the
        // ones already there.
        HashSet<GameObject> before = Engine.All().ToHashSet();
        // Health starts at 10000 here, so one powered hit must remove 1000 to 1500; the same hit
        // resets attack to 0.
        Assert.InRange(10000 - Health(host.Execute("touch Player KingSpike")), 1000, 1500);
        Assert.Equal(0, boss.attack);
        host.Execute("wait 0.8");
        Assert.InRange(Engine.All().Count(go => go.GetComponent<DestroySpikes>() != null && !before.Contains(go)), 2, 3);
        host.Execute("wait 0.7");
        // 1.5 s after the hit the lives read 2.5, up from the 2 left by the first touch.
        Assert.Equal("Lives: 2.5", Play.Text("lifeText"));
    }

    [Fact]
    public void Below_5000_HP_King_Spike_speaks_a_letter_at_a_time_then_sends_homing_spikes()
    {
        Host host = Play.Start("Boss");
        // Dropping score below 5000 opens the dialogue within 0.1 s; the text grows one letter at
        // a time, "O" and then "Ou" 0.2 s later.
        Play.Script<BossControl>().score = 4999;
        List<string> lines = host.Execute("wait 0.1");
        Assert.Contains("DialogueBox shown", lines);
        Assert.Contains("DialogueText: King Spike: O", lines);
        Assert.Contains("DialogueText: King Spike: Ou", host.Execute("wait 0.2"));
        // Once the crosshair is active, the dialogue box is closed and exactly three
        // FallingPlatform objects are live.
        Play.WaitFor(host, () => Play.Find("Crosshair").activeSelf);
        Assert.False(Play.Find("DialogueBox").activeSelf);
        Assert.Equal(3, Engine.Live().Count(go => go.GetComponent<FallingPlatform>() != null));
    }

    [Fact]
    public void At_0_HP_King_Spike_gives_up_and_the_win_screen_shows()
    {
        Host host = Play.Start("Boss");
        BossControl boss = Play.Script<BossControl>();
        // A powered hit removes at least 1000, so from 1000 it takes the boss to 0.
        boss.score = 1000;
        boss.dialogue1Read = boss.dialogue2Read = true;
        PowerUp(host);
        List<string> lines = host.Execute("touch Player KingSpike");
        Assert.Contains("HealthText hidden", lines);
        // The give-up line shows within 2 s and the win screen within 3 s more, by which time
        // KingSpike no longer exists.
        lines = host.Execute("wait 2");
        Assert.Contains("DialogueText: King Spike: I lose...", lines);
        Assert.Contains("WinScreen shown", host.Execute("wait 3"));
        Assert.Null(Play.Find("KingSpike"));
    }

    [Fact]
    public void Below_2500_HP_the_attacks_go_on_in_a_loop()
    {
        Host host = Play.Start("Boss");
        BossControl boss = Play.Script<BossControl>();
        // A hit of at least 1000 takes 3000 below 2500 (3000 - 1000 = 2000), which sets attack to
        // 3; the waits then expect it to alternate 4, 3, 4.
        boss.score = 3000;
        boss.dialogue1Read = boss.dialogue2Read = true;
        PowerUp(host);
        host.Execute("touch Player KingSpike");
        Assert.Equal(3, boss.attack);
        Play.WaitFor(host, () => boss.attack == 4);
        Play.WaitFor(host, () => boss.attack == 3);
        Play.WaitFor(host, () => boss.attack == 4);
    }

    [Fact]
    public void Losing_every_life_shows_the_death_screen_and_the_menu_after_2_5_s()
    {
        Host host = Play.Start("Boss");
        // Waits out the opening 3 s, then touches King Spike every 0.5 s until a touch reports the
        // death screen.
        host.Execute("wait 3");
        List<string> lines = new List<string>();
        while (!lines.Contains("DeathScreen shown"))
        {
            lines = host.Execute("touch Player KingSpike");
            host.Execute("wait 0.5");
        }
        // The loop's last 0.5 s wait plus 1.5 s is 2.0 s after death, too early for the menu;
        // another 0.5 s reaches 2.5 s, when it loads.
        Assert.DoesNotContain("scene Menu", host.Execute("wait 1.5"));
        Assert.Contains("scene Menu", host.Execute("wait 0.5"));
    }

    [Fact]
    public void The_power_up_falls_after_its_launch_time_and_goes_after_its_wait()
    {
        Host host = Play.Start("Boss");
        Play.WaitFor(host, () => Play.Count("bossPowerUp") > 0);
        BossPowerUpManager powerUp = Play.Script<BossPowerUpManager>();
        // The power-up shows its streak while waiting; after 3 s it falls and the streak is off.
        Assert.True(powerUp.redStreak);
        host.Execute("wait 3");
        Assert.True(powerUp.spikeRB.velocity.y < 0);
        Assert.False(powerUp.redStreak);
        host.Execute("wait 5.5");
        // Assert.False uses the bool conversion of UnityEngine.Object, which is false once the
        // object is destroyed.
        Assert.False(powerUp.gameObject);
    }

    [Fact]
    public void Homing_spikes_fly_at_the_crosshair_which_follows_the_player()
    {
        Host host = Play.Start("Boss");
        Play.Script<BossControl>().score = 4999;
        Play.WaitFor(host, () => Play.Find("Crosshair").activeSelf);
        GameObject crosshair = Play.Find("Crosshair");
        FallingPlatform homing = Play.Script<FallingPlatform>();
        // Steps of 0.02 s catch the spike just after its streak ends; the positive dot product of
        // aim and velocity shows it moves toward the crosshair.
        Play.WaitFor(host, () => !homing.redStreak, "0.02");
        Vector3 aim = crosshair.transform.position - homing.fallingSpike.transform.position;
        Vector2 velocity = homing.fallingSpike.GetComponent<Rigidbody2D>().velocity;
        Assert.True(aim.x * velocity.x + aim.y * velocity.y > 0);
        // The homing spike still exists 4.5 s later but is gone by 5 s.
        host.Execute("wait 4.5");
        Assert.True(homing.gameObject);
        host.Execute("wait 0.5");
        Assert.False(homing.gameObject);

        // After the player moves right, the crosshair's x must come within 0.05 of the player's.
        host.Execute("hold D 1");
        host.Execute("wait 3");
        Assert.True(crosshair.transform.position.x > 0);
        Assert.Equal(Play.Find("Player").transform.position.x, crosshair.transform.position.x, 0.05f);
    }
}
