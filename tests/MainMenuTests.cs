/*
 * Drives the menu scene's main-menu buttons and the load menu, which lists the worlds found under
 * the temporary data folder. MakeWorld writes a folder with a world file under Saves or Maps and
 * backdates the file's write time, which sets the listing order. The tests then check button
 * positions, indices, container height, the scroll bar and the empty notice, including after
 * deletes and reopening.
 */
using System;
using System.IO;
using CraftingDead;
using Host;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
	/// <summary>
	/// The main menu's buttons and the load menu over the saved worlds.
	/// </summary>
	public class MainMenuTests : CTestScene {
		private CMenuManager menus;

		private void LoadMenu() {
			CSceneBuilder.Load("menu");
			Engine.RunFrame(CSceneBuilder.FRAME);
			menus = CSingleton<CMainGameController>.Instance.menuManager;
		}

		private void MakeWorld(string pName, bool pIsSave, int pHoursAgo) {
			string folder = Path.Combine(dataPath, pIsSave ? "Saves" : "Maps", pName);
			Directory.CreateDirectory(folder);
			string file = Path.Combine(folder, "world.dat");
			File.WriteAllText(file, pName);
			// Ages the file by pHoursAgo hours, and the load menu orders entries by this time,
			// newest first.
			File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddHours(-pHoursAgo));
		}

		[Fact]
		public void MainMenuButtonsOpenTheirMenusAndPages() {
			LoadMenu();
			CUIMainMenu main = Find<CUIMainMenu>("MainMenu");
			main.ButtonOptionsAction();
			Wait(0.5f);
			Assert.Equal("OptionsMenu", menus.GetActualMenu());
			menus.CloseActualMenu(true);
			Wait(0.5f);
			main.ButtonCreateNewWorldAction();
			Wait(0.5f);
			Assert.Equal("CreateNewWorld", menus.GetActualMenu());
			// Without a promo app More Games opens the game's own configured address. With a promo
			// app present, the next test shows it opens the promo app's address instead.
			Assert.Equal("OpenURL: https://games.example/cf-moregames", Output(main.ButtonMoreGamesAction).Trim());
			Assert.Equal("OpenURL: https://play.google.com/store/apps/details?id=com.example.game", Output(main.ButtonRate).Trim());
		}

		[Fact]
		public void MoreGamesOpensThePromoAppsAddress() {
			MakePromoApp();
			LoadMenu();
			Assert.Equal("OpenURL: https://games.example/racer", Output(Find<CUIMainMenu>("MainMenu").ButtonMoreGamesAction).Trim());
		}

		[Fact]
		public void LoadMenuListsSavesThenMapsNewestFirstInTwoColumns() {
			MakeWorld("OldSave", true, 5);
			MakeWorld("NewSave", true, 1);
			MakeWorld("Map1", false, 0);
			MakeWorld("Map2", false, 3);
			MakeWorld("Map3", false, 4);
			LoadMenu();
			menus.ShowMenu("CreateNewWorld");
			Wait(0.5f);
			// Saves come before maps, each group newest first: NewSave (1 h) before OldSave (5 h),
			// then Map1 (0 h), Map2 (3 h) and Map3 (4 h).
			string[] order = { "NewSave", "OldSave", "Map1", "Map2", "Map3" };
			for (int i = 0; i < order.Length; i++) {
				Transform button = Engine.FindObject("ButtonLoadWorld_" + order[i]).transform;
				// The buttons form two columns: even indices sit at x -150 and odd ones at +150.
				// Rows start at y 100 and drop 100 per pair, so index 4 sits at y -100.
				Assert.Equal(i % 2 == 0 ? -150f : 150f, button.localPosition.x);
				Assert.Equal(100f - (i / 2) * 100f, button.localPosition.y);
				Assert.Equal(i, button.GetComponent<CUILoadGameButton>().ButtonIndex);
			}
			Assert.Equal(order[0], Engine.FindObject("ButtonLoadWorld_NewSave").GetComponentInChildren<Text>().text);
			// The container is 120 high per row. Five buttons fill three rows, giving 360, which
			// turns scrolling on.
			Assert.Equal(360f, ((RectTransform) Engine.FindObject("Container").transform).sizeDelta.y);
			Assert.True(Find<Scrollbar>("Scrollbar").interactable);
			Assert.False(Engine.FindObject("EmptyInfo").activeSelf);
		}

		[Fact]
		public void RemovingASaveDeletesItAndClosesTheGap() {
			MakeWorld("A", true, 3);
			MakeWorld("B", true, 2);
			MakeWorld("C", true, 1);
			LoadMenu();
			menus.ShowMenu("CreateNewWorld");
			Wait(0.5f);
			// RemoveClick only opens the confirmation dialog, and RemoveSave on the load block
			// then deletes the folder.
			Find<CUILoadGameButton>("ButtonLoadWorld_B").RemoveClick();
			Wait(0.1f);
			Assert.Equal("RemoveSaveDialog", menus.GetActualMenu());
			Find<CUILoadingBlockMenu>("LoadBlock").RemoveSave();
			Wait(0.5f);
			Assert.Equal("CreateNewWorld", menus.GetActualMenu());
			Assert.False(Directory.Exists(Path.Combine(dataPath, "Saves", "B")));
			Transform moved = Engine.FindObject("ButtonLoadWorld_A").transform;
			// With B gone, A moves into B's slot: index 1 in the right column at x 150. The two
			// remaining buttons fill one row of 120, so scrolling is off.
			Assert.Equal(150f, moved.localPosition.x);
			Assert.Equal(1, moved.GetComponent<CUILoadGameButton>().ButtonIndex);
			Assert.Equal(120f, ((RectTransform) Engine.FindObject("Container").transform).sizeDelta.y);
			Assert.False(Find<Scrollbar>("Scrollbar").interactable);
		}

		[Fact]
		public void ScrollRangeFollowsTheRowsAfterARemovalAndReopening() {
			for (int i = 0; i < 6; i++)
				MakeWorld("W" + i, true, i);
			LoadMenu();
			CUILoadingBlockMenu load = Find<CUILoadingBlockMenu>("LoadBlock");
			Func<float> scrollRange = () => {
				load.ScrollBarValueChanged(1f);
				return load.containerTransform.anchoredPosition.y;
			};
			menus.ShowMenu("CreateNewWorld");
			Wait(0.5f);
			// Six saves fill three rows, and fully scrolled the offset is 120. After removing one,
			// five saves still fill three rows, so the range must stay 120 after the removal and
			// after reopening.
			Assert.Equal(120f, scrollRange());
			Find<CUILoadGameButton>("ButtonLoadWorld_W2").RemoveClick();
			load.RemoveSave();
			Wait(0.5f);
			Assert.Equal(120f, scrollRange());
			menus.CloseActualMenu(true);
			Wait(0.5f);
			menus.ShowMenu("CreateNewWorld");
			Wait(0.5f);
			Assert.Equal(120f, scrollRange());
		}

		[Fact]
		public void EmptyInfoShowsWhenTheLastWorldIsRemoved() {
			LoadMenu();
			menus.ShowMenu("CreateNewWorld");
			Wait(0.5f);
			Assert.True(Engine.FindObject("EmptyInfo").activeSelf);
			Assert.False(Find<Scrollbar>("Scrollbar").interactable);
			menus.CloseActualMenu(true);
			Wait(0.5f);
			MakeWorld("Only", false, 1);
			menus.ShowMenu("CreateNewWorld");
			Wait(0.5f);
			Assert.False(Engine.FindObject("EmptyInfo").activeSelf);
			Find<CUILoadGameButton>("ButtonLoadWorld_Only").RemoveClick();
			Find<CUILoadingBlockMenu>("LoadBlock").RemoveSave();
			// Removing the last world shows the empty notice at once, with no frame in between,
			// and deletes its folder under Maps.
			Assert.True(Engine.FindObject("EmptyInfo").activeSelf);
			Assert.False(Directory.Exists(Path.Combine(dataPath, "Maps", "Only")));
		}
	}
}
