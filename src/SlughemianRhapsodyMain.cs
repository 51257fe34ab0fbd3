/*
 * Turns ordinary spears into microphone sprites and plays extra voice clips on top of selected
 * game sounds. Awake creates the custom sound IDs; OnEnable hooks mods init, resource unloading,
 * spear sprite set-up and drawing, and Room.PlaySound. Mods init loads the images and the
 * microphonespear atlas once and registers the OptionsMenu. The spear and sound hooks read that
 * menu's two checkbox values on every call, so they rely on mods init having created
 * optionsMenuInstance first.
 */
using System;
using System.Runtime;
using On;
using BepInEx;
using Menu.Remix.MixedUI;
using Menu;
using UnityEngine;
using MoreSlugcats;
using CoralBrain;

namespace SlughemianRhapsody;

/// <summary>
/// The plugin ID string is the same one passed to SetRegisteredOI, which ties the options screen to
/// this mod.
/// </summary>
[BepInPlugin("dradeDex.thefreddiemercurymod", "SlughemianRhapsody", "1.0.0")]

public class SlughemianRhapsodyMain : BaseUnityPlugin
{
    private OptionsMenu optionsMenuInstance;

    /// <summary>
    /// Guards the one-time part of mods init so the images, atlas and options menu are set up only
    /// on the first call.
    /// </summary>
    private bool initialized;

    //Initialize Sound Effects
    public void Awake()
    {
        // Awake runs before OnEnable, so the sound IDs exist before any PlaySound hook can use
        // them; the true argument registers each new ID.
        SoundEffects.Initialize();
    }


    public void OnEnable()
    {
        On.RainWorld.OnModsInit += RainWorld_OnModsInit;
        On.RainWorld.UnloadResources += RainWorld_UnloadResources;

        On.Spear.InitiateSprites += Spear_InitiateSprites;

        On.Spear.DrawSprites += Spear_DrawSprites;

        //Sound Effects
        On.Room.PlaySound_SoundID_BodyChunk_bool_float_float += Player_SoundEffects;
    }

    public void RainWorld_OnModsInit(On.RainWorld.orig_OnModsInit orig, RainWorld self)
    {
        // The game's own mods init runs first, then the mod's additions.
        orig.Invoke(self);

        //Checks in a log to see if mod is enabled, just a debugging thing
        Debug.Log("Freddie Mercury says AYYY OHHHHHHH!");

        if (initialized == true)
        {
            return;
        }
        // Set before any loading, so any later call returns right after orig.
        initialized = true;

        Futile.atlasManager.LoadImage("atlases/configmenutitle");
        Futile.atlasManager.LoadImage("atlases/freddiemercuryslugcat");
        Futile.atlasManager.LoadImage("atlases/microphonespearsprite");
        Futile.atlasManager.LoadImage("atlases/soundeffectssprite");

        //Config Stuff
        optionsMenuInstance = new OptionsMenu(this);
        try
        {
            // A failure here is logged and not rethrown, so the atlas loading below still runs and
            // optionsMenuInstance stays assigned for the hooks.
            MachineConnector.SetRegisteredOI("dradeDex.thefreddiemercurymod", optionsMenuInstance);
        }
        catch (Exception ex)
        {
            Debug.Log($"Slughemian Rhapsody Remix Config Menu: Hook_OnModsInit options failed init error {optionsMenuInstance}{ex}");
            Logger.LogError(ex);
            Logger.LogMessage("Freddie Mercury says Sorry, Darling!");
        }

        //Microphone Spear Stuff
        if (!Futile.atlasManager.DoesContainAtlas("microphonespear"))
        {
            // The check on the element name keeps the atlas from being loaded a second time.
            Futile.atlasManager.LoadAtlas("atlases/microphonespear");
        }
    }

