namespace CraftingDead
{
    using UnityEngine;

    /// <summary>
    /// The on-screen movement stick: held while a touch is pressed inside its screen area.
    /// </summary>
    public class Joystick : MonoBehaviour
    {
        [Tooltip("Oblast joysticku na obrazovce (pixely)")]
        [SerializeField]
        private Rect area = new Rect(0, 0, 160, 160);

        public bool IsJoystickHolded()
        {
            Vector3 p = Input.mousePosition;
            return Input.GetMouseButton(0) && p.x >= area.x && p.x < area.x + area.width && p.y >= area.y && p.y < area.y + area.height;
        }
    }
}
