/*
 * Lists saved worlds and maps as a two-column grid of load buttons in a scrollable container.
 * OnEnable fetches the files, puts saves before levels and newest first, and makes one button per
 * entry, growing the container 120 units per row. OnDisable destroys the buttons and shrinks the
 * container by the same rows. RemoveSave deletes the clicked button's file and shifts the later
 * buttons one slot back. The scrollbar moves the container between 0 and containerAnchoredY and
 * works only with more than four buttons.
 */
using System;
using System.Collections.Generic;
using System.Security.Policy;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    // v UI budou zobrazene jen 4 bunky => + 2 bunky na strane, pro 'posuvani'
    public class CUILoadingBlockMenu : CMonoBehaviour
    {
        [Tooltip("Povinne. Prefab tlacitka pro nahrani pozice"), SerializeField]
        public GameObject loadButtonPrefab;

        [Tooltip("Povinne. Kam se budou prefaby tlacitek vkladat"), SerializeField]
        public RectTransform containerTransform;

        [SerializeField, Tooltip("Offset, o ktery se tlacitko posune na +-x ose")]
        public float buttonXPosition;

        [SerializeField, Tooltip("Odkud se zacnou tlacitka vkladat do prostoru")]
        public Vector2 startPosition;

        [SerializeField, Tooltip("Posuvnik")]
        public Scrollbar scrollBarGameObject;

        [SerializeField, Tooltip("TODO: dopsat")]
        private float containerAnchoredDeltaY;

        [Tooltip("Reference na info grafiku, ze hrac nema zadny save nebo mapu"), SerializeField]
        private GameObject emptyInfoBlock;

        /// <summary>
        /// Buttons in list order; each button's position in this list matches the ButtonIndex it
        /// was given, and ReloadButtons keeps the two in step after a removal.
        /// </summary>
        private List<GameObject> buttons;
        private readonly int MAX_BUTTON_VISIBLE = 4;
        private readonly int BUTTON_HEIGHT = 100;

        private CUILoadGameButton lastClickedButton;
        private float containerAnchoredY;

        private void Awake()
        {
            this.IsAssigned(emptyInfoBlock);
        }

        private void OnEnable()
        {
            List<CStorage.SFileInfo> availableWorlds = CSingleton<CCraftingDead>.Instance.storage.GetSavedWorlds();
            int worldCount = availableWorlds.Count;

            TestInfoBlock(worldCount);

            availableWorlds.Sort(new SFileInfoComparer());

            // With no worlds, buttons stays null, which OnDisable relies on to skip the cleanup.
            if (worldCount > 0)
            {
                buttons = new List<GameObject>();

                for (int i = 0; i < worldCount; i++)
                {
                    CreateButton(availableWorlds[i].name, availableWorlds[i].isSave, i);
                }
            }
            // activate scrollbar
            scrollBarGameObject.interactable = worldCount > MAX_BUTTON_VISIBLE;
        }

        private void OnDisable()
        {
            if (buttons != null)
            {
                // Gives back the rows that CreateButton added.
                Vector2 sizeDelta = containerTransform.sizeDelta;
                // Rows hold two buttons, so the row count rounds up: 5 buttons give (5+1)/2 = 3
                // rows, so 360 units are removed.
                sizeDelta.y -= 120f * ((buttons.Count + 1) / 2);
                containerTransform.sizeDelta = sizeDelta;
                foreach (GameObject obj in buttons)
                {
                    Destroy(obj);
                }
                buttons = null;
            }
        }
        
        // vytvori button v containeru
        private void CreateButton(string pWorldName, bool pIsSave, int pWorldIndex)
        {
            GameObject obj = Instantiate(loadButtonPrefab);
            obj.name = "ButtonLoadWorld_" + pWorldName;
            obj.transform.SetParent(containerTransform, false);
            // Even indices go left and odd ones right, two per row; e.g. index 3 sits at
            // startPosition.x + buttonXPosition and 100 units below startPosition.y, in row 1.
            float calculatedX = startPosition.x + (pWorldIndex%2 == 0 ? -buttonXPosition : buttonXPosition);
            float calculatedY = startPosition.y - (pWorldIndex / 2) * BUTTON_HEIGHT;
            obj.transform.localPosition = new Vector3(calculatedX, calculatedY);
            CUILoadGameButton btnScript = obj.GetComponent<CUILoadGameButton>();
            btnScript.Set(pWorldName, this, pWorldIndex, pIsSave);
            
            // Only the first button of a row grows the container, so its height rises 120 units
            // per row. containerAnchoredY is the scroll range past the visible part, never below
            // 0; e.g. height 360 with containerAnchoredDeltaY 0 gives 120.
            if (pWorldIndex%2 == 0)
            {
                Vector2 sizeDelta = containerTransform.sizeDelta;
                sizeDelta.y += 120f;
                containerTransform.sizeDelta = sizeDelta;
                containerAnchoredY = Math.Max(sizeDelta.y - 240f - containerAnchoredDeltaY, 0);
            }
            
            buttons.Add(obj);
        }
        
        // pokud neni zadny save => info grafika
        private void TestInfoBlock(int pWorldsCount)
        {
            if (pWorldsCount > 0)
            {
                emptyInfoBlock.SetActive(false);
            }
            else
            {
                emptyInfoBlock.SetActive(true);
            }
        }

        // rekonstruuje tlacitka v containeru
        private void ReloadButtons(int pStartIndex)
        {
            // schovame posledni z tlacitek...
            buttons[pStartIndex].SetActive(false);
            Destroy(buttons[pStartIndex]);
            // a dopocitame jejich novou pozici
            int N = buttons.Count;
            GameObject button;
            // Each later button moves into the slot before it. It is placed at the grid position
            // of pStartIndex, its ButtonIndex drops by one and pStartIndex advances. The last list
            // entry is then a leftover, or the destroyed button if it was last, and is removed
            // below.
            for (int i = pStartIndex + 1; i < N; i++)
            {
                button = buttons[i];
                float calculatedX = startPosition.x + (pStartIndex%2 == 0 ? -buttonXPosition : buttonXPosition);
                float calculatedY = startPosition.y - (pStartIndex / 2) * BUTTON_HEIGHT;
                button.transform.localPosition = new Vector3(calculatedX, calculatedY);

                button.GetComponent<CUILoadGameButton>().ButtonIndex--;
                buttons[pStartIndex] = button;
                pStartIndex++;
            }
            buttons.RemoveAt(N - 1);
            // The container shrinks by a row when the removal empties the last one.
            if (buttons.Count % 2 == 0)
            {
                // E.g. going from 3 buttons to 2 drops from 2 rows to 1, while going from 4 to 3
                // keeps 2 rows and skips this.
                Vector2 sizeDelta = containerTransform.sizeDelta;
                sizeDelta.y -= 120f;
                containerTransform.sizeDelta = sizeDelta;
                containerAnchoredY = Math.Max(sizeDelta.y - 240f - containerAnchoredDeltaY, 0);
            }

            // activate scrollbar
            scrollBarGameObject.interactable = buttons.Count > MAX_BUTTON_VISIBLE;
            // With scrolling off, the bar is set back to 0 so it shows the top position.
            if (!scrollBarGameObject.interactable)
            {
                scrollBarGameObject.value = 0f;
            }

            TestInfoBlock(buttons.Count);
        }

        // je volana zmenou hodnoty scrollbaru
        public void ScrollBarValueChanged(float pValue)
        {
            Vector3 anchoredPosition = containerTransform.anchoredPosition;
            // pValue runs from 0 to 1, so the container slides linearly over the range; e.g. 0.5
            // with containerAnchoredY 120 gives y 60.
            anchoredPosition.y = pValue * containerAnchoredY;
            containerTransform.anchoredPosition = anchoredPosition;
        }

        public void SetClickedButton(CUILoadGameButton pLoadButton)
        {
            lastClickedButton = pLoadButton;
        }

        public void CloseMenu()
        {
            CSingleton<CMainGameController>.Instance.menuManager.CloseActualMenu(true);
        }

        // smaze soubory mapy
        public void RemoveSave()
        {
            // provedeme smazani souboru, ze ktereho se nacetlo
            lastClickedButton.RemoveSaveMap();
            // zavreme okno
            CloseMenu();
            // a 'precucneme' ostatni nahravaci tlacitka
            ReloadButtons(lastClickedButton.ButtonIndex);
        }
    }
}
