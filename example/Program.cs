// The example host: does the game's and the plug-in loader's part, through the stand-in in stubs/.
using System.Reflection;
using BepInEx;
using Menu;
using Menu.Remix.MixedUI;

// Loads the mod's assembly, creates and starts its plug-in as the loader would, runs the game's
// mod init twice, then prints the options tabs, how each spear kind is drawn and what each sound
// plays. It repeats one draw and one sound with both checkboxes cleared, and ends by checking
// whether the spear atlas is still held after unloading.
AssetManager.modFolder = Path.Combine(AppContext.BaseDirectory, "mod");

// The loader creates the class marked [BepInPlugin] and calls Awake, then OnEnable.
var plugin = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "SlughemianRhapsody.dll")).GetTypes()
    .Single(type => type.GetCustomAttribute<BepInPlugin>() != null);
var info = plugin.GetCustomAttribute<BepInPlugin>();
Console.WriteLine($"Plug-in {info.GUID}: {info.Name} {info.Version}");
var instance = Activator.CreateInstance(plugin);
plugin.GetMethod("Awake").Invoke(instance, null);
plugin.GetMethod("OnEnable").Invoke(instance, null);

var game = new RainWorld();
game.OnModsInit();
// The second init shows the mod's repeat path, which the tests expect to print AYYY and nothing
// with Sorry.
game.OnModsInit();

// The dictionary indexer throws if nothing was registered under this GUID.
var menu = MachineConnector.GetRegisteredOI(info.GUID);
menu.Initialize();
foreach (var tab in menu.Tabs)
{
    Console.WriteLine($"Tab {tab.name}");
    foreach (var item in tab.items)
    {
        Console.WriteLine($"  {item.GetType().Name} at {item.pos}: " +
            item switch { OpLabel label => label.text, OpCheckBox box => $"checked {box.cfgEntry.Value}", _ => $"size {item.size}" });
    }
    foreach (var sprite in tab._container.children)
    {
        Console.WriteLine($"  FSprite {sprite.element.name} at ({sprite.x}, {sprite.y}), {sprite.width} x {sprite.height}");
    }
}

void Draw(params Spear[] spears)
{
    foreach (var spear in spears)
    {
        var sLeaser = new RoomCamera.SpriteLeaser();
        // InitiateSprites must run first, since DrawSprites reads the sprites array it fills.
        spear.InitiateSprites(sLeaser, new RoomCamera());
        spear.DrawSprites(sLeaser, new RoomCamera(), 1f, default);
        Console.WriteLine($"{spear.GetType().Name} (bug {spear.bugSpear}, needle {spear.IsNeedle}): {sLeaser.sprites[0].element.name}, {sLeaser.sprites[0].color}");
    }
}

void Play(params SoundID[] sounds)
{
    foreach (var sound in sounds)
    {
        var room = new Room();
        var emitter = room.PlaySound(sound, new BodyChunk(), false, 1f, 1f);
        // The last check tells whether PlaySound handed back the emitter of the game sound rather
        // than that of a clip the mod added.
        Console.WriteLine($"{sound}: played {string.Join(", ", room.played.Select(e => $"{e.soundID} at {e.volume}"))}; game sound's emitter returned: {emitter.soundID == sound}");
    }
}

Draw(new Spear(), new ExplosiveSpear(), new MoreSlugcats.ElectricSpear(), new Spear { bugSpear = true }, new Spear { IsNeedle = true });
// Every public static field of SoundID, followed by one sound that is not among them.
Play([.. typeof(SoundID).GetFields(BindingFlags.Public | BindingFlags.Static).Select(field => (SoundID)field.GetValue(null)), new SoundID("Water_Surface_Bump", false)]);

Console.WriteLine("Both checkboxes ticked off:");
foreach (var box in menu.Tabs[0].items.OfType<OpCheckBox>())
{
    box.cfgEntry.Value = false;
}
Draw(new Spear());
Play(SoundID.Slugcat_Flip_Jump);

game.UnloadResources();
Console.WriteLine($"microphonespear atlas held after unload: {Futile.atlasManager.DoesContainAtlas("microphonespear")}");