    private void RainWorld_UnloadResources(On.RainWorld.orig_UnloadResources orig, RainWorld self)
    {
        orig.Invoke(self);

        if (Futile.atlasManager.DoesContainAtlas("microphonespear"))
        {
            // Unloading runs after the game's own unload, and only if the atlas is present.
            Futile.atlasManager.UnloadAtlas("atlases/microphonespear");
        }
    }

    //Code for microphone spears
    private void Spear_InitiateSprites(On.Spear.orig_InitiateSprites orig, Spear self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam)
    {
        orig.Invoke(self, sLeaser, rCam);

        // Only plain spears are changed: explosive, electric, bug spears and needles keep their
        // own look. Sprite 0 is the one replaced with the microphone element.
        if ((optionsMenuInstance.MicrophoneCheckBox.Value == true) && (self is not ExplosiveSpear) && (self is not ElectricSpear) && (self.bugSpear == false) && self.IsNeedle == false)
        {
            sLeaser.sprites[0].element = Futile.atlasManager.GetElementWithName("microphonespear");
        }


    }

    private void Spear_DrawSprites(On.Spear.orig_DrawSprites orig, Spear self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos)
    {
        orig.Invoke(self, sLeaser, rCam, timeStacker, camPos);

        // The same filter as in InitiateSprites, applied after the original draw on every frame so
        // its element and colour are overwritten each time.
        if ((optionsMenuInstance.MicrophoneCheckBox.Value == true) && (self is not ExplosiveSpear) && (self is not ElectricSpear) && (self.bugSpear == false) && self.IsNeedle == false)
        {
            sLeaser.sprites[0].element = Futile.atlasManager.GetElementWithName("microphonespear");
            // A white tint shows the microphone image in its own colours rather than a tinted
            // spear colour.
            sLeaser.sprites[0].color = Color.white;
        }
    }

