namespace CraftingDead
{
    using UnityEngine;

    /// <summary>
    /// The player's icons in the top left panel.
    /// </summary>
    public class CInfoPlayerManager : CMonoBehaviour
    {
        [Tooltip("Povinne. Ikona zivotu")]
        [SerializeField]
        private GameObject healthIcon;

        /// <summary>
        /// The health icon grows and shrinks back once.
        /// </summary>
        public void PulseHealth()
        {
            healthIcon.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            LeanTween.scale(healthIcon, Vector3.one, 0.3f);
        }
    }
}
