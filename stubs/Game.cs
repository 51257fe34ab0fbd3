// Stand-in for the game: the classes the mod hooks and reads, the On.* hook events that the game's
// hook generator would make for them, and the Remix machine connector. Each method does only the
// game's own work that the mod's jobs rest on.
using System.Collections.Generic;
using System.IO;
using Menu.Remix.MixedUI;
using MonoMod.RuntimeDetour.HookGen;
using UnityEngine;

public class RainWorld
{
    public void OnModsInit() =>
        HookEndpointManager.Chain<On.RainWorld.hook_OnModsInit, On.RainWorld.orig_OnModsInit>(self => { }, (hook, orig) => self => hook(orig, self))(this);

    public void UnloadResources() =>
        HookEndpointManager.Chain<On.RainWorld.hook_UnloadResources, On.RainWorld.orig_UnloadResources>(self => { }, (hook, orig) => self => hook(orig, self))(this);
}

/// <summary>A game sound, or with register true a mod's own, whose clip is soundeffects/&lt;name&gt;.wav.</summary>
public class SoundID(string value, bool register)
{
    public static readonly SoundID Slugcat_Belly_Slide_Init = new(nameof(Slugcat_Belly_Slide_Init), false);
    public static readonly SoundID Slugcat_Flip_Jump = new(nameof(Slugcat_Flip_Jump), false);
    public static readonly SoundID Slugcat_Regurgitate_Item = new(nameof(Slugcat_Regurgitate_Item), false);
    public static readonly SoundID SS_AI_Give_The_Mark_Boom = new(nameof(SS_AI_Give_The_Mark_Boom), false);
    public static readonly SoundID Lizard_Jaws_Grab_Player = new(nameof(Lizard_Jaws_Grab_Player), false);
    public static readonly SoundID Red_Lizard_Spit_Hit_Player = new(nameof(Red_Lizard_Spit_Hit_Player), false);
    public static readonly SoundID Lizard_Tongue_Attatch_Player = new(nameof(Lizard_Tongue_Attatch_Player), false);
    public static readonly SoundID Vulture_Grab_Player = new(nameof(Vulture_Grab_Player), false);
    public static readonly SoundID Cicada_Bump_Attack_Hit_Player = new(nameof(Cicada_Bump_Attack_Hit_Player), false);
    public static readonly SoundID HUD_Game_Over_Prompt = new(nameof(HUD_Game_Over_Prompt), false);
    public static readonly SoundID UI_Slugcat_Die = new(nameof(UI_Slugcat_Die), false);
    public static readonly SoundID Slugcat_Terrain_Impact_Death = new(nameof(Slugcat_Terrain_Impact_Death), false);

    public readonly string value = value;
    public readonly bool register = register;

    public override string ToString() => value;
}

public class BodyChunk
{
}

public class ChunkSoundEmitter(SoundID soundID, float volume, float pitch)
{
    public readonly SoundID soundID = soundID;
    public readonly float volume = volume, pitch = pitch;
}

public class Room
{
    /// <summary>Every sound this room has played, in order.</summary>
    public readonly List<ChunkSoundEmitter> played = new();

    public ChunkSoundEmitter PlaySound(SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch) =>
        HookEndpointManager.Chain<On.Room.hook_PlaySound_SoundID_BodyChunk_bool_float_float, On.Room.orig_PlaySound_SoundID_BodyChunk_bool_float_float>(
            (self, id, c, l, v, p) => self.Play(id, v, p), (hook, orig) => (self, id, c, l, v, p) => hook(orig, self, id, c, l, v, p))(this, soundId, chunk, loop, vol, pitch);

    private ChunkSoundEmitter Play(SoundID soundId, float vol, float pitch)
    {
        if (soundId.register && !File.Exists(AssetManager.ResolveFilePath($"soundeffects/{soundId}.wav")))
        {
            Debug.Log($"No clip for sound {soundId}");
            return null;
        }
        var emitter = new ChunkSoundEmitter(soundId, vol, pitch);
        played.Add(emitter);
        return emitter;
    }
}

