// Stand-in for the FNA renderer: plain values, and a SpriteBatch that records draws instead of drawing.
namespace Microsoft.Xna.Framework {
    public record struct Vector2(float X, float Y) {
        public static Vector2 Zero => default;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.X + b.X, a.Y + b.Y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.X - b.X, a.Y - b.Y);
    }

    public record struct Color(byte R, byte G, byte B, byte A = 255) {
        public static readonly Color White = new(255, 255, 255), Black = new(0, 0, 0), Transparent = new(0, 0, 0, 0);
    }

    public struct Rectangle { }
}

namespace Microsoft.Xna.Framework.Input {
    public enum Keys { }
}

namespace Microsoft.Xna.Framework.Graphics {
    public enum SpriteEffects { None, FlipHorizontally, FlipVertically }

    public class Texture2D(string name) {
        public readonly string Name = name;
    }

    public class RenderTarget2D(string name) : Texture2D(name);

    public class GraphicsDevice {
        public RenderTarget2D Target;
        public void SetRenderTarget(RenderTarget2D target) { Target = target; }
        /// <summary>
        /// Clear does nothing here, while FNA fills the bound target with the color.
        /// </summary>
        public void Clear(Color color) { }
    }

    public record DrawCall(string Target, string Texture, Vector2 Position, SpriteEffects Effects);

    public class SpriteBatch {
        public readonly GraphicsDevice GraphicsDevice = new();
        public readonly List<DrawCall> Draws = new();
        public void Begin() { }
        public void End() { }

        /// <summary>
        /// This records a call even outside Begin and End, where FNA's Draw throws.
        /// </summary>
        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color,
            float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth) {
            Draws.Add(new DrawCall(GraphicsDevice.Target?.Name, texture.Name, position, effects));
        }
    }
}
