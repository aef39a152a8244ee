/*
 * Save data type for the mod; it declares no fields.
 */
namespace Celeste.Mod.NeoSimpleReflections {
    public class NeoSimpleReflectionsModuleSaveData : EverestModuleSaveData {
    }
}
