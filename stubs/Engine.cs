// Stand-in for what the game is built on: Unity's types, BepInEx's plug-in base, Futile's sprites
// and atlas manager, and MonoMod's store behind the On.* hook events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new(0f, 0f);

        public override string ToString() => $"({x}, {y})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color white => new() { r = 1f, g = 1f, b = 1f, a = 1f };

        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output with an "[Info]" prefix, whereas Unity's Debug.Log sends the
        /// message to the Unity console and the player log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine("[Info] " + message);
    }
}

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin(string GUID, string Name, string Version) : Attribute
    {
        public string GUID { get; } = GUID;
        public string Name { get; } = Name;
        public string Version { get; } = Version;
    }

    public class ManualLogSource
    {
        public void LogError(object data) => Console.WriteLine("[Error] " + data);
        public void LogMessage(object data) => Console.WriteLine("[Message] " + data);
    }

    public abstract class BaseUnityPlugin
    {
        protected ManualLogSource Logger { get; } = new();
    }
}

namespace MonoMod.RuntimeDetour.HookGen
{
    // Holds every On.* hook in the order it was added.
    public static class HookEndpointManager
    {
        internal static readonly List<Delegate> hooks = new();

        // Drops the hooks of one owner, as when the game disables a mod.
        public static void RemoveAllOwnedBy(object owner) => hooks.RemoveAll(hook => hook.Target == owner);

        // Wraps a method's own body in its hooks, the latest added outermost.
        internal static TOrig Chain<THook, TOrig>(TOrig body, Func<THook, TOrig, TOrig> wrap)
        {
            foreach (var hook in hooks.OfType<THook>())
            {
                body = wrap(hook, body);
            }
            return body;
        }
    }
}

// The game's file lookup: the mod's files are read from this folder.
public static class AssetManager
{
    public static string modFolder;

    public static string ResolveFilePath(string path) => Path.Combine(modFolder, path);
}

public class FAtlasElement(string name)
{
    public readonly string name = name;
}

public class FAtlasManager
{
    private readonly Dictionary<string, FAtlasElement> elements = new() { ["SmallSpear"] = new("SmallSpear") };
    private readonly HashSet<string> atlases = new();

    public void LoadImage(string path) => Load(path, path);

    public void LoadAtlas(string path)
    {
        // This stub only reads the PNG's bytes, which it then discards, and adds the whole atlas
        // as one element named after the file. Futile's LoadAtlas also reads the atlas's data file
        // and adds each element listed there.
        Load(path, Path.GetFileName(path));
        atlases.Add(Path.GetFileName(path));
    }

    private void Load(string path, string name)
    {
        File.ReadAllBytes(AssetManager.ResolveFilePath(path + ".png"));
        elements[name] = new FAtlasElement(name);
    }

    public bool DoesContainAtlas(string name) => atlases.Contains(name);

    public void UnloadAtlas(string path)
    {
        atlases.Remove(Path.GetFileName(path));
        elements.Remove(Path.GetFileName(path));
    }

    public FAtlasElement GetElementWithName(string name) =>
        elements.TryGetValue(name, out var element) ? element : throw new KeyNotFoundException($"Couldn't find element named '{name}'");
}

public static class Futile
{
    public static readonly FAtlasManager atlasManager = new();
}

public class FSprite(string elementName)
{
    public FAtlasElement element = Futile.atlasManager.GetElementWithName(elementName);
    public UnityEngine.Color color = UnityEngine.Color.white;
    public float x, y, width, height;
}

public class FContainer
{
    public readonly List<FSprite> children = new();

    public void AddChild(FSprite sprite) => children.Add(sprite);
}
