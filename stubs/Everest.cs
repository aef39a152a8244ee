// Stand-in for the Everest mod loader: the module's base types.
namespace Celeste.Mod {
    public abstract class EverestModule {
        public abstract Type SessionType { get; }
        public EverestModuleSession _Session;
        public abstract void Load();
        public abstract void Unload();
    }

    public class EverestModuleSession { }
    public class EverestModuleSaveData { }
    public class EverestModuleSettings { }
}

namespace Celeste.Mod.Entities {
    public class CustomEntityAttribute(params string[] ids) : Attribute {
        public readonly string[] IDs = ids;
    }
}
