// Stand-in for the engine and loader that the mod runs in: Unity's types, BepInEx's plug-in base,
// Futile's sprites and atlas manager, and MonoMod's hook store behind the On.* events. Written only
// from how src/ and the host's side call them; the real ones come with the game.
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

        public override string ToString() => $"({x}, {y})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new(1f, 1f, 1f);

        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public static class Debug
    {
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
    /// <summary>Holds every On.* hook in the order it was added.</summary>
    public static class HookEndpointManager
    {
        private static readonly List<Delegate> hooks = new();

        internal static void Add(Delegate hook) => hooks.Add(hook);
        internal static void Remove(Delegate hook) => hooks.Remove(hook);

        /// <summary>Drops the hooks of one owner, as when the game disables a mod.</summary>
        public static void RemoveAllOwnedBy(object owner) => hooks.RemoveAll(hook => hook.Target == owner);

        /// <summary>Wraps a method's own body in its hooks, the latest added outermost.</summary>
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

/// <summary>The game's file lookup: the mod's files are read from this folder.</summary>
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
