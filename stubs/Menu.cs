// Stand-in for the game's Remix options menu: each part keeps the values it is built with, so that
// the host's side can read the menu and tick its checkboxes.
using System.Collections.Generic;
using UnityEngine;

namespace Menu.Remix.MixedUI
{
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
        public readonly float alpha;

        public OpRect(Vector2 pos, Vector2 size, float alpha)
        {
            this.pos = pos;
            this.size = size;
            this.alpha = alpha;
        }
    }

    public class OpLabel : UIelement
    {
        public readonly string text;

        public OpLabel(float posX, float posY, string text)
        {
            pos = new(posX, posY);
            this.text = text;
        }
    }

    public class OpCheckBox : UIelement
    {
        public readonly Configurable<bool> cfgEntry;

        public OpCheckBox(Configurable<bool> config, float posX, float posY)
        {
            pos = new(posX, posY);
            cfgEntry = config;
        }
    }
}
