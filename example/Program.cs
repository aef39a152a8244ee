// Does the host's part: starts the module, runs a level with a Player and the zone, then removes it.
using System.Reflection;
using Celeste;
using Celeste.Mod;
using Celeste.Mod.Entities;
using Celeste.Mod.NeoSimpleReflections;
using Microsoft.Xna.Framework;
using Monocle;

var module = new NeoSimpleReflectionsModule();
module.Load();
// The host, not the module, creates the session from SessionType and stores it in _Session; the
// next line prints the type that the module's static Session reports.
module._Session = (EverestModuleSession)Activator.CreateInstance(module.SessionType);
Console.WriteLine($"session: {NeoSimpleReflectionsModule.Session.GetType()}");

var level = new Level();
var data = new EntityData { ID = 1 };
// An argument "+F" sets session flag F, and "name=value" stores the value as a string attribute,
// so "up=true" is parsed later by Bool; any other argument is ignored.
foreach (string arg in args) {
    if (arg.StartsWith('+'))
        level.Session.SetFlag(arg[1..]);
    else if (arg.Split('=', 2) is [string name, string value])
        data.Values[name] = value;
}
// A missing x, y, width or height reads as 0; text that is not an integer makes int.Parse throw.
data.Position = new Vector2(data.Int("x"), data.Int("y"));
(data.Width, data.Height) = (data.Int("width"), data.Int("height"));

Type zoneType = module.GetType().Assembly.GetTypes().First(t =>
    t.GetCustomAttribute<CustomEntityAttribute>()?.IDs.Contains("NeoSimpleReflections/ReflectionZone") == true);
var zone = (Entity)Activator.CreateInstance(zoneType, data, Vector2.Zero);
level.Add(new Player(new Vector2(40, 30), PlayerSpriteMode.Madeline));
level.Add(zone);
level.Update();
level.Render();
var draws = Draw.SpriteBatch.Draws;
draws.ForEach(Console.WriteLine);

// After removal the Player still renders, so the printed count includes its draws.
draws.Clear();
level.Remove(zone);
level.Render();
Console.WriteLine($"draws after removal: {draws.Count}");
