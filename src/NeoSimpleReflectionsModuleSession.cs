/*
 * Session type named by the module's SessionType; it holds no fields.
 */
namespace Celeste.Mod.NeoSimpleReflections {
    public class NeoSimpleReflectionsModuleSession : EverestModuleSession {
    }
}
