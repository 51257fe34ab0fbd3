// Stand-in for the game: the classes the mod hooks and reads, their On.* hook events and Remix's
// machine connector, doing only the game's work that the mod's jobs rest on.
using System.Collections.Generic;
using System.IO;
using Menu.Remix.MixedUI;
using MonoMod.RuntimeDetour.HookGen;
using UnityEngine;

/// <summary>
/// Game types the mod hooks: each hookable method passes HookEndpointManager.Chain its own default
/// body and a function that wraps one hook around the next orig, then calls the delegate that Chain
/// returns. The On.* events add and remove handlers in HookEndpointManager.hooks. Room keeps every
/// emitter it makes, and MachineConnector keeps options interfaces by mod id.
/// </summary>
public class RainWorld
{
    public void OnModsInit() =>
        HookEndpointManager.Chain<On.RainWorld.hook_OnModsInit, On.RainWorld.orig_OnModsInit>(self => { }, (hook, orig) => self => hook(orig, self))(this);

    public void UnloadResources() =>
        HookEndpointManager.Chain<On.RainWorld.hook_UnloadResources, On.RainWorld.orig_UnloadResources>(self => { }, (hook, orig) => self => hook(orig, self))(this);
}

// A game sound, or with register true a mod's own, whose clip is soundeffects/<name>.wav.
public class SoundID(string value, bool register)
{
    public static readonly SoundID Slugcat_Belly_Slide_Init = new("Slugcat_Belly_Slide_Init", false),
        Slugcat_Flip_Jump = new("Slugcat_Flip_Jump", false),
        Slugcat_Regurgitate_Item = new("Slugcat_Regurgitate_Item", false),
        SS_AI_Give_The_Mark_Boom = new("SS_AI_Give_The_Mark_Boom", false),
        Lizard_Jaws_Grab_Player = new("Lizard_Jaws_Grab_Player", false),
        Red_Lizard_Spit_Hit_Player = new("Red_Lizard_Spit_Hit_Player", false),
        Lizard_Tongue_Attatch_Player = new("Lizard_Tongue_Attatch_Player", false),
        Vulture_Grab_Player = new("Vulture_Grab_Player", false),
        Cicada_Bump_Attack_Hit_Player = new("Cicada_Bump_Attack_Hit_Player", false),
        HUD_Game_Over_Prompt = new("HUD_Game_Over_Prompt", false),
        UI_Slugcat_Die = new("UI_Slugcat_Die", false),
        Slugcat_Terrain_Impact_Death = new("Slugcat_Terrain_Impact_Death", false);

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
    // Every sound this room has played, in order.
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
        // Records the emitter in a list instead of playing any audio, which the game's
        // Room.PlaySound does.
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
    public Color color = new() { r = 0.6f, g = 0.6f, b = 0.65f, a = 1f };

    public void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam) =>
        HookEndpointManager.Chain<On.Spear.hook_InitiateSprites, On.Spear.orig_InitiateSprites>(
            (self, s, r) => s.sprites = [new FSprite("SmallSpear")], (hook, orig) => (self, s, r) => hook(orig, self, s, r))(this, sLeaser, rCam);

    public void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) =>
        HookEndpointManager.Chain<On.Spear.hook_DrawSprites, On.Spear.orig_DrawSprites>(
            (self, s, r, t, c) => (s.sprites[0].element, s.sprites[0].color) = (Futile.atlasManager.GetElementWithName("SmallSpear"), self.color),
            (hook, orig) => (self, s, r, t, c) => hook(orig, self, s, r, t, c))(this, sLeaser, rCam, timeStacker, camPos);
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
    // Nothing here is called by the mod; this type exists only so that its using resolves.
    public class CoralNeuron
    {
    }
}

namespace Menu
{
    public static class MachineConnector
    {
        private static readonly Dictionary<string, OptionInterface> registered = new();

        // Throws when the id already has an interface.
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
        public static event hook_OnModsInit OnModsInit { add => HookEndpointManager.hooks.Add(value); remove => HookEndpointManager.hooks.Remove(value); }

        public delegate void orig_UnloadResources(global::RainWorld self);
        public delegate void hook_UnloadResources(orig_UnloadResources orig, global::RainWorld self);
        public static event hook_UnloadResources UnloadResources { add => HookEndpointManager.hooks.Add(value); remove => HookEndpointManager.hooks.Remove(value); }
    }

    public static class Spear
    {
        public delegate void orig_InitiateSprites(global::Spear self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam);
        public delegate void hook_InitiateSprites(orig_InitiateSprites orig, global::Spear self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam);
        public static event hook_InitiateSprites InitiateSprites { add => HookEndpointManager.hooks.Add(value); remove => HookEndpointManager.hooks.Remove(value); }

        public delegate void orig_DrawSprites(global::Spear self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
        public delegate void hook_DrawSprites(orig_DrawSprites orig, global::Spear self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
        public static event hook_DrawSprites DrawSprites { add => HookEndpointManager.hooks.Add(value); remove => HookEndpointManager.hooks.Remove(value); }
    }

    public static class Room
    {
        public delegate ChunkSoundEmitter orig_PlaySound_SoundID_BodyChunk_bool_float_float(global::Room self, SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch);
        public delegate ChunkSoundEmitter hook_PlaySound_SoundID_BodyChunk_bool_float_float(orig_PlaySound_SoundID_BodyChunk_bool_float_float orig, global::Room self, SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch);
        public static event hook_PlaySound_SoundID_BodyChunk_bool_float_float PlaySound_SoundID_BodyChunk_bool_float_float { add => HookEndpointManager.hooks.Add(value); remove => HookEndpointManager.hooks.Remove(value); }
    }
}
