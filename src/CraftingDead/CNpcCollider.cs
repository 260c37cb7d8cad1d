namespace CraftingDead {
	using SolvoTix;

	/// <summary>
	/// This component help us get reference from the collider object to the npc object. 
	/// </summary>
	public class CNpcCollider : CMonoBehaviour {
		/// <summary>
		/// Marks a head collider so hits on it can be told apart.
		/// </summary>
		public bool IsHead;
	}
}
