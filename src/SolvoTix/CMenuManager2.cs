/*
 * Registers menus under the enum returned by their own GetEnumId and keeps one current menu.
 * Showing a menu that is not a child of the current one closes the current one first.
 */
using SolvoTix;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace SolvoTix {
	public abstract class CMenuIdBase : CExtendedMonoBehaviour {
		public abstract Enum GetEnumId();
		public abstract Enum GetEnumParentId();
	}

	public class CMenuManager2 : CExtendedMonoBehaviour {
		/// <summary>
		/// Compares enums by numeric value only, so members of different enum types with the same
		/// number count as one key.
		/// </summary>
		private class CEnumComparer : IEqualityComparer<Enum>{
			public bool Equals(Enum pX, Enum pY){
				return Convert.ToInt32(pX) == Convert.ToInt32(pY);
			}

			public int GetHashCode(Enum pObj){
				return Convert.ToInt32(pObj);
			}
		}

		private Dictionary<Enum, CMenuIdBase> menuDatabase = new Dictionary<Enum, CMenuIdBase>(new CEnumComparer());
		private CMenuIdBase actualMenu;

		public void AddMenu(CMenuIdBase pMenu){
			if(pMenu == null){
				CDebug.LogWarning(pMenu + " object is null !");
				return;
			}
			menuDatabase.Add(pMenu.GetEnumId(), pMenu);
		}

		public void ShowMenu(Enum pMenuId){
			CMenuIdBase newMenu = menuDatabase[pMenuId];
			if(actualMenu != null){
				Debug.Log(newMenu.GetEnumParentId() + "--" + actualMenu.GetEnumId());
				// This check uses Enum.Equals, which also requires the same enum type, not the
				// comparer above.
				if(newMenu.GetEnumParentId().Equals(actualMenu.GetEnumId()))
					Debug.Log("ANO");
				else{
					Debug.Log("asas");
					CloseActualMenu();
				}
			}
			actualMenu = menuDatabase[pMenuId];
			actualMenu.gameObject.SetActive(true);
		}

		public void CloseActualMenu(){
			if(actualMenu == null)
				return;
			actualMenu.gameObject.SetActive(false);
			
			Debug.Log(actualMenu.GetEnumParentId());
			// The parent becomes current only when it is registered; its active state is left
			// unchanged.
			if(menuDatabase.ContainsKey(actualMenu.GetEnumParentId())){
				actualMenu = menuDatabase[actualMenu.GetEnumParentId()];
				Debug.Log("actualMenu = " + actualMenu);
			}
		}
	}
}
