namespace CraftingDead
{
    using UnityEngine;

    /// <summary>
    /// The box that marks the cell to build in or to mine.
    /// </summary>
    public class COutlineCube : CMonoBehaviour
    {
        public void Show(Vector3 pPosition)
        {
            transform.position = pPosition;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
