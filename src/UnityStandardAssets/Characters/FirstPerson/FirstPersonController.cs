using SolvoTix.Mobile;
using UnityEngine;

// Stand-in for the Standard Assets first-person controller, which the game extends with the
// touch controller that steers it. It lives beside the game's scripts because it names one of
// them; walking and looking are done by the host here.
namespace UnityStandardAssets.Characters.FirstPerson {
	public class FirstPersonController : MonoBehaviour {
		[SerializeField]
		private CTouchController touch;

		public CTouchController touchController { get { return touch; } }
	}
}
