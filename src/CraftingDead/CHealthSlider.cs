namespace CraftingDead
{
    using UnityEngine;

    /// <summary>
    /// The health bar of the aimed block or NPC.
    /// </summary>
    public class CHealthSlider : CMonoBehaviour
    {
        /// <summary>
        /// Shown part of the bar, 0..1.
        /// </summary>
        public float value { get; private set; }

        public void ShowSlider(CDamageHandler pHandler)
        {
            gameObject.SetActive(true);
            UpdateSlider(pHandler);
        }

        public void UpdateSlider(CDamageHandler pHandler)
        {
            value = pHandler.maxHealth > 0 ? (float) pHandler.health / pHandler.maxHealth : 0f;
        }

        public void HideSlider()
        {
            gameObject.SetActive(false);
        }
    }
}
