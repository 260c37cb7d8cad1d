/*
 * Shows one of the assigned objects at a time: SetBookmark switches all of them off, then switches
 * the one at the index on and records it.
 */
using UnityEngine;

namespace SolvoTix {
	public class CBookmarks : MonoBehaviour{
		public int activeBookmark{get; private set;}

		[SerializeField]
		private GameObject[] bookmarkObjects;

		void OnEnable(){

		}

		public void SetBookmark(int pBookmarkIndex){
			foreach(GameObject o in bookmarkObjects){
				o.SetActive(false);
			}
			bookmarkObjects[pBookmarkIndex].SetActive(true);
			activeBookmark = pBookmarkIndex;
		}
	}
}
