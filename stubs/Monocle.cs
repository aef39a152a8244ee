// Stand-in for the Monocle engine: entities, components and scenes.
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Monocle;

public class Component {
    public Entity Entity;
    public virtual void Render() { }
}

public class BeforeRenderHook(Action callback) : Component {
    public readonly Action Callback = callback;
}

public class Entity(Vector2 position = default) : IEnumerable {
    public Vector2 Position = position;
    public int Depth;
    public bool Visible = true;
    public Scene Scene;
    public readonly List<Component> Components = new();

    public void Add(Component component) { Components.Add(component); component.Entity = this; }

    public IEnumerator GetEnumerator() => Components.GetEnumerator();

    public virtual void Added(Scene scene) { Scene = scene; }
    public virtual void Removed(Scene scene) { Scene = null; }
    public virtual void Update() { }
    public virtual void Render() { Components.ForEach(c => c.Render()); }
    public T SceneAs<T>() where T : Scene => (T)Scene;
}

public class Scene {
    public readonly List<Entity> Entities = new();
    public Tracker Tracker => new(Entities);

    /// <summary>
    /// Entities join and leave at once here, with no duplicate check, while Monocle queues them
    /// until the scene updates its lists.
    /// </summary>
    public void Add(Entity entity) { Entities.Add(entity); entity.Added(this); }
    public void Remove(Entity entity) { Entities.Remove(entity); entity.Removed(this); }

    public void Update() { Entities.ToList().ForEach(e => e.Update()); }

    public void Render() {
        Entities.SelectMany(e => e.Components).OfType<BeforeRenderHook>().ToList().ForEach(hook => hook.Callback());
        Draw.SpriteBatch.GraphicsDevice.SetRenderTarget(null);
        Entities.Where(e => e.Visible).OrderByDescending(e => e.Depth).ToList().ForEach(e => e.Render());
    }
}

/// <summary>
/// This scans every entity in the scene, while Monocle's Tracker only serves types marked Tracked.
/// </summary>
public class Tracker(List<Entity> entities) {
    public T GetEntity<T>() where T : Entity => entities.OfType<T>().FirstOrDefault();
}

public static class Draw {
    public static readonly SpriteBatch SpriteBatch = new();
}

// A registered target, recreated by the host until disposed.
public class VirtualRenderTarget(string name) {
    public readonly RenderTarget2D Target = new(name);
    public void Dispose() { VirtualContent.Targets.Remove(this); }
    public static implicit operator RenderTarget2D(VirtualRenderTarget target) => target.Target;
}

public static class VirtualContent {
    public static readonly List<VirtualRenderTarget> Targets = new();

    public static VirtualRenderTarget CreateRenderTarget(string name, int width, int height) {
        Targets.Add(new(name));
        return Targets[^1];
    }
}
