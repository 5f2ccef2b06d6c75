/*
 * Drives the Menu scene's buttons, shop, name field, save slot and background balls, comparing the
 * exact printed lines where their order matters. Saved state is set with Play.Saved after
 * Play.NewData, and persistence is checked by starting a second Menu on the same data folder.
 * Host.Opening holds the lines printed when a scene first loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void Buttons_switch_menus_load_a_scene_after_a_moment_and_quit()
    {
        Host host = Play.Start("Menu");
        // Each menu switch prints exactly two lines, the hide before the show.
        Assert.Equal(new[] { "MainMenu hidden", "DifficultyMenu shown" }, host.Execute("click PlayButton"));
        Assert.Equal(new[] { "MainMenu shown", "DifficultyMenu hidden" }, host.Execute("click BackButton"));
        host.Execute("click ModesButton");
        // The scene load is delayed: it is absent on the click and present within 0.1 s.
        Assert.DoesNotContain("scene Classic", host.Execute("click ClassicButton"));
        Assert.Contains("scene Classic", host.Execute("wait 0.1"));

        host = Play.Start("Menu");
        Assert.Equal(new[] { "quit" }, host.Execute("click QuitButton"));
    }

    [Fact]
    public void The_start_says_what_it_cannot_do_and_goes_on()
    {
        Play.Start("Menu");
        // Runs Program.Main with the console redirected, so each input line acts as a command. An
        // unknown key and a hold with no duration are reported as "cannot do" and the run goes on,
        // and the quit click ends the output.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader("press Foo\nhold D\nclick QuitButton\n"));
        Program.Main(new[] { "Menu" });
        Console.SetOut(console);
        Assert.Contains("cannot do: press Foo", output.ToString());
        Assert.Contains("cannot do: hold D", output.ToString());
        Assert.EndsWith("quit" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void Buying_a_skin_spends_its_coins_and_is_saved()
    {
        string data = Play.NewData();
        // The skin costs 125: 130 coins leave 5, while the next test's 124 is one short.
        Play.Saved("Coins", 130);
        Host host = Play.Start("Menu", data);
        host.Execute("click ShopButton");
        List<string> lines = host.Execute("click PeppermintBuy");
        Assert.Contains("coinText: Coins: 5", lines);
        Assert.Contains("PeppermintPurchaseText: OWNED", lines);

        host = Play.Start("Menu", data);
        Assert.Contains("coinText: Coins: 5", host.Opening);
        Assert.True(Play.Interactable("PeppermintEquip"));
    }

    [Fact]
    public void Buying_without_enough_coins_changes_nothing()
    {
        string data = Play.NewData();
        Play.Saved("Coins", 124);
        Host host = Play.Start("Menu", data);
        host.Execute("click ShopButton");
        // A purchase that fails prints nothing and leaves the equip button locked.
        Assert.Empty(host.Execute("click PeppermintBuy"));
        Assert.False(Play.Interactable("PeppermintEquip"));
    }

    [Fact]
    public void Owned_skins_load_and_the_equipped_one_is_checked_and_worn_in_the_game()
    {
        string data = Play.NewData();
        // OwnsPeppermint set to 1 makes the skin show as OWNED on load. Equipping it swaps the
        // check marks, and the Game scene's player then wears its sprite.
        Play.Saved("Coins", 42);
        Play.Saved("OwnsPeppermint", 1);
        Host host = Play.Start("Menu", data);
        Assert.Contains("coinText: Coins: 42", host.Opening);
        Assert.Contains("PeppermintPurchaseText: OWNED", host.Opening);
        host.Execute("click ShopButton");
        Assert.Equal(new[] { "EyeCheck hidden", "PeppermintCheck shown" }, host.Execute("click PeppermintEquip"));

        host.Execute("click ShopBackButton");
        host.Execute("click PlayButton");
        host.Execute("click Easy");
        Assert.Contains("scene Game", host.Execute("wait 0.1"));
        Assert.Equal("Peppermint", Play.Find("Player").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void A_skin_not_owned_cannot_be_equipped()
    {
        Host host = Play.Start("Menu");
        host.Execute("click ShopButton");
        // The equip button of a skin that is not owned is not interactable, so the click only
        // reports that.
        Assert.Equal(new[] { "RockEquip cannot be clicked" }, host.Execute("click RockEquip"));
    }

    [Fact]
    public void The_secret_code_quits_and_unlocks_the_cool_button()
    {
        string data = Play.NewData();
        Host host = Play.Start("Menu", data);
        // Typing this code quits and is saved, so a new Menu on the same data lets CoolButton load
        // Special. The next test shows that one extra letter leaves the button locked.
        Assert.Contains("quit", host.Execute("type NameField hnex"));

        host = Play.Start("Menu", data);
        host.Execute("click CoolButton");
        Assert.Contains("scene Special", host.Execute("wait 0.1"));
    }

    [Fact]
    public void Other_text_leaves_the_cool_button_locked()
    {
        string data = Play.NewData();
        Host host = Play.Start("Menu", data);
        Assert.DoesNotContain("quit", host.Execute("type NameField hnexx"));

        host = Play.Start("Menu", data);
        Assert.Equal(new[] { "CoolButton cannot be clicked" }, host.Execute("click CoolButton"));
    }

    [Fact]
    public void The_save_slot_shows_the_stored_save_also_after_a_restart()
    {
        string data = Play.NewData();
        Host host = Play.Start("Menu", data);
        host.Execute("type NameField Sam");
        host.Execute("click SaveButton");
        // Saving with the name Sam stores level 1 and difficulty 0. The load lines must contain
        // these both now and in a fresh Menu on the same data.
        string[] slot = { "levelText: LEVEL: 1", "difficultyText: DIFFICULTY: 0", "nameText: Sam" };
        Assert.Subset(host.Execute("click LoadButton").ToHashSet(), slot.ToHashSet());

        host = Play.Start("Menu", data);
        Assert.Subset(host.Execute("click LoadButton").ToHashSet(), slot.ToHashSet());
    }

    [Fact]
    public void With_no_save_the_slot_shows_its_own_fields()
    {
        Host host = Play.Start("Menu");
        Assert.Contains("levelText: LEVEL: 0", host.Execute("click LoadButton"));
    }

    [Fact]
    public void Menu_balls_come_every_half_second_at_a_spawn_point_and_go_after_their_timer()
    {
        Host host = Play.Start("Menu");
        // The first ball appears after 0.5 s at x = ±3. By 1.5 s there are three, one every half
        // second, and the first is destroyed by 2.7 s.
        host.Execute("wait 0.5");
        GameObject first = Engine.Live().Single(go => go.tag == "Ball");
        Assert.Equal(3, System.Math.Abs(first.transform.position.x));
        host.Execute("wait 1");
        Assert.Equal(3, Play.Count("Ball"));
        host.Execute("wait 1.2");
        Assert.False(first);
    }
}