    //Sound Effects
    private ChunkSoundEmitter Player_SoundEffects(On.Room.orig_PlaySound_SoundID_BodyChunk_bool_float_float orig, Room self, SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch)
    {
        //daze - FMImHavingAGoodTime
        if (optionsMenuInstance.SoundEffectsCheckBox.Value == true && soundId == SoundID.Slugcat_Belly_Slide_Init)
        {
            // Each clip plays in addition to the game's sound, never instead of it, and never
            // loops whatever the original loop flag was. For a belly slide start this plays
            // FMImHavingAGoodTime at volume 0.9 and pitch 1. This call re-enters the hook with the
            // custom ID, which matches none of these checks, so it just passes to orig.
            self.PlaySound(SoundEffects.FMImHavingAGoodTime, chunk, false, 0.9f, 1f);
        }

        //big jump - FMYesImHavingAGoodTime
        if (optionsMenuInstance.SoundEffectsCheckBox.Value == true && soundId == SoundID.Slugcat_Flip_Jump)
        {
            self.PlaySound(SoundEffects.FMYesImHavingAGoodTime, chunk, false, 0.9f, 1f);
        }

        //spit out - FMOoO
        if (optionsMenuInstance.SoundEffectsCheckBox.Value == true && soundId == SoundID.Slugcat_Regurgitate_Item)
        {
            // Regurgitating an item and being hit by lizard spit both map to FMOoO, at the louder
            // volume 1.1.
            self.PlaySound(SoundEffects.FMOoO, chunk, false, 1.1f, 1f);
        }

        //stun hit - FMYesah
        if (optionsMenuInstance.SoundEffectsCheckBox.Value == true && soundId == SoundID.SS_AI_Give_The_Mark_Boom)
        {
            self.PlaySound(SoundEffects.FMYesah, chunk, false, 0.7f, 1f);
        }

        //Lizard Bites - FMWillYouLetMeGo
        if (optionsMenuInstance.SoundEffectsCheckBox.Value == true && soundId == SoundID.Lizard_Jaws_Grab_Player)
        {
            self.PlaySound(SoundEffects.FMWillYouLetMeGo, chunk, false, 0.9f, 1f);
        }

        //Spitter Lizard's Spit - FMOoO
        if (optionsMenuInstance.SoundEffectsCheckBox.Value == true && soundId == SoundID.Red_Lizard_Spit_Hit_Player)
        {
            self.PlaySound(SoundEffects.FMOoO, chunk, false, 1.1f, 1f);
        }

        //Long Legs Lizard - FMHeyah
        if (optionsMenuInstance.SoundEffectsCheckBox.Value == true && soundId == SoundID.Lizard_Tongue_Attatch_Player)
        {
            self.PlaySound(SoundEffects.FMHeyah, chunk, false, 0.7f, 1f);
        }

        //Vulture Grabs - FMWillYouLetMeGo
        if (optionsMenuInstance.SoundEffectsCheckBox.Value == true && soundId == SoundID.Vulture_Grab_Player)
        {
            self.PlaySound(SoundEffects.FMWillYouLetMeGo, chunk, false, 0.9f, 1f);
        }

        //Cicadas - FMHeyah
        if (optionsMenuInstance.SoundEffectsCheckBox.Value == true && soundId == SoundID.Cicada_Bump_Attack_Hit_Player)
        {
            // The sound IDs compared here all differ, so one call plays at most one extra clip.
            self.PlaySound(SoundEffects.FMHeyah, chunk, false, 0.7f, 1f);
        }

        //Game Over - FMIDontWannaDie
        if (optionsMenuInstance.SoundEffectsCheckBox.Value == true && soundId == SoundID.HUD_Game_Over_Prompt)
        {
            self.PlaySound(SoundEffects.FMIDontWannaDie, chunk, false, 0.9f, 1f);
        }

        //Death - FMMama
        if (optionsMenuInstance.SoundEffectsCheckBox.Value == true && soundId == SoundID.UI_Slugcat_Die)
        {
            // The death clip plays at volume 0.5, the quietest of these clips.
            self.PlaySound(SoundEffects.FMMama, chunk, false, 0.5f, 1f);
        }

        //FAll damage - FMOOAHoo
        if (optionsMenuInstance.SoundEffectsCheckBox.Value == true && soundId == SoundID.Slugcat_Terrain_Impact_Death)
        {
            self.PlaySound(SoundEffects.FMOOAHoo, chunk, false, 0.9f, 1f);
        }

        // The original sound is always played last and its emitter returned, so callers get the
        // same result as without the hook.
        return orig.Invoke(self, soundId, chunk, loop, vol, pitch);
    }
}

/// <summary>
/// Holds the mod's custom sound IDs; they stay unset until Initialize is called from Awake.
/// </summary>
public static class SoundEffects
{
    //Sound Effects
    public static SoundID FMImHavingAGoodTime { get; private set; }
    public static SoundID FMYesImHavingAGoodTime { get; private set; }
    public static SoundID FMYesah { get; private set; }
    public static SoundID FMHeyah { get; private set; }
    public static SoundID FMOoO { get; private set; }
    public static SoundID FMWillYouLetMeGo { get; private set; }
    public static SoundID FMMama { get; private set; }
    public static SoundID FMOOAHoo { get; private set; }
    public static SoundID FMIDontWannaDie { get; private set; }

    internal static void Initialize()
    {
        FMImHavingAGoodTime = new SoundID("FMImHavingAGoodTime", true);
        FMYesImHavingAGoodTime = new SoundID("FMYesImHavingAGoodTime", true);
        FMYesah = new SoundID("FMYesah", true);
        FMHeyah = new SoundID("FMHeyah", true);
        FMOoO = new SoundID("FMOoO", true);
        FMWillYouLetMeGo = new SoundID("FMWillYouLetMeGo", true);
        FMMama = new SoundID("FMMama", true);
        FMOOAHoo = new SoundID("FMOOAHoo", true);
        FMIDontWannaDie = new SoundID("FMIDontWannaDie", true);
    }
}
