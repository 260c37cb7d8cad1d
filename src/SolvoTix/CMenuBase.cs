/*
 * Holds one menu's name, GameObject, optional parent and modal flag. The manager follows the
 * parent link to decide which menu to hide or show again, and uses the modal flag to pause play.
 */
using UnityEngine;

namespace SolvoTix {
	public class CMenuBase {
		private CAnimatedMenuComponent _animatedMenuComponent;

		public string name{get;set;}
		public GameObject menuGameObject{get;set;}
		public CMenuBase parentMenu{get;set;}
		public bool modalWindow{get;set;}
		public CAnimatedMenuComponent animatedMenuComponent{get{
				if(_animatedMenuComponent == null){
					// The component is looked up on first use and cached; a null result is looked
					// up again on each access.
					_animatedMenuComponent = menuGameObject.GetComponent<CAnimatedMenuComponent>();
				}
				return _animatedMenuComponent;
			}
		}

		public CMenuBase(string pName, GameObject pMenu, CMenuBase pParentMenu=null, bool pModalWindow=false) {
			name = pName;
			menuGameObject = pMenu;
			parentMenu = pParentMenu;
			modalWindow = pModalWindow;
		}

		public CMenuBase(GameObject pMenu, CMenuBase pParentMenu=null, bool pModalWindow=false):this(null, pMenu, pParentMenu, pModalWindow){}
	}
}
