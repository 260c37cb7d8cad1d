/*
 * Keeps menus by name and switches between them, hiding the outgoing menu and showing the incoming
 * one, usually along the parent links stored in CMenuBase. Each switch counts how many menus will
 * report back through OnMenuActionFinished and blocks further switches until all have reported.
 * Animated menus report when their animation ends, plain ones at once. Modal menus pause play when
 * shown and resume it when closed, through the optional pause callback or Time.timeScale.
 */
using SolvoTix;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace SolvoTix {
	public class CMenuManager : MonoBehaviour {
		public bool showMenu{get; private set;}
		/// <summary>
		/// Number of reports still expected before canSwitchMenu turns true again.
		/// </summary>
		private int activeAnimations;
		protected string actualShowingMenu = string.Empty;
		protected Dictionary<string, CMenuBase> menuDictionary = new Dictionary<string, CMenuBase>();
		private bool canSwitchMenu = true;
		private Action<string> screenGoogleAnalyticsMenuAction;
		private Action<bool> showMenuAction;

		public string GetActualMenu(){
			return actualShowingMenu;
		}

		public bool IsAnyMenuActive(){
			return showMenu;
		}

		public void AddMenu(string pMenuName, GameObject pMenuGameObject, bool pModalWindow = false){
			if(pMenuGameObject == null)
				CDebug.LogWarning(pMenuName + " object is null !");
			AddMenu(pMenuName, new CMenuBase(pMenuGameObject, null, pModalWindow));
		}

		public void AddMenu(CAddMenuComponent pComponent){
			AddMenu(pComponent.menuName, pComponent.menuBase);
		}

		public void AddMenu(string pMenuName, CMenuBase pMenuBase){
			if(pMenuBase == null){
				CDebug.LogError("pMenuObject is null !!");
				return;
			}
			pMenuBase.name = pMenuName;
			AddMenu(pMenuBase);
		}

		public void AddMenu(CMenuBase pMenuBase){
			if(pMenuBase == null){
				CDebug.LogError("pMenuObject is null !!");
				return;
			}
			// Dictionary.Add throws on a name that is null or already registered; the animated
			// component, if any, is bound to this manager so its reports reach
			// OnMenuActionFinished.
			menuDictionary.Add(pMenuBase.name, pMenuBase);
			CAnimatedMenuComponent cAnimatedMenuComponent = pMenuBase.animatedMenuComponent;
			if(cAnimatedMenuComponent != null)
				cAnimatedMenuComponent.Init(this);
		}

		public GameObject GetMenuObject(string pNameMenu){
			// Both lookups throw KeyNotFoundException for a name that is not registered.
			return menuDictionary[pNameMenu].menuGameObject;
		}

		public CMenuBase GetMenu(string pNameMenu){
			return menuDictionary[pNameMenu];
		}

		public virtual void ShowMenu(string pNameMenu){
			ShowMenu(pNameMenu, true);
		}

		public virtual void ShowMenu(string pNameMenu, bool pHideParentMenu){
			// Calls made while a switch is in progress are dropped, not queued.
			if(canSwitchMenu == false) return;
			canSwitchMenu = false;
			CMenuBase actualMenu = menuDictionary[pNameMenu];
			CMenuBase parentMenu = pHideParentMenu?actualMenu.parentMenu:null;
			// Every shown or hidden menu reports once through OnMenuActionFinished, at once when it
			// has no animated component, so each one is counted.
			CountActiveAnimations(parentMenu, actualMenu, false);
			// Hiding runs before showing because HideMenu clears actualShowingMenu and showMenu;
			// in this order the shown menu is the one left recorded.
			HideMenu(parentMenu);
			ShowMenu(actualMenu);

			if(actualMenu.modalWindow)
				SetPause(true);
		}

		public bool MenuShowAction(string pNameMenu){
			// Acts as a toggle: the menu that is showing is closed and false is returned; with
			// nothing showing, the menu is opened; while another menu shows, nothing happens and
			// true is returned.
			if(showMenu == true && pNameMenu == actualShowingMenu){
				CloseActualMenu(true);
				return false;
			}

			if(showMenu == false){
				ShowMenu(pNameMenu);
				return true;
			}
			return true;

		}

		public virtual void ShowMenuCloseActualMenu(string pNameMenu){
							if(canSwitchMenu == false) return;
				canSwitchMenu = false;
			// Unlike ShowMenu, this ignores parent links and pause: whatever is showing is simply
			// replaced by the new menu.
			CMenuBase actualMenu = string.IsNullOrEmpty(actualShowingMenu)? null : menuDictionary[actualShowingMenu];
			CMenuBase openMenu = menuDictionary[pNameMenu];
			CountActiveAnimations(actualMenu, openMenu, false);
			HideMenu(actualMenu);
			ShowMenu(openMenu);
		}

		public virtual void CloseActualMenu(bool pOpenParentMenu = true){
			if(canSwitchMenu == false || string.IsNullOrEmpty(actualShowingMenu))
				return;
			
			canSwitchMenu = false;
			CMenuBase actualMenu = menuDictionary[actualShowingMenu];
			// With pOpenParentMenu false, or no parent, nothing replaces the closed menu and
			// nothing stays recorded as showing.
			CMenuBase parentMenu = pOpenParentMenu?actualMenu.parentMenu:null;
			CountActiveAnimations(actualMenu, parentMenu, false);
			ReturnHideMenu(actualMenu);

			// Play resumes only when the modal has no parent or its parent is a root menu; nested
			// modals keep the game paused.
			if(actualMenu.modalWindow && (actualMenu.parentMenu==null || parentMenu!=null && parentMenu.parentMenu==null))
				SetPause(false);

			ReturnShowMenu(parentMenu);
		}

		public virtual void CloseAllMenus(){
			if(canSwitchMenu == false || menuDictionary.Count == 0)
				return;
			
			canSwitchMenu = false;
			// Every menu is counted before any is hidden, since a menu without animation reports
			// at once; switching unlocks only when all have reported.
			foreach(CMenuBase menu in menuDictionary.Values)
				CountActiveAnimations(menu, null, true);
			foreach(CMenuBase menu in menuDictionary.Values){
				HideMenu(menu);
				if(menu.modalWindow && (menu.parentMenu==null || menu.parentMenu.parentMenu == null))
					SetPause(false);
			}
		}

		public void OnMenuActionFinished(){
			activeAnimations--;
			// A report beyond the expected count leaves the count at zero and the switch unlocked.
			if(activeAnimations<0) activeAnimations=0;
			if(activeAnimations == 0) 
				canSwitchMenu = true;
		}

		public void SetGoogleAnalytics(Action<string> pAction){
			screenGoogleAnalyticsMenuAction = pAction;
		}

		public void SetShowMenuAction(Action<bool> pAction){
			showMenuAction = pAction;
		}

		void Start(){
			showMenu = false;
		}
		
		/// <summary>
		/// Records the menu as showing and passes its name to the analytics callback before the
		/// animation starts; without an animated component, the object is switched on and the
		/// report made directly.
		/// </summary>
		private void ShowMenu(CMenuBase pMenu){
			if(pMenu == null)
				return;
			showMenu = true;
			actualShowingMenu = pMenu.name;
			SetScreenGoogleAnalytics(actualShowingMenu);
			
			CAnimatedMenuComponent cAnimatedMenuComponent = pMenu.animatedMenuComponent;
			if(cAnimatedMenuComponent != null)
				cAnimatedMenuComponent.Show();
			else{
				pMenu.menuGameObject.SetActive(true);
				OnMenuActionFinished();
			}
		}

		/// <summary>
		/// Same as ShowMenu but with the component's return animation, as used when CloseActualMenu
		/// goes back to the parent.
		/// </summary>
		private void ReturnShowMenu(CMenuBase pMenu){
			if(pMenu == null)
				return;
			showMenu = true;
			actualShowingMenu = pMenu.name;
			SetScreenGoogleAnalytics(actualShowingMenu);

			CAnimatedMenuComponent cAnimatedMenuComponent = pMenu.animatedMenuComponent;
			if(cAnimatedMenuComponent != null)
				cAnimatedMenuComponent.ReturnShow();
			else{
				pMenu.menuGameObject.SetActive(true);
				OnMenuActionFinished();
			}
		}

		/// <summary>
		/// Hiding always clears the showing state, whichever menu is hidden.
		/// </summary>
		private void HideMenu(CMenuBase pMenu){
			if(pMenu == null)
				return;
			showMenu = false;
			actualShowingMenu = string.Empty;
			CAnimatedMenuComponent cAnimatedMenuComponent = pMenu.animatedMenuComponent;
			if(cAnimatedMenuComponent != null)
				cAnimatedMenuComponent.Hide();
			else{
				pMenu.menuGameObject.SetActive(false);
				OnMenuActionFinished();
			}
		}

		private void ReturnHideMenu(CMenuBase pMenu){
			if(pMenu == null)
				return;
			showMenu = false;
			actualShowingMenu = string.Empty;
			CAnimatedMenuComponent cAnimatedMenuComponent = pMenu.animatedMenuComponent;
			if(cAnimatedMenuComponent != null)
				cAnimatedMenuComponent.ReturnHide();
			else{
				pMenu.menuGameObject.SetActive(false);
				OnMenuActionFinished();
			}
		}

		/// <summary>
		/// Without pAdditive the count restarts at zero, and each non-null menu adds one: hiding a
		/// parent and showing a child gives 2, and a switch with no parent gives 1.
		/// </summary>
		private void CountActiveAnimations(CMenuBase pMenuBase1, CMenuBase pMenuBase2, bool pAdditive = false){
			if(pAdditive == false)
				activeAnimations = 0;
			if(pMenuBase1 != null)
				activeAnimations++;
			if(pMenuBase2 != null)
				activeAnimations++;
		}

		private void SetScreenGoogleAnalytics(string pMenu){
			if(screenGoogleAnalyticsMenuAction != null)
				screenGoogleAnalyticsMenuAction(pMenu);
		}

		/// <summary>
		/// A registered callback takes over pausing entirely; Time.timeScale is set to 0 or 1 only
		/// when there is none.
		/// </summary>
		private void SetPause(bool pState){
			if(pState == true){
				if(showMenuAction != null)
					showMenuAction(true);
				else
					Time.timeScale = 0;
			}else{
				if(showMenuAction != null)
					showMenuAction(false);
				else
					Time.timeScale = 1;
			}
		}
	}

	/// <summary>
	/// Holds the same data as CMenuBase but without the animated component lookup; its parent is
	/// still a CMenuBase.
	/// </summary>
	public class CMenuBase2 {
		public string name{get;set;}
		public GameObject menuGameObject{get;set;}
		public CMenuBase parentMenu{get;set;}
		public bool modalWindow{get;set;}

		public CMenuBase2(string pName, GameObject pMenu, CMenuBase pParentMenu=null, bool pModalWindow=false) {
			name = pName;
			menuGameObject = pMenu;
			parentMenu = pParentMenu;
			modalWindow = pModalWindow;
		}

		public CMenuBase2(GameObject pMenu, CMenuBase pParentMenu=null, bool pModalWindow=false):this(null, pMenu, pParentMenu, pModalWindow){}
	}
}
