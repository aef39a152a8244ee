/*
 * Checks the reflection zone through the draw calls that the stub SpriteBatch records. Each test
 * builds a zone with Add, which also adds the player, and Frame clears the shared list, then
 * updates and renders once. Draws and VirtualContent.Targets are static, so they outlive each test
 * instance: Frame clears draws first, and RemovedZoneDrawsNothing counts targets relative to its
 * own start. The expected mirror targets are named from the entity ID and the axis.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Monocle;
using Xunit;

namespace Celeste.Mod.NeoSimpleReflections.Entities;

public class ReflectionZoneTests {
    private readonly Level level = new();
    private readonly Player player = new(new(130, 20), PlayerSpriteMode.Madeline);
    private readonly List<DrawCall> draws = Draw.SpriteBatch.Draws;

    // A zone at (116, 8) beside the player, built as the host builds it.
    private ReflectionZone Add(params (string, object)[] attributes) {
        var data = new EntityData { ID = 7, Position = new(16, 8) };
        foreach (var (name, value) in attributes)
            data.Values[name] = value;
        var zone = new ReflectionZone(data, new(100, 0));
        level.Add(player);
        level.Add(zone);
        return zone;
    }

    /// <summary>
    /// Frame returns the shared list itself, so the next Frame call also clears any result kept
    /// from an earlier one.
    /// </summary>
    private List<DrawCall> Frame() {
        draws.Clear();
        level.Update();
        level.Render();
        return draws;
    }

    /// <summary>
    /// The figure sits at (14, 12) in the mirror, which is the player's (130, 20) minus the zone's
    /// (116, 8). "up" and "down" give the vertical mirror and flip, and "right" gives the
    /// horizontal ones. For an unknown name the test expects MadelineNoBackpack and hair red 1
    /// (NormalHairColor), while "PlayerSyncHairColor" expects red 8, the FlashHairColor the player
    /// wears.
    /// </summary>
    [Theory]
    [InlineData("up", "Badeline", "UsedHairColor", "Badeline", 4)]
    [InlineData("right", "Playback", "PlayerSyncHairColor", "Playback", 8)]
    [InlineData("down", "Nope", "Nope", "MadelineNoBackpack", 1)]
    public void FigureIsDrawnIntoItsMirrorThenFlippedOnScreen(string side, string spriteMode, string hairColor,
        string sprite, byte hairRed) {
        Add((side, true), ("spriteMode", spriteMode), ("hairColor", hairColor));
        player.Hair.Color = Player.FlashHairColor;
        player.Sprite.Play("dash");
        player.Sprite.SetAnimationFrame(2);
        player.Sprite.Scale = new(-1, 1);
        player.Facing = Facings.Left;

        bool vertical = side != "right";
        string mirror = "neo_simple_reflect_7_" + (vertical ? "v" : "h");
        Assert.Equal(new DrawCall[] {
            new(mirror, $"hair {new Color(hairRed, 0, 0)} Left", new(14, 12), 0),
            new(mirror, $"{sprite} dash 2 {player.Sprite.Scale}", new(14, 12), 0),
            new(null, mirror, new(116, 8), vertical ? SpriteEffects.FlipVertically : SpriteEffects.FlipHorizontally),
        }, Frame());
    }

    [Fact]
    public void FlagHidesTheZoneUntilSet() {
        Add(("left", true), ("flag", "F"));
        Assert.DoesNotContain(Frame(), d => d.Target == null);
        level.Session.SetFlag("F");
        Assert.Contains(Frame(), d => d.Effects == SpriteEffects.FlipHorizontally);
    }

    [Fact]
    public void RemovedZoneDrawsNothing() {
        var zone = Add(("up", true), ("left", true));
        int targets = VirtualContent.Targets.Count;
        level.Remove(zone);
        // Two sides make two targets, and removing the zone must release both.
        Assert.Equal(targets - 2, VirtualContent.Targets.Count);
        draws.Clear();
        zone.Render();
        Assert.Empty(draws);
    }

    [Fact]
    public void SessionIsTheOneMadeFromSessionType() {
        var module = new NeoSimpleReflectionsModule();
        module._Session = (EverestModuleSession)Activator.CreateInstance(module.SessionType);
        Assert.Same(module._Session, NeoSimpleReflectionsModule.Session);
    }
}
