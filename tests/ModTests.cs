/*
 * Loads the mod once in the static constructor and checks what its init registers, the options
 * layout, how each spear kind is drawn, which clip each sound trigger adds, and how unload and a
 * failed second registration behave. All tests share the loaded mod, so those that clear a
 * checkbox, unload the atlas or add a second plug-in undo it in a finally block.
 */
using Menu;
using Menu.Remix.MixedUI;
using MonoMod.RuntimeDetour.HookGen;
using SlughemianRhapsody;
using UnityEngine;
using Xunit;

// The stand-in's state is static, as the game's is: the mod is loaded once and the tests share it.
public class ModTests
{
    const string Id = "dradeDex.thefreddiemercurymod";
    static readonly RainWorld game = new();

    /// <summary>
    /// Runs once before any test, in the same order as the example host: Awake, OnEnable, then the
    /// game's mod init.
    /// </summary>
    static ModTests()
    {
        AssetManager.modFolder = Path.Combine(AppContext.BaseDirectory, "mod");
        var plugin = new SlughemianRhapsodyMain();
        plugin.Awake();
        plugin.OnEnable();
        game.OnModsInit();
    }

    /// <summary>
    /// Points Console.Out at a new StringWriter and returns what the action wrote to it; the writer
    /// stays in place after the call.
    /// </summary>
    static string Output(Action action)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        action();
        return output.ToString();
    }

    static OpTab Menu()
    {
        var menu = MachineConnector.GetRegisteredOI(Id);
        menu.Initialize();
        return menu.Tabs[0];
    }

    /// <summary>
    /// Box 0 is bound to the microphone option and box 1 to the sound effects option, the order the
    /// layout test checks; the finally restores the old value so later tests see it unchanged.
    /// </summary>
    static void WithBoxOff(int box, Action action)
    {
        var entry = Menu().items.OfType<OpCheckBox>().ElementAt(box).cfgEntry;
        var was = entry.Value;
        entry.Value = false;
        try { action(); } finally { entry.Value = was; }
    }

    [Fact]
    public void LoadAndModInitRegisterTheSoundsAtlasAndMenuOnce()
    {
        var sounds = typeof(SoundEffects).GetProperties().ToDictionary(p => p.Name, p => (SoundID)p.GetValue(null));
        // Nine SoundEffects properties, each a registered SoundID whose value is its property
        // name.
        Assert.Equal(9, sounds.Count);
        Assert.All(sounds, sound => Assert.True(sound.Value.register && sound.Value.value == sound.Key));
        Assert.True(Futile.atlasManager.DoesContainAtlas("microphonespear"));
        Assert.IsType<OptionsMenu>(MachineConnector.GetRegisteredOI(Id));

        // A second init must not fail registration again: it prints AYYY and nothing with Sorry.
        var again = Output(game.OnModsInit);
        Assert.Contains("AYYY", again);
        Assert.DoesNotContain("Sorry", again);
    }

    [Fact]
    public void OptionsMenuHasOneSettingsTabWithACheckboxBesideEachLabelAndFourSprites()
    {
        var menu = (OptionsMenu)MachineConnector.GetRegisteredOI(Id);
        var tab = Menu();
        Assert.Equal("Settings", Assert.Single(menu.Tabs).name);
        var labels = tab.items.OfType<OpLabel>().ToArray();
        var boxes = tab.items.OfType<OpCheckBox>().ToArray();
        Assert.Equal([menu.MicrophoneCheckBox, menu.SoundEffectsCheckBox], boxes.Select(box => box.cfgEntry));
        for (var i = 0; i < 2; i++)
        {
            Assert.True(boxes[i].cfgEntry.Value);
            // Each box sits 30 left of and 2.5 below its label: a label at (100, 400) puts its box
            // at (70, 397.5).
            Assert.Equal(new Vector2(labels[i].pos.x - 30f, labels[i].pos.y - 2.5f), boxes[i].pos);
        }
        Assert.Equal(["atlases/configmenutitle", "atlases/freddiemercuryslugcat", "atlases/microphonespearsprite", "atlases/soundeffectssprite"],
            tab._container.children.Select(sprite => sprite.element.name));
    }

    static (string, string, Color) Draw(Spear spear)
    {
        var sLeaser = new RoomCamera.SpriteLeaser();
        spear.InitiateSprites(sLeaser, new RoomCamera());
        var initiated = sLeaser.sprites[0].element.name;
        spear.DrawSprites(sLeaser, new RoomCamera(), 1f, default);
        return (initiated, sLeaser.sprites[0].element.name, sLeaser.sprites[0].color);
    }

    [Fact]
    public void OnlyOrdinarySpearsBecomeWhiteMicrophonesWhileTheOptionIsOn()
    {
        Assert.Equal(("microphonespear", "microphonespear", Color.white), Draw(new Spear()));
        var game = new Spear().color;
        foreach (var spear in new[] { new ExplosiveSpear(), new MoreSlugcats.ElectricSpear(), new Spear { bugSpear = true }, new Spear { IsNeedle = true } })
        {
            Assert.Equal(("SmallSpear", "SmallSpear", game), Draw(spear));
        }
        WithBoxOff(0, () => Assert.Equal(("SmallSpear", "SmallSpear", game), Draw(new Spear())));
    }

    static (string, float)[] Play(SoundID sound)
    {
        var room = new Room();
        // PlaySound must return the game sound's emitter, not that of any clip the mod adds.
        Assert.Same(sound, room.PlaySound(sound, new BodyChunk(), false, 1f, 1f).soundID);
        return room.played.Select(emitter => (emitter.soundID.value, emitter.volume)).ToArray();
    }

    [Theory]
    [InlineData("Slugcat_Belly_Slide_Init", "FMImHavingAGoodTime", 0.9f)]
    [InlineData("Slugcat_Flip_Jump", "FMYesImHavingAGoodTime", 0.9f)]
    [InlineData("Slugcat_Regurgitate_Item", "FMOoO", 1.1f)]
    [InlineData("SS_AI_Give_The_Mark_Boom", "FMYesah", 0.7f)]
    [InlineData("Lizard_Jaws_Grab_Player", "FMWillYouLetMeGo", 0.9f)]
    [InlineData("Red_Lizard_Spit_Hit_Player", "FMOoO", 1.1f)]
    [InlineData("Lizard_Tongue_Attatch_Player", "FMHeyah", 0.7f)]
    [InlineData("Vulture_Grab_Player", "FMWillYouLetMeGo", 0.9f)]
    [InlineData("Cicada_Bump_Attack_Hit_Player", "FMHeyah", 0.7f)]
    [InlineData("HUD_Game_Over_Prompt", "FMIDontWannaDie", 0.9f)]
    [InlineData("UI_Slugcat_Die", "FMMama", 0.5f)]
    [InlineData("Slugcat_Terrain_Impact_Death", "FMOOAHoo", 0.9f)]
    public void EachTriggerAlsoPlaysItsClipAtItsVolume(string sound, string clip, float volume)
    {
        // The mod's clip is recorded before the game sound; Slugcat_Flip_Jump, for one, gives
        // FMYesImHavingAGoodTime at 0.9 and then itself at 1.
        Assert.Equal([(clip, volume), (sound, 1f)], Play((SoundID)typeof(SoundID).GetField(sound).GetValue(null)));
    }

    [Fact]
    public void OtherSoundsOrTheOptionOffPlayOnlyTheGameSound()
    {
        Assert.Equal([("Water_Surface_Bump", 1f)], Play(new SoundID("Water_Surface_Bump", false)));
        WithBoxOff(1, () => Assert.Equal([("Slugcat_Flip_Jump", 1f)], Play(SoundID.Slugcat_Flip_Jump)));
    }

    [Fact]
    public void UnloadReleasesTheSpearAtlas()
    {
        game.UnloadResources();
        try
        {
            Assert.False(Futile.atlasManager.DoesContainAtlas("microphonespear"));
            // A second unload with the atlas already gone must not throw.
            game.UnloadResources();
        }
        finally
        {
            Futile.atlasManager.LoadAtlas("atlases/microphonespear");
        }
    }

    [Fact]
    public void AFailedRegistrationIsLoggedAndTheAtlasStillLoads()
    {
        // Unloading first means the final assert sees an atlas loaded by this init, not one left
        // from the static setup.
        game.UnloadResources();
        var second = new SlughemianRhapsodyMain();
        // With a second plug-in's hooks added, the init's registration fails and is logged.
        second.OnEnable();
        try
        {
            Assert.Contains("Sorry, Darling", Output(game.OnModsInit));
        }
        finally
        {
            // Removes only the second plug-in's hooks, leaving those of the one loaded at startup.
            HookEndpointManager.RemoveAllOwnedBy(second);
        }
        Assert.True(Futile.atlasManager.DoesContainAtlas("microphonespear"));
    }
}
