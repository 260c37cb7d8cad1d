/*
 * Turns the inspector settings into a CMenuBase for the menu manager, built on first access of
 * menuBase and cached. The parent is resolved first through the parent object's own
 * CAddMenuComponent, so a chain of parents is built from the top down.
 */
using UnityEngine;

namespace SolvoTix {
	public class CAddMenuComponent : MonoBehaviour  {
		[SerializeField]
		private string nameMenu;
		[SerializeField]
		private GameObject parentGameObject;
		[SerializeField]
		private bool modal;
		private CMenuBase _parentMenuBase;
		private CMenuBase _menuBase;

		public string menuName{get{return nameMenu;}}
		public bool isModal{get{return modal;}}
		public CMenuBase parentMenuBase {
			get{
				if(_parentMenuBase == null && parentGameObject != null){
					_parentMenuBase = parentGameObject.GetComponent<CAddMenuComponent>().menuBase;
				}
				return _parentMenuBase;
			}
		}
		public CMenuBase menuBase{
			get{
				if(_menuBase == null){
					_menuBase = new CMenuBase(nameMenu, gameObject, parentMenuBase, modal);
				}
				return _menuBase;
			}
		}

		[System.Obsolete("Pouzit menuName")]
		public string GetNameMenu(){
			return nameMenu;
		}
	}
}
