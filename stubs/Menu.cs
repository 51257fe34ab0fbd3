// Stand-in for the game's Remix options menu: each part keeps what it is built with, for the host
// to read and tick.
using System.Collections.Generic;
using UnityEngine;

namespace Menu.Remix.MixedUI
{
    /// <summary>
    /// Menu types the mod builds its options from: Bind gives a new Configurable holding the
    /// default, ignoring key and info, and AddItems only appends to the tab's list.
    /// </summary>
    public class ConfigurableInfo
    {
    }

    public class Configurable<T>
    {
        public T Value;
    }

    public abstract class OptionInterface
    {
        public readonly ConfigHolder config = new();
        public OpTab[] Tabs;

        public abstract void Initialize();

        public class ConfigHolder
        {
            public Configurable<T> Bind<T>(string key, T defaultValue, ConfigurableInfo info) => new() { Value = defaultValue };
        }
    }

    public class OpTab
    {
        public readonly string name;
        public readonly List<UIelement> items = new();
        public readonly FContainer _container = new();

        public OpTab(OptionInterface owner, string name) => this.name = name;

        public void AddItems(params UIelement[] elements) => items.AddRange(elements);
    }

    public abstract class UIelement
    {
        public Vector2 pos, size;
    }

    public class OpContainer : UIelement
    {
        public OpContainer(Vector2 pos) => this.pos = pos;
    }

    public class OpRect : UIelement
    {
        public OpRect(Vector2 pos, Vector2 size, float alpha) => (this.pos, this.size) = (pos, size);
    }

    public class OpLabel : UIelement
    {
        public readonly string text;

        public OpLabel(float posX, float posY, string text) => (pos, this.text) = (new(posX, posY), text);
    }

    public class OpCheckBox : UIelement
    {
        public readonly Configurable<bool> cfgEntry;

        public OpCheckBox(Configurable<bool> config, float posX, float posY) => (pos, cfgEntry) = (new(posX, posY), config);
    }
}
