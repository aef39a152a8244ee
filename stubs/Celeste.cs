// Stand-in for the game; the figure draws blank placeholders named after what they show.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Monocle;

namespace Celeste;

public class EntityData {
    public int ID, Width, Height;
    public Vector2 Position;
    public readonly Dictionary<string, object> Values = new();

    public string Attr(string key, string defaultValue) => Values.TryGetValue(key, out object v) ? v.ToString() : defaultValue;
    public bool Bool(string key) => bool.Parse(Attr(key, "false"));
    public int Int(string key) => int.Parse(Attr(key, "0"));
}

public class Session {
    private readonly HashSet<string> flags = new();
    public bool GetFlag(string flag) => flags.Contains(flag);
    public void SetFlag(string flag) => flags.Add(flag);
}

public class Level : Scene {
    public readonly Session Session = new();
}

public enum Facings { Left = -1, Right = 1 }

public enum PlayerSpriteMode { Madeline, MadelineNoBackpack, Badeline, MadelineAsBadeline, Playback }

public class Player(Vector2 position, PlayerSpriteMode spriteMode) : Entity(position) {
    /// <summary>
    /// Hair colors here are markers that differ only in red, not the game's colors, so a test can
    /// tell which one was drawn.
    /// </summary>
    public static readonly Color NormalHairColor = new(1, 0, 0), TwoDashesHairColor = new(2, 0, 0),
        FlyPowerHairColor = new(3, 0, 0), UsedHairColor = new(4, 0, 0), NormalBadelineHairColor = new(5, 0, 0),
        UsedBadelineHairColor = new(6, 0, 0), TwoDashesBadelineHairColor = new(7, 0, 0), FlashHairColor = new(8, 0, 0);

    public readonly PlayerSprite Sprite = new(spriteMode);
    public readonly PlayerHair Hair = new(null) { Color = NormalHairColor };
    public Facings Facing = Facings.Right;
}

public static class BadelineOldsite {
    public static readonly Color HairColor = new(9, 0, 0);
}

public class PlayerSprite(PlayerSpriteMode mode) : Component {
    public string CurrentAnimationID = "idle";
    public int CurrentAnimationFrame;
    public Vector2 Scale = new(1, 1);

    public void Play(string id) { (CurrentAnimationID, CurrentAnimationFrame) = (id, 0); }
    public void SetAnimationFrame(int frame) { CurrentAnimationFrame = frame; }
    public override void Render() => Draw.SpriteBatch.Draw(new Texture2D($"{mode} {CurrentAnimationID} {CurrentAnimationFrame} {Scale}"),
        Entity.Position, null, Color.White, 0f, Vector2.Zero, 1f, 0, 0f);
}

public class PlayerHair : Component {
    public Color Color, Border;
    public Facings Facing = Facings.Right;
    public PlayerHair(PlayerSprite sprite) { }
    /// <summary>
    /// Start and AfterUpdate do nothing here, while in the game they place and move the hair nodes.
    /// </summary>
    public void Start() { }
    public void AfterUpdate() { }
    public override void Render() => Draw.SpriteBatch.Draw(new Texture2D($"hair {Color} {Facing}"),
        Entity.Position, null, Color.White, 0f, Vector2.Zero, 1f, 0, 0f);
}
