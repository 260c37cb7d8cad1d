/*
 * MonoBehaviour base with no members of its own, so subclasses act as plain MonoBehaviours.
 */
using UnityEngine;

namespace SolvoTix {
	public class CExtendedMonoBehaviour : MonoBehaviour {
	}
}
