/*
 * Draws a mirrored copy of the player inside a rectangular zone. Before each render pass, the zone
 * copies the player's animation, frame, scale, facing and, if set, hair colour onto a private
 * sprite-and-hair figure. It draws that figure into one or two offscreen targets the size of the
 * zone. Render then draws those targets at the zone, flipped vertically or horizontally, but only
 * while the optional session flag allows it. Targets and figure are created in Added and the
 * targets are freed in Removed, so Update and BeforeRender rely on Added having run first.
 */
using Celeste.Mod.Entities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Monocle;

namespace Celeste.Mod.NeoSimpleReflections.Entities;

[CustomEntity("NeoSimpleReflections/ReflectionZone")]
public partial class ReflectionZone : Entity {
    /// <summary>
    /// The code only tests up || down and left || right, so each pair acts as a single switch for
    /// one mirror axis.
    /// </summary>
    public bool left;
    public bool right;
    public bool up;
    public bool down;
    /// <summary>
    /// An empty flag means the zone always draws; otherwise it draws only while this session flag
    /// is set.
    /// </summary>
    public string flag;

    /// <summary>
    /// Zone size in pixels; both render targets are created at exactly this size.
    /// </summary>
    public int w;
    public int h;

    /// <summary>
    /// Placed in the render target names so that each zone's targets get distinct names.
    /// </summary>
    private readonly int entityID;
    private readonly PlayerSpriteMode spriteMode;

    /// <summary>
    /// hairColor value that makes the figure take the player's hair colour every frame instead of a
    /// fixed colour.
    /// </summary>
    private const string PlayerHairSyncKey = "PlayerSyncHairColor";
    private readonly bool syncHairToPlayer;
    private readonly Color hairColorFixed;

    /// <summary>
    /// Non-null only between Added and Removed; Render checks for null before drawing.
    /// </summary>
    private VirtualRenderTarget mirrorVertical;
    private VirtualRenderTarget mirrorHorizontal;

    /// <summary>
    /// Never added to the scene, so this zone must call its Update and Render itself.
    /// </summary>
    private Entity reflection;
    private PlayerSprite reflectionSprite;
    private PlayerHair reflectionHair;

    public ReflectionZone(EntityData data, Vector2 offset) : base(data.Position + offset) {
        w = data.Width;
        h = data.Height;
        entityID = data.ID;

        left = data.Bool("left");
        right = data.Bool("right");
        up = data.Bool("up");
        down = data.Bool("down");
        flag = data.Attr("flag", "");
        Depth = data.Int("depth");
        Visible = true;
        // Unknown or missing values fall back to MadelineNoBackpack.
        spriteMode = ParseSpriteMode(data.Attr("spriteMode", "MadelineNoBackpack"));
        string hairSetting = data.Attr("hairColor", "NormalHairColor");
        syncHairToPlayer = hairSetting == PlayerHairSyncKey;
        hairColorFixed = syncHairToPlayer ? Player.NormalHairColor : ParseHairColor(hairSetting);

        // Fills the targets before Render draws them in the same frame.
        Add(new BeforeRenderHook(BeforeRender));
    }

    /// <summary>
    /// Any unmatched string, empty included, gives MadelineNoBackpack.
    /// </summary>
    private static PlayerSpriteMode ParseSpriteMode(string value) {
        switch (value) {
            case "Madeline":            return PlayerSpriteMode.Madeline;
            case "MadelineNoBackpack":  return PlayerSpriteMode.MadelineNoBackpack;
            case "Badeline":            return PlayerSpriteMode.Badeline;
            case "MadelineAsBadeline":  return PlayerSpriteMode.MadelineAsBadeline;
            case "Playback":            return PlayerSpriteMode.Playback;
            default:                    return PlayerSpriteMode.MadelineNoBackpack;
        }
    }

