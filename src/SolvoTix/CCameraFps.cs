/*
 * Declares an empty component with no fields or behaviour.
 */
using UnityEngine;

namespace SolvoTix {
	public class CCameraFps : MonoBehaviour {
	}
}
