/*
 * Defines the mod's Remix options screen: the constructor binds two on/off settings, and
 * Initialize builds one "Settings" tab with two background boxes, two labelled checkboxes tied to
 * those settings, and four decorative sprites. The sprites are looked up by image name, so those
 * images must already be in Futile's atlas manager when Initialize runs; the main plugin loads
 * them in its mods-init hook. The checkbox values are read during play by the spear and sound
 * hooks.
 */
using Menu.Remix.MixedUI;
using UnityEngine;

namespace SlughemianRhapsody;

public class OptionsMenu : OptionInterface
{
    public readonly Configurable<bool> MicrophoneCheckBox;
    public readonly Configurable<bool> SoundEffectsCheckBox;

    public OptionsMenu(SlughemianRhapsodyMain plugin)
    {
        //This is the config
        MicrophoneCheckBox = config.Bind<bool>("SlughemianRhapsody_Microphone_Checkbox", true, null);
        SoundEffectsCheckBox = config.Bind<bool>("SlughemianRhapsody_SoundEffects_Checkbox", true, null);
    }
    public override void Initialize()
    {
        OpTab opTab = new OpTab(this, "Settings");

        base.Tabs =
        [
            opTab
        ];
        var stuffContainer = new OpContainer(Vector2.zero);

        opTab.AddItems(stuffContainer);

        // The upper box frames the title sprites and the lower one frames both rows; each checkbox
        // sits at x 16 with its label at x 46, and each label is 2.5 units higher than its box.
        opTab.AddItems([

            //Background Boxes
            new OpRect(new(10.3f, 526f), new(373f, 76f), 0.3f),

            new OpRect(new(10.3f, 411f), new(225.5f, 86f), 0.3f),

            //Labels
            new OpLabel(46f, 469.5f, "Enable Microphone Spears?"),

            new OpCheckBox(MicrophoneCheckBox, 16f, 467f),

            new OpLabel(46f, 419.5f, "Enable Sound Effects?"),

            new OpCheckBox(SoundEffectsCheckBox, 16f, 417f)


        ]);

        ConfigMenuTitle = new FSprite("atlases/configmenutitle")
        {
            x = 197f,
            y = 570f,
            width = 361f,
            height = 55.5f
        };

        FreddieMercurySlugcat = new FSprite("atlases/freddiemercuryslugcat")
        {
            x = 322f,
            y = 549f,
            width = 44f,
            height = 55f
        };

        MicrophoneSpearSprite = new FSprite("atlases/microphonespearsprite")
        {
            x = 216f,
            y = 479.5f,
            width = 44f,
            height = 44f
        };

        SoundEffectsSprite = new FSprite("atlases/soundeffectssprite")
        {
            x = 186f,
            y = 429.5f,
            width = 44f,
            height = 44f
        };


        // The sprites are raw FSprites, not UI elements, so they are added straight to the tab's
        // Futile container instead of through AddItems.
        opTab._container.AddChild(ConfigMenuTitle);
        opTab._container.AddChild(FreddieMercurySlugcat);
        opTab._container.AddChild(MicrophoneSpearSprite);
        opTab._container.AddChild(SoundEffectsSprite);
    }

    private FSprite ConfigMenuTitle;
    private FSprite FreddieMercurySlugcat;
    private FSprite MicrophoneSpearSprite;
    private FSprite SoundEffectsSprite;
}