    /// <summary>
    /// Any unmatched string gives the player's normal hair colour.
    /// </summary>
    private static Color ParseHairColor(string value) {
        switch (value) {
            case "BadelineHairColor":       return BadelineOldsite.HairColor;
            case "TwoDashHairColor":        return Player.TwoDashesHairColor;
            case "FlyPowerHairColor":       return Player.FlyPowerHairColor;
            case "UsedHairColor":           return Player.UsedHairColor;
            case "NormalBadelineHairColor": return Player.NormalBadelineHairColor;
            case "UsedBadelineHairColor":   return Player.UsedBadelineHairColor;
            case "TwoDashBadelineHairColor":return Player.TwoDashesBadelineHairColor;
            case "FlashHairColor":          return Player.FlashHairColor;
            default:                        return Player.NormalHairColor;
        }
    }

    public override void Added(Scene scene) {
        base.Added(scene);
		mirrorVertical = VirtualContent.CreateRenderTarget($"neo_simple_reflect_{entityID}_v", w, h);
        mirrorHorizontal = VirtualContent.CreateRenderTarget($"neo_simple_reflect_{entityID}_h", w, h);

        reflectionSprite = new PlayerSprite(spriteMode);
        reflectionHair = new PlayerHair(reflectionSprite);
        reflection = new Entity { reflectionHair, reflectionSprite };

        reflectionHair.Border = Color.Black;
        reflectionHair.Color = hairColorFixed;
        // Sets up the hair before its first update and draw.
        reflectionHair.Start();
    }

    public override void Removed(Scene scene) {
        base.Removed(scene);

        mirrorVertical?.Dispose();
        mirrorHorizontal?.Dispose();
        mirrorVertical = null;
        mirrorHorizontal = null;
    }

	public override void Update()
	{
		base.Update();
		// Advances the figure's animation and hair, since the scene never updates it.
		reflection.Update();
	}

    private void BeforeRender() {
        Player player = Scene.Tracker.GetEntity<Player>();
        // With no player, the targets keep whatever they last held.
        if (player == null)
            return;

        // The figure copies the player's pose, placed relative to the zone's top-left corner.
        reflection.Position = player.Position - Position;
        // With the player at (120, 80) and the zone at (100, 50), the figure sits at (20, 30)
        // inside the target.
        reflectionSprite.Play(player.Sprite.CurrentAnimationID);
        reflectionSprite.SetAnimationFrame(player.Sprite.CurrentAnimationFrame);
        reflectionSprite.Scale = player.Sprite.Scale;
        reflectionHair.Facing = player.Facing;
        if (syncHairToPlayer)
            reflectionHair.Color = player.Hair.Color;
        // Re-follows the sprite after its frame and facing changed, so the hair matches this pose.
        reflectionHair.AfterUpdate();

        // Only the targets for enabled axes are redrawn.
        if (up || down)
            RenderFigureInto(mirrorVertical);
        if (left || right)
            RenderFigureInto(mirrorHorizontal);
    }

    private void RenderFigureInto(RenderTarget2D target) {
        Draw.SpriteBatch.GraphicsDevice.SetRenderTarget(target);
        // Clearing to transparent removes last frame's figure and leaves the rest of the zone
        // see-through.
        Draw.SpriteBatch.GraphicsDevice.Clear(Color.Transparent);
        Draw.SpriteBatch.Begin();
        reflection.Render();
        Draw.SpriteBatch.End();
    }

    public override void Render()
    {
        // The targets are still refreshed in BeforeRender even when this gate hides the zone.
        if (!string.IsNullOrEmpty(flag) && !SceneAs<Level>().Session.GetFlag(flag))
            return;

        if (up || down)
        {
            if (mirrorVertical != null)
                Draw.SpriteBatch.Draw(mirrorVertical, Position, null, Color.White,
                    0f, Vector2.Zero, 1f, SpriteEffects.FlipVertically, 0f);
        }

        if (left || right)
        {
            if (mirrorHorizontal != null)
                Draw.SpriteBatch.Draw(mirrorHorizontal, Position, null, Color.White,
                    0f, Vector2.Zero, 1f, SpriteEffects.FlipHorizontally, 0f);
        }
    }
}
