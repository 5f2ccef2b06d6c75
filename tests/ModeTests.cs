/*
 * Checks the Spikes, Classic, Legacy, Special and SpecialOG modes, each started fresh with
 * Play.Start and driven by section triggers, touches and Play.Die. Platforms are read from section
 * "1", the one spawned by the first trigger.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeTests
{
    [Fact]
    public void Spikes_mode_drops_a_spike_each_second_and_ends_with_an_insult()
    {
        Host host = Play.Start("Spikes");
        host.Execute("wait 3");
        // The expected arrays below assume that Engine.Live lists the spikes oldest first.
        List<DestroySpikes> spikes = Engine.Live().Select(go => go.GetComponent<DestroySpikes>()).Where(spike => spike != null).ToList();
        Assert.Equal(3, spikes.Count);
        // only the first, 2 s old, has fallen: its streak is gone and it is pushed down
        Assert.Equal(new[] { false, true, true }, spikes.Select(spike => (bool)spike.redStreak));
        Assert.Equal(new[] { true, false, false }, spikes.Select(spike => spike.fallingSpike.GetComponent<Rigidbody2D>().velocity.y < 0));
        // Play.Die without a score leaves the score as earned, and at this low score the insult is
        // epic fail.
        List<string> lines = Play.Die(host);
        Assert.Contains("DeathScreen shown", lines);
        Assert.Contains("insalt: epic fail", lines);
    }

    [Fact]
    public void Classic_sections_put_each_platform_on_its_own_spawn_point_and_end_with_an_insult()
    {
        Host host = Play.Start("Classic");
        List<string> lines = host.Execute("touch Player SectionSpawnTrigger");
        List<GameObject> platforms = Play.Platforms("1");
        // Spawn points of section "1". Each platform must sit on one of them, and the count of
        // distinct positions equal to the platform count means no two platforms share a point.
        List<Vector3> spawnPoints = GameObject.FindGameObjectsWithTag("PlatformSpawnPoint").Where(go => go.transform.root.name == "1").Select(go => go.transform.position).ToList();
        Assert.InRange(platforms.Count, 1, 8);
        Assert.Equal(platforms.Count, platforms.Select(p => p.transform.position).Distinct().Count());
        Assert.All(platforms, p => Assert.Contains(p.transform.position, spawnPoints));
        Assert.Contains("scoreText: Score: " + (1000 + platforms.Sum(Play.Value)), lines);

        lines = Play.Die(host);
        Assert.Contains("DeathScreen shown", lines);
        // The Classic insult only has to be non-empty.
        Assert.Contains(lines, line => line.StartsWith("insalt: ") && line.Length > "insalt: ".Length);
    }

    [Fact]
    public void Legacy_mode_runs_sections_and_lives_and_Escape_goes_to_the_menu()
    {
        Host host = Play.Start("Legacy");
        // Only the leading "10" of the score is checked, because the platform values vary.
        Assert.Contains(host.Execute("touch Player SectionSpawnTrigger"), line => line.StartsWith("scoreText: Score: 10"));
        while (Play.Count("Spike") == 0)
        {
            host.Execute("touch Player SectionSpawnTrigger");
        }
        Assert.Contains("lifeText: Lives: 4", host.Execute("touch Player Spike"));
        // In Legacy, Escape loads the Menu scene directly.
        Assert.Contains("scene Menu", host.Execute("press Escape"));
    }

    [Fact]
    public void THETHING_unlocks_the_static_skin_and_quits()
    {
        string data = Play.NewData();
        Host host = Play.Start("Legacy", data);
        // Touching THETHING quits, and the unlock is saved, so StaticEquip is interactable in a
        // new Menu on the same data.
        Assert.Contains("quit", host.Execute("touch Player THETHING"));

        Play.Start("Menu", data);
        Assert.True(Play.Interactable("StaticEquip"));
    }

    [Fact]
    public void Special_mode_counts_the_score_down_under_Life()
    {
        Host host = Play.Start("Special");
        // Life starts at 0, and a section subtracts 1000 plus the platform values: two platforms
        // worth 4 and 0 give Life: -1004.
        Assert.Contains("scoreText: Life: 0", host.Opening);
        List<string> lines = host.Execute("touch Player SectionSpawnTrigger");
        List<GameObject> platforms = Play.Platforms("1");
        Assert.InRange(platforms.Count, 2, 20);
        Assert.Contains("scoreText: Life: " + (-1000 - platforms.Sum(Play.Value)), lines);
    }

    [Fact]
    public void Special_OG_mode_tilts_its_platforms()
    {
        Host host = Play.Start("SpecialOG");
        host.Execute("touch Player SectionSpawnTrigger");
        // For a rotation about z alone, atan2(z, w) is half the angle in radians, so multiplying
        // by 360/π gives degrees. Each platform must be tilted by 2° to 20°.
        Assert.All(Play.Platforms("1"), p => Assert.InRange(System.Math.Atan2(p.transform.rotation.z, p.transform.rotation.w) * 360 / System.Math.PI, 2, 20));
    }

    [Fact]
    public void The_legacy_clear_zone_removes_the_platform_whose_check_it_touches()
    {
        Host host = Play.Start("Legacy");
        host.Execute("touch Player SectionSpawnTrigger");
        // The same clear-zone check as in the Game scene, run on Legacy.
        GameObject platform = GameObject.Find("DistanceCheck").transform.parent.gameObject;
        host.Execute("touch ClearZone DistanceCheck");
        Assert.False(platform);
    }
}
