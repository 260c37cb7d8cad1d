/*
 * An empty MonoBehaviour base for the game's components; it adds no members.
 */
namespace CraftingDead
{
    using UnityEngine;

    public class CMonoBehaviour : MonoBehaviour
    {
    }
}