public class RoomCamera
{
    public class SpriteLeaser
    {
        public FSprite[] sprites;
    }
}

public class Spear
{
    public bool bugSpear;
    public bool IsNeedle;
    public Color color = new(0.6f, 0.6f, 0.65f);

    public void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam) =>
        HookEndpointManager.Chain<On.Spear.hook_InitiateSprites, On.Spear.orig_InitiateSprites>(
            (self, s, r) => s.sprites = [new FSprite("SmallSpear")], (hook, orig) => (self, s, r) => hook(orig, self, s, r))(this, sLeaser, rCam);

    public void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) =>
        HookEndpointManager.Chain<On.Spear.hook_DrawSprites, On.Spear.orig_DrawSprites>(
            (self, s, r, t, c) => self.Draw(s), (hook, orig) => (self, s, r, t, c) => hook(orig, self, s, r, t, c))(this, sLeaser, rCam, timeStacker, camPos);

    private void Draw(RoomCamera.SpriteLeaser sLeaser)
    {
        sLeaser.sprites[0].element = Futile.atlasManager.GetElementWithName("SmallSpear");
        sLeaser.sprites[0].color = color;
    }
}

public class ExplosiveSpear : Spear
{
}

namespace MoreSlugcats
{
    public class ElectricSpear : Spear
    {
    }
}

namespace CoralBrain
{
    /// <summary>Nothing here is called by the mod; this type exists only so that its using resolves.</summary>
    public class CoralNeuron
    {
    }
}

namespace Menu
{
    public static class MachineConnector
    {
        private static readonly Dictionary<string, OptionInterface> registered = new();

        /// <summary>Throws when the id already has an interface.</summary>
        public static void SetRegisteredOI(string modID, OptionInterface oi) => registered.Add(modID, oi);

        public static OptionInterface GetRegisteredOI(string modID) => registered[modID];
    }
}

namespace On
{
    public static class RainWorld
    {
        public delegate void orig_OnModsInit(global::RainWorld self);
        public delegate void hook_OnModsInit(orig_OnModsInit orig, global::RainWorld self);
        public static event hook_OnModsInit OnModsInit { add => HookEndpointManager.Add(value); remove => HookEndpointManager.Remove(value); }

        public delegate void orig_UnloadResources(global::RainWorld self);
        public delegate void hook_UnloadResources(orig_UnloadResources orig, global::RainWorld self);
        public static event hook_UnloadResources UnloadResources { add => HookEndpointManager.Add(value); remove => HookEndpointManager.Remove(value); }
    }

    public static class Spear
    {
        public delegate void orig_InitiateSprites(global::Spear self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam);
        public delegate void hook_InitiateSprites(orig_InitiateSprites orig, global::Spear self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam);
        public static event hook_InitiateSprites InitiateSprites { add => HookEndpointManager.Add(value); remove => HookEndpointManager.Remove(value); }

        public delegate void orig_DrawSprites(global::Spear self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
        public delegate void hook_DrawSprites(orig_DrawSprites orig, global::Spear self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
        public static event hook_DrawSprites DrawSprites { add => HookEndpointManager.Add(value); remove => HookEndpointManager.Remove(value); }
    }

    public static class Room
    {
        public delegate ChunkSoundEmitter orig_PlaySound_SoundID_BodyChunk_bool_float_float(global::Room self, SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch);
        public delegate ChunkSoundEmitter hook_PlaySound_SoundID_BodyChunk_bool_float_float(orig_PlaySound_SoundID_BodyChunk_bool_float_float orig, global::Room self, SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch);
        public static event hook_PlaySound_SoundID_BodyChunk_bool_float_float PlaySound_SoundID_BodyChunk_bool_float_float { add => HookEndpointManager.Add(value); remove => HookEndpointManager.Remove(value); }
    }
}
