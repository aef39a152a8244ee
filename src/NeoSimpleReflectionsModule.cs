/*
 * Entry point the Everest mod loader uses for this mod. The constructor stores the instance in a
 * static property, and Session casts the engine-held session object to the type named by
 * SessionType. Load and Unload do nothing, so no hooks are installed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Monocle;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Celeste.Mod.NeoSimpleReflections {
    public class NeoSimpleReflectionsModule : EverestModule {
        public static NeoSimpleReflectionsModule Instance { get; private set; }

        public override Type SessionType => typeof(NeoSimpleReflectionsModuleSession);
        public static NeoSimpleReflectionsModuleSession Session => (NeoSimpleReflectionsModuleSession) Instance._Session;

        public NeoSimpleReflectionsModule() {
            Instance = this;
        }

        public override void Load() {
        }

        public override void Unload() {
        }
    }
}
