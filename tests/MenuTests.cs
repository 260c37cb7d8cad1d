/*
 * Exercises the menu stack of the menu scene and the enum-based menu manager. ShowMenu hides the
 * parent and makes the child current, and CloseActualMenu returns to the parent. While show or
 * hide animations run, further switches are refused, which is why most steps are followed by Wait.
 * The tests also cover the modal pause of the time scale, the show-menu callback, swipe, scale and
 * fade animations with their helper container, and bookmark tabs.
 */
using System;
using System.Collections.Generic;
using CraftingDead;
using Host;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
	/// <summary>
	/// CMenuManager with the menu scene's menus, animated menus, enum menus, tabs.
	/// </summary>
	public class MenuTests : CTestScene {
		private readonly CMenuManager menus;

		public MenuTests() {
			CSceneBuilder.Load("menu");
			Engine.RunFrame(CSceneBuilder.FRAME);
			menus = CSingleton<CMainGameController>.Instance.menuManager;
		}

		/// <summary>
		/// Uses activeInHierarchy, so a menu under an inactive parent counts as hidden.
		/// </summary>
		private static bool Active(string pName) {
			return Engine.FindObject(pName).activeInHierarchy;
		}

		[Fact]
		public void ShowHidesTheParentAndCloseReturnsToIt() {
			var screens = new List<string>();
			menus.ShowMenu("CreateNewWorld");
			Wait(0.5f);
			// The callback is set after CreateNewWorld has opened, so it records only the later
			// screens: the dialog, then the parent on close.
			menus.SetGoogleAnalytics(screens.Add);
			menus.ShowMenu("RemoveSaveDialog");
			Wait(0.5f);
			Assert.True(Active("RemoveSaveDialog"));
			Assert.False(Active("CreateNewWorld"));
			menus.CloseActualMenu(true);
			Wait(0.5f);
			Assert.False(Active("RemoveSaveDialog"));
			Assert.True(Active("CreateNewWorld"));
			Assert.Equal("CreateNewWorld", menus.GetActualMenu());
			Assert.Equal(new[] { "RemoveSaveDialog", "CreateNewWorld" }, screens);
		}

		[Fact]
		public void SwitchingIsLockedUntilEveryAnimationReports() {
			menus.ShowMenu("OptionsMenu");
			menus.ShowMenu("CreateNewWorld");
			// The second ShowMenu arrives while the first menu is still animating and is dropped,
			// so OptionsMenu stays current.
			Assert.Equal("OptionsMenu", menus.GetActualMenu());
			Wait(0.5f);
			menus.ShowMenuCloseActualMenu("CreateNewWorld");
			Wait(0.5f);
			Assert.Equal("CreateNewWorld", menus.GetActualMenu());
			Assert.False(Active("OptionsMenu"));
		}

		[Fact]
		public void MenuShowActionToggles() {
			Assert.True(menus.MenuShowAction("OptionsMenu"));
			Wait(0.5f);
			Assert.True(menus.MenuShowAction("RateMenu"));
			Assert.Equal("OptionsMenu", menus.GetActualMenu());
			// The RateMenu call above returned true, yet OptionsMenu stayed current because its
			// show animation was still running. Calling again for the open menu closes it, returns
			// false and goes back to MainMenu.
			Assert.False(menus.MenuShowAction("OptionsMenu"));
			Wait(0.5f);
			Assert.False(Active("OptionsMenu"));
			Assert.Equal("MainMenu", menus.GetActualMenu());
		}

		[Fact]
		public void ModalMenuPausesUntilClosedToARootParent() {
			// Showing with false sets the time scale to 0, and closing back to a root parent
			// restores it to 1.
			menus.ShowMenu("RateMenu", false);
			Assert.Equal(0f, Time.timeScale);
			Wait(0.2f);
			menus.CloseActualMenu(true);
			Assert.Equal(1f, Time.timeScale);

			var paused = new List<bool>();
			menus.SetShowMenuAction(paused.Add);
			menus.ShowMenu("RateMenu", false);
			Wait(0.2f);
			menus.CloseAllMenus();
			Wait(0.5f);
			// The show-menu callback gets true on show and false on close. The Notice menu below,
			// added with a plain object and true, reports the same pair even with no wait between
			// show and close.
			Assert.Equal(new[] { true, false }, paused);
			Assert.False(menus.IsAnyMenuActive());
			// CloseAllMenus also hides MainMenu, leaving no menu active at all.
			Assert.False(Active("MainMenu"));

			menus.AddMenu("Notice", new GameObject("Notice"), true);
			menus.ShowMenu("Notice");
			menus.CloseActualMenu(true);
			Assert.Equal(new[] { true, false, true, false }, paused);
		}

		[Fact]
		public void CloseAllStaysLockedUntilEveryHideEnds() {
			menus.ShowMenu("OptionsMenu", false);
			Wait(0.5f);
			menus.CloseAllMenus();
			// This ShowMenu arrives while the close-all hides still run and is dropped, so
			// afterwards the current menu name is empty.
			menus.ShowMenu("OptionsMenu");
			Wait(0.5f);
			Assert.False(Active("OptionsMenu"));
			Assert.Equal(string.Empty, menus.GetActualMenu());
		}

		[Fact]
		public void SwipeMovesTheMenuInAndScaleGrowsIt() {
			menus.ShowMenu("CreateNewWorld");
			Engine.RunFrame(CSceneBuilder.FRAME);
			Transform container = Engine.FindObject("CreateNewWorld").transform.Find("@AnimatedMenuHelperContainer");
			// A swipe starts the helper container beyond x 400 and slides it to 0 within half a
			// second. A scale show starts below 0.5 and grows to 1, and the closed menu's helper
			// container is removed.
			Assert.True(container.localPosition.x > 400f);
			Wait(0.5f);
			Assert.Equal(0f, container.localPosition.x, 3);

			menus.ShowMenuCloseActualMenu("OptionsMenu");
			Engine.RunFrame(CSceneBuilder.FRAME);
			Transform scaled = Engine.FindObject("OptionsMenu").transform.Find("@AnimatedMenuHelperContainer");
			Assert.True(scaled.localScale.x < 0.5f);
			Wait(0.5f);
			Assert.Equal(1f, scaled.localScale.x, 3);
			Assert.Null(Engine.FindObject("CreateNewWorld").transform.Find("@AnimatedMenuHelperContainer"));

			GameObject advanced = new GameObject("AdvancedMenu");
			advanced.SetActive(false);
			advanced.AddComponent<CanvasScaler>();
			new GameObject("Content").transform.SetParent(advanced.transform, false);
			// Builds a menu in code with a CanvasScaler, a Content child and a scale show. After
			// showing, the root and the helper container are at scale 1, and after closing Content
			// is a direct child of the root again.
			advanced.AddComponent<CAdvancedAnimatedMenuComponent>().showAnimation = CAnimatedMenuComponent.EAnimationType.Scale;
			menus.AddMenu("AdvancedMenu", advanced);
			menus.ShowMenu("AdvancedMenu", false);
			Wait(0.5f);
			Assert.Equal(1f, advanced.transform.localScale.x, 3);
			Assert.Equal(1f, advanced.transform.Find("@AnimatedMenuHelperContainer").localScale.x, 3);
			menus.CloseActualMenu(false);
			Wait(0.1f);
			Assert.False(advanced.activeSelf);
			Assert.NotNull(advanced.transform.Find("Content"));
		}

		[Fact]
		public void FadeSwitchesTheMenuBehindTheDarkScreen() {
			GameObject menu = new GameObject("FadeMenu");
			menu.SetActive(false);
			var animated = menu.AddComponent<CAdvancedAnimatedMenuComponent>();
			animated.showAnimation = CAnimatedMenuComponent.EAnimationType.Fade;
			animated.returnHideAnimation = CAnimatedMenuComponent.EAnimationType.Fade;
			menus.AddMenu("FadeMenu", menu);
			menus.ShowMenu("FadeMenu", false);
			// In a fade, the screen is more than half dark at 0.4 s and the menu is not yet on. By
			// 1.1 s the menu is on and the fade alpha is back to 0.
			Wait(0.4f);
			Assert.False(menu.activeSelf);
			Assert.True(CSingleton<CSceneFadeOutSingleton>.Instance.fadeAlpha > 0.5f);
			Wait(0.7f);
			Assert.True(menu.activeSelf);
			Assert.Equal(0f, CSingleton<CSceneFadeOutSingleton>.Instance.fadeAlpha, 3);
			menus.CloseActualMenu(false);
			Wait(1.2f);
			Assert.False(menu.activeSelf);
			// Once the fade close has finished, switching is unlocked again and ShowMenu takes
			// effect immediately.
			menus.ShowMenu("OptionsMenu");
			Assert.Equal("OptionsMenu", menus.GetActualMenu());
		}

		private enum EMenu {
			None,
			Main,
			Settings,
			Shop
		}

		/// <summary>
		/// Hands CMenuManager2 the menu's id and parent as enum values, where None means the menu
		/// has no parent.
		/// </summary>
		private class CTestMenu : CMenuIdBase {
			public EMenu id;
			public EMenu parent;
			public override Enum GetEnumId() { return id; }
			public override Enum GetEnumParentId() { return parent; }
		}

		private static CTestMenu EnumMenu(EMenu pId, EMenu pParent) {
			var go = new GameObject(pId.ToString());
			go.SetActive(false);
			CTestMenu menu = go.AddComponent<CTestMenu>();
			menu.id = pId;
			menu.parent = pParent;
			return menu;
		}

		[Fact]
		public void EnumMenusKeepTheParentOpenAndCloseBackToIt() {
			var manager = new GameObject("Manager2").AddComponent<CMenuManager2>();
			// Closing with nothing open must pass without an exception.
			manager.CloseActualMenu();
			CTestMenu main = EnumMenu(EMenu.Main, EMenu.None), settings = EnumMenu(EMenu.Settings, EMenu.Main), shop = EnumMenu(EMenu.Shop, EMenu.None);
			manager.AddMenu(main);
			manager.AddMenu(settings);
			manager.AddMenu(shop);
			manager.ShowMenu(EMenu.Main);
			manager.ShowMenu(EMenu.Settings);
			Assert.True(main.gameObject.activeSelf && settings.gameObject.activeSelf);
			manager.CloseActualMenu();
			Assert.False(settings.gameObject.activeSelf);
			// Shop has parent None, so showing it hides Main instead of keeping it open
			// underneath.
			manager.ShowMenu(EMenu.Shop);
			Assert.False(main.gameObject.activeSelf);
			Assert.True(shop.gameObject.activeSelf);
		}

		[Fact]
		public void BookmarkShowsExactlyOnePage() {
			menus.ShowMenu("OptionsMenu");
			Wait(0.5f);
			CBookmarks tabs = Find<CBookmarks>("OptionsMenu");
			tabs.SetBookmark(1);
			Assert.Equal(1, tabs.activeBookmark);
			Assert.True(Active("Page2"));
			Assert.False(Active("Page1"));
			// Index 2 is past the two pages and throws, yet Page2 is already hidden by the time it
			// does.
			Assert.Throws<IndexOutOfRangeException>(() => tabs.SetBookmark(2));
			Assert.False(Active("Page2"));
		}
	}
}
