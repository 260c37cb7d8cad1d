namespace CraftingDead
{
    using UnityEngine;

    /// <summary>
    /// The block held in the hand. Its use animation ends by letting the hand build and hit again,
    /// as the clip's event does.
    /// </summary>
    public class CInHandChunk : CMonoBehaviour
    {
        [Tooltip("Povinne. Objekt ruky, ktery dostane konec animace")]
        [SerializeField]
        private GameObject hand;

        [Tooltip("Doba animace pouziti")]
        [SerializeField]
        private float useTime = 0.25f;

        public void AnimateUsingObject()
        {
            Vector3 rest = transform.localPosition;
            LeanTween.value(gameObject, pT => transform.localPosition = rest + new Vector3(0f, 0f, 0.2f * (1f - System.Math.Abs(2f * pT - 1f))), 0f, 1f, useTime)
                .setOnComplete(() =>
                {
                    hand.SendMessage("EnableBuild");
                    hand.SendMessage("EnableDamage");
                });
        }

        /// <summary>
        /// Moves the held block to the offset over the time (idle sway or walking).
        /// </summary>
        public void AnimateMovingObject(Vector3 pVector, float pTime)
        {
            Vector3 from = transform.localPosition;
            LeanTween.value(gameObject, pT => transform.localPosition = from + (pVector - from) * pT, 0f, 1f, pTime);
        }
    }
}
