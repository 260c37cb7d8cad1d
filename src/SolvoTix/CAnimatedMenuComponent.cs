/*
 * Shows and hides a menu by moving all children of the canvas object into a helper container,
 * sizing it to the menu, and sliding or scaling that container with LeanTween, or by a scene fade
 * through CSceneFadeOutSingleton. Show, Hide, ReturnShow and ReturnHide only pick the animation,
 * and each path ends with a call to the manager's OnMenuActionFinished. Init must therefore be
 * called before any show or hide. Entering leaves the container in place, and exiting reuses it
 * and dissolves it once done.
 */
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace SolvoTix {
	/// <summary>
	/// Lets the return path (ReturnShow, ReturnHide) use its own animations instead of
	/// showAnimation and hideAnimation.
	/// </summary>
	public class CAdvancedAnimatedMenuComponent : CAnimatedMenuComponent {
		public EAnimationType returnShowAnimation;
		public EAnimationType returnHideAnimation;

		void Awake(){
			returnBaseShowAnimation = returnShowAnimation;
			returnBaseHideAnimation = returnHideAnimation;
			if(isInited == false)
				InitDefaultVariables();
		}
	}

	public class CAnimatedMenuComponent : MonoBehaviour {
		public enum EAnimationType{
			None,
			SwipeRight,
			SwipeLeft,
			SwipeUp,
			SwipeDown,
			Scale,
			Fade
		}

		[SerializeField]
		[Tooltip("Reference na rodice menu. (ak je prazdne, pouzije sa aktualny GameObject)")]
		private GameObject customCanvasGameObject;
		[SerializeField]
		[Tooltip("Velkost menu (ak je 0, zoberie sa velkost Canvasu)")]
		private Vector2 menuSize;
		[SerializeField]
		[Tooltip("Dlzka trvania animacie (sekundy)")]
		private float animationDuration = 0.5f;

		/// <summary>
		/// Name of the helper container; CreateSubCanvas checks it to tell whether the container is
		/// already in place.
		/// </summary>
		private const string animatedMenuHelperContainerGameObject = "@AnimatedMenuHelperContainer";

		public EAnimationType showAnimation;
		public EAnimationType hideAnimation;
		protected EAnimationType returnBaseShowAnimation;
		protected EAnimationType returnBaseHideAnimation;
		private float scaleAnimationMinScale = 0.1f;
		private CMenuManager cMenuManager;
		private Vector3 minScale = Vector3.zero;
		private GameObject canvasGameObject;
		private RectTransform transformComponent;
		private Vector3 defaultPos;
		private Vector3 defaultScale;
		protected bool isInited;

		private CSceneFadeOutSingleton cSceneFadeOutSingleton{get{return CSingleton<CSceneFadeOutSingleton>.Instance;}}
	
		void Awake(){
			returnBaseShowAnimation = showAnimation;
			returnBaseHideAnimation = hideAnimation;
			if(isInited == false)
				InitDefaultVariables();
		}

		/// <summary>
		/// Wraps the content so it moves as one block: every child of the canvas object goes into
		/// the container, which then becomes a child of that object and the target of each tween.
		/// </summary>
		private void CreateSubCanvas(){
			if(isInited == false)
				InitDefaultVariables();

			// The content is already wrapped, for example by an entering animation whose container
			// is still in place, so nothing is moved twice.
			if(canvasGameObject.name == animatedMenuHelperContainerGameObject)
				return;
				
			Transform subCanvasTransform = transform.Find(animatedMenuHelperContainerGameObject);

			GameObject animatedMenuHelperContainer = subCanvasTransform != null ? subCanvasTransform.gameObject : new GameObject(animatedMenuHelperContainerGameObject);

			// Ak je hodnota velikosti <= 0, tak pouzi velkost Canvasu
			if(menuSize.x*menuSize.y <= 0){
				// A zero or negative product means no size was set; for example (0, 600) gives 0
				// and is replaced by the CanvasScaler's reference resolution.
				CanvasScaler canvasScaler = canvasGameObject.GetComponent<CanvasScaler>();
				if(canvasScaler != null)
					menuSize = canvasScaler.referenceResolution;
				else
					CDebug.LogError("CustomCanvasGameObject neobsahuje CanvasScaler componentu. Nastavte MenuSize manualne.");
			}

			RectTransform animatedMenuHelperContainerTransform = animatedMenuHelperContainer.GetComponent<RectTransform>();
			if(animatedMenuHelperContainerTransform == null){
				animatedMenuHelperContainerTransform = animatedMenuHelperContainer.AddComponent<RectTransform>();
			}

			animatedMenuHelperContainerTransform.sizeDelta = menuSize;

			// The count is read once and child 0 is taken each time, because each SetParent
			// removes that child from the list; with 3 children, indices 0, 0, 0 move all three in
			// order.
			int childCount = canvasGameObject.transform.childCount;
			for(int i=0;i<childCount;i++)
				canvasGameObject.transform.GetChild(0).SetParent(animatedMenuHelperContainer.transform, false);

			animatedMenuHelperContainer.transform.SetParent(canvasGameObject.transform, false);

			// From here on the animations act on the container, whose neutral state is scale one
			// at anchored position zero, and minScale becomes 0.1 of that.
			canvasGameObject = animatedMenuHelperContainer;
			transformComponent = animatedMenuHelperContainerTransform;
			defaultScale = Vector3.one;
			defaultPos = Vector2.zero;
			minScale = defaultScale*scaleAnimationMinScale;
		}

		/// <summary>
		/// Undoes CreateSubCanvas: the children go back to the object chosen by
		/// InitDefaultVariables and the container is destroyed. If no container is in use, both
		/// objects are the same and nothing happens.
		/// </summary>
		private void RemoveSubCanvas(){
			if(isInited == false)
				InitDefaultVariables();

			GameObject currentCanvasGameObject = canvasGameObject;
			canvasGameObject = customCanvasGameObject != null ? customCanvasGameObject : this.gameObject;
		
			if(currentCanvasGameObject == canvasGameObject)
				return;
				
			int childCount = currentCanvasGameObject.transform.childCount;
			for(int i=0;i<childCount;i++)
				currentCanvasGameObject.transform.GetChild(0).SetParent(canvasGameObject.transform, false);

			Destroy(currentCanvasGameObject);
		}

		/// <summary>
		/// Must run before the first show or hide, since every animation path reports to this
		/// manager; CMenuManager does this in AddMenu.
		/// </summary>
		public void Init(CMenuManager pMenuManager){
			cMenuManager = pMenuManager;
		}

		protected void InitDefaultVariables(){
			isInited = true;
			canvasGameObject = customCanvasGameObject != null ? customCanvasGameObject : this.gameObject;
		}

		private void DoEnteringAnimation(EAnimationType pAnimation){
			// A disabled component, or a menu already active in the hierarchy, skips the
			// animation; the object is activated and the action reported at once, so the manager's
			// count still drops.
			if(enabled == false || gameObject.activeInHierarchy){
				gameObject.SetActive(true);
				cMenuManager.OnMenuActionFinished();
				return;
			}
			switch(pAnimation){
			case EAnimationType.None:
				gameObject.SetActive(true);
				cMenuManager.OnMenuActionFinished();
				break;
			case EAnimationType.SwipeRight:
				gameObject.SetActive(true);
				CreateSubCanvas();
				// Places the container one menu width to the left before the tween; with
				// menuSize.x = 800 it runs from -800 to 0, so the menu slides in to the right.
				MoveAnchorX(-menuSize.x);
				LTDescr swipeRightval = LeanTween.value(canvasGameObject, MoveAnchorX, -menuSize.x, 0, animationDuration);
				swipeRightval.setOnComplete(OnEnteringAnimationFinished);
				swipeRightval.init();
				break;
			case EAnimationType.SwipeLeft:
				gameObject.SetActive(true);
				CreateSubCanvas();
				MoveAnchorX(menuSize.x);
				LTDescr swipeLeftval = LeanTween.value(canvasGameObject, MoveAnchorX, menuSize.x, 0, animationDuration);
				swipeLeftval.setOnComplete(OnEnteringAnimationFinished);
				swipeLeftval.init();
				break;
			case EAnimationType.SwipeUp:
				gameObject.SetActive(true);
				CreateSubCanvas();
				MoveAnchorY(-menuSize.y);
				LTDescr swipeUpval = LeanTween.value(canvasGameObject, MoveAnchorY, -menuSize.y, 0 , animationDuration);
				swipeUpval.setOnComplete(OnEnteringAnimationFinished);
				swipeUpval.init();
				break;
			case EAnimationType.SwipeDown:
				gameObject.SetActive(true);
				CreateSubCanvas();
				MoveAnchorY(menuSize.y);
				LTDescr swipeDownval = LeanTween.value(canvasGameObject, MoveAnchorY, menuSize.y, 0, animationDuration);
				swipeDownval.setOnComplete(OnEnteringAnimationFinished);
				swipeDownval.init();
				break;
			case EAnimationType.Scale:
				CreateSubCanvas();
				gameObject.SetActive(true);
				// scale from min scale
				transformComponent.localScale = minScale;
				LTDescr scaleval = LeanTween.scale(canvasGameObject, defaultScale, animationDuration);
				scaleval.setOnComplete(OnEnteringAnimationFinished);
				scaleval.init();
				break;
			case EAnimationType.Fade:
				FadeInOut(true);
			break;
			}
		}

		private void DoExitingAnimation(EAnimationType pAnimation){
			// A disabled component or an already inactive menu finishes at once, which still
			// resets the container and reports to the manager.
			if(enabled == false || gameObject.activeInHierarchy == false){
				OnExitingAnimationFinished();
				return;
			}
			switch(pAnimation){
			case EAnimationType.None:
				OnExitingAnimationFinished();
				break;
			case EAnimationType.SwipeRight:
				CreateSubCanvas();
				// Exits move from the resting position 0 outward; SwipeRight with menuSize.x = 800
				// ends at 800, the side opposite to where SwipeRight enters.
				LeanTween.value(canvasGameObject, MoveAnchorX, 0, menuSize.x, animationDuration).setOnComplete(OnExitingAnimationFinished);
				break;
			case EAnimationType.SwipeLeft:
				CreateSubCanvas();
				LeanTween.value(canvasGameObject, MoveAnchorX, 0, -menuSize.x, animationDuration).setOnComplete(OnExitingAnimationFinished);
				break;
			case EAnimationType.SwipeUp:
				CreateSubCanvas();
				LeanTween.value(canvasGameObject, MoveAnchorY, 0, menuSize.y, animationDuration).setOnComplete(OnExitingAnimationFinished);
				break;
			case EAnimationType.SwipeDown:
				CreateSubCanvas();
				LeanTween.value(canvasGameObject, MoveAnchorY, 0, -menuSize.y, animationDuration).setOnComplete(OnExitingAnimationFinished);
				break;
			case EAnimationType.Scale:
				CreateSubCanvas();
				LeanTween.scale(canvasGameObject, minScale, animationDuration).setOnComplete(OnExitingAnimationFinished);
				break;
			case EAnimationType.Fade:
				FadeInOut(false);	
				break;	
			}
		}

		private void MoveAnchorX(float x){
			Vector3 moveVector = transformComponent.anchoredPosition;
			moveVector.x = x;
			transformComponent.anchoredPosition = moveVector;
		}

		private void MoveAnchorY(float y){
			Vector3 moveVector = transformComponent.anchoredPosition;
			moveVector.y = y;
			transformComponent.anchoredPosition = moveVector;
		}

		/// <summary>
		/// Runs the fade in two phases: after the first, OnScenePlayEnded switches the menu on or
		/// off, and the second phase ends with the report to the manager.
		/// </summary>
		private void FadeInOut(bool actualMenuActive){
			cSceneFadeOutSingleton.StartScenePlay(animationDuration, ()=>OnScenePlayEnded(actualMenuActive));
		}

		private void OnScenePlayEnded(bool actualMenuActive){
			gameObject.SetActive(actualMenuActive);
			cSceneFadeOutSingleton.StartSceneEnd(animationDuration, OnSceneEndEnded);
		}

		private void OnSceneEndEnded(){
			cMenuManager.OnMenuActionFinished();
		}

		public void Show(){
			DoEnteringAnimation(showAnimation);
		}

		public void ReturnShow(){
			DoEnteringAnimation(returnBaseShowAnimation);
		}

		public void Hide(){
			DoExitingAnimation(hideAnimation);
		}

		public void ReturnHide(){
			DoExitingAnimation(returnBaseHideAnimation);
		}

		private void OnEnteringAnimationFinished(){
			cMenuManager.OnMenuActionFinished();
		}

		/// <summary>
		/// Deactivates first, then puts position and scale back and dissolves the container, so the
		/// next show starts from the original layout; the report to the manager comes last.
		/// </summary>
		private void OnExitingAnimationFinished(){
			gameObject.SetActive(false);
			if(transformComponent != null)
				transformComponent.anchoredPosition = defaultPos;
			RemoveSubCanvas();
			if(transformComponent != null)
				transformComponent.localScale = defaultScale;
			cMenuManager.OnMenuActionFinished();
		}
	}
}
