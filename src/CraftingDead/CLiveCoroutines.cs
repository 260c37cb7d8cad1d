/*
 * An empty component type with no members of its own.
 */
namespace CraftingDead {
    public class CLiveCoroutines : CMonoBehaviour {
    }
}
