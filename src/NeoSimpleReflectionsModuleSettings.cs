/*
 * Settings type for the mod; it declares no settings.
 */
namespace Celeste.Mod.NeoSimpleReflections {
    public class NeoSimpleReflectionsModuleSettings : EverestModuleSettings {
    }
}
