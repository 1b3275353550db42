/*
 * Drives a horizontal carousel of thirteen picture pages on top of ScrollSnapBase. OnEnable and
 * DistributePages lay the pages out and cache their images, and ReloadScroll (run from Start)
 * restores the page stored in Globals.iActualPage and copies the chosen picture into
 * Globals.mainImage. Every frame, Update scales each page by its distance from the centre, keeps a
 * shadow under each page, eases toward a lerp target and snaps to the nearest page once the scroll
 * slows. Tapping the centred page plays an elastic tween that then loads the next scene, and
 * tapping a side page scrolls one step toward it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    [RequireComponent(typeof(ScrollRect))]
    [AddComponentMenu("Layout/Extensions/Horizontal Scroll Snap")]
    public class HorizontalScrollSnap : ScrollSnapBase, IEndDragHandler
    {

        /// <summary>
        /// IEndDragHandler implementation
        /// </summary>
        /// <param name="eventData"></param>
        public void OnEndDrag(PointerEventData eventData)
        {
            // Releasing the pointer lets Update's snapping logic take over on later frames.
            _pointerDown = false;

            if (_scroll_rect.horizontal)
            {
                var swipeDist = Vector3.Distance(_startPosition, _screensContainer.localPosition);

                // A fast swipe counts only when the drag covered at least FastSwipeThreshold but
                // less than one panel width; longer drags are left to the normal snapping.
                if (UseFastSwipe && swipeDist < panelDimensions.width && swipeDist >= FastSwipeThreshold)
                {
                    _scroll_rect.velocity = Vector3.zero;

                    // A positive difference means the content moved left, so the next page is
                    // brought in; zero or negative goes back one page.
                    if (_startPosition.x - _screensContainer.localPosition.x > 0f)
                    {
                        NextScreen();
                    }
                    else
                    {
                        PreviousScreen();
                    }
                }
            }
        }

        public Sprite[] allImages;
        public GameObject tableShadows;
        
        public float scrollStepFloat;
        float iPageWidth;
        float iPageWidth2;
        float iHalfPage;
        float iHalfWidthContainer;
        Vector3 _vecMiddle;
        int _iActualChild;
        int _iNextIdx;
        int _iPreviousIdx;
        int backupIdx;
        float diffX1;
        float diffX2;
        float diffX3;
        float tmpPosX;
        float tmpScale;

        float fRealMiddlePosY;
        float fTextureHeight;
        float fShadowTextureH;

        /// <summary>
        /// Loops over tmpImages, tmpPages, Globals.loadedImages and the shadow children use this
        /// count, so each needs at least 13 entries; index arrSize - 1 is the last page.
        /// </summary>
        static int arrSize = 13;
        static Image[] tmpImages = new Image[arrSize];
        GameObject[] tmpPages = new GameObject[arrSize];

        static float _fMinScale = .4f;
        static float _fMaxScale = .8f;

        /// <summary>
        /// Scale range added on top of the minimum, so scales run from 0.4 at the edge to 0.8 at
        /// the centre.
        /// </summary>
        static float _fScaleDiff = (_fMaxScale - _fMinScale);
        Vector3 vecMinScale = new Vector3(_fMinScale, _fMinScale, _fMinScale);
        Vector3 vecMaxScale = new Vector3(_fMaxScale, _fMaxScale, _fMaxScale);
        Vector3 vecMidScale = new Vector3(_fScaleDiff, _fScaleDiff, _fScaleDiff);
        /// <summary>
        /// Overshoot target of 0.9 for the bounce played when a page settles.
        /// </summary>
        Vector3 vecBouncMax = new Vector3(_fMaxScale + .1f, _fMaxScale + .1f, _fMaxScale + .1f);
        /// <summary>
        /// Horizontal speed used by canEnable and by the slow-down check that triggers snapping.
        /// </summary>
        float trashold = 150f;

        public Image btn1, btn2, btn3;
        public Sprite sprActive, sprPassive;
        public Canvas canvas;
        public SceneLoader sl;
        bool bStartingGame;

        /// <summary>
        /// Give all three buttons the active sprite; disableButtons below gives them the passive
        /// one.
        /// </summary>
        void enableButtons()
        {
            btn1.sprite = this.sprActive;
            btn2.sprite = this.sprActive;
            btn3.sprite = this.sprActive;
        }

        void disableButtons()
        {
            btn1.sprite = this.sprPassive;
            btn2.sprite = this.sprPassive;
            btn3.sprite = this.sprPassive;
        }

        private void Start()
        {
            ReloadScroll();
        }

        public void ReloadScroll()
        {
            // Must be read before UpdateLayout, because DistributePages sizes and spaces the pages
            // from this rectangle.
            panelDimensions = gameObject.GetComponent<RectTransform>().rect;
            // Clears the flag set by click, so taps are accepted again.
            bStartingGame = false;

            _isVertical = false;
            _childAnchorPoint = new Vector2(0f, .5f);
            _currentPage = Globals.iActualPage;

            // tmpImages was filled by DistributePages during OnEnable, which Unity runs before
            // Start. The last page stores null instead of a second-child sprite.
            if (CurrentPage != arrSize - 1)
            {
                Globals.sprSelectedImage = tmpImages[CurrentPage].gameObject.transform.GetChild(1).GetComponent<Image>().sprite;
            }
            else
            {
                Globals.sprSelectedImage = null;
            }
            for (int i = 0; i < arrSize; i++)
            {
                tmpImages[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = Globals.loadedImages[i];
                
            }

            // Carga la imagen principal
            Globals.mainImage = allImages[CurrentPage];
            // The main picture's texture is overwritten pixel by pixel with the page's loaded
            // copy, and Apply uploads the change.
            Globals.mainImage.texture.SetPixels(tmpImages[CurrentPage].gameObject.transform.GetChild(0).GetComponent<Image>().sprite.texture.GetPixels());
            Globals.mainImage.texture.Apply();

            UpdateLayout();
            _vecMiddle = gameObject.GetComponent<RectTransform>().position;

            iPageWidth = Screen.width;
            iPageWidth2 = iPageWidth / 2;

            // Vertical distance from the shadow row to this carousel, used as the base height for
            // placing shadows.
            fRealMiddlePosY = Mathf.Abs(tableShadows.transform.localPosition.y) + Mathf.Abs(this.transform.localPosition.y);

            fTextureHeight = tmpImages[0].gameObject.transform.GetChild(0).GetComponent<Image>().sprite.texture.height;
            fShadowTextureH = tableShadows.transform.GetChild(0).GetComponent<Image>().mainTexture.height;

            _iLastPage = CurrentPage;
            for (int i = 0; i < arrSize; i++)
            {
                tmpPages[i] = _screensContainer.GetChild(i).gameObject;
                // The current page starts at full scale and all others at minimum, matching what
                // Update would compute once the row is centred.
                tmpPages[i].transform.GetChild(0).gameObject.transform.localScale = (_currentPage == i) ? vecMaxScale : vecMinScale;

                // Shadows are placed only for the current page and its two neighbours. For page 5
                // that means indices 4 to 6.
                if (i >= CurrentPage - 1 && i <= CurrentPage + 1)
                {
                    
                    float tmpScale = (tmpImages[i].transform.localScale.x) * 1.25f;

                    tableShadows.transform.GetChild(i).GetComponent<Image>().transform.localScale = tmpImages[i].transform.localScale * 1.25f;
                    float fTmpTexturePosY = (fTextureHeight * tmpImages[i].transform.localScale.x) / 2;
                    // Shadow y is the base height minus half the scaled picture height minus four
                    // thirds of the shadow height at 1.25 times the page scale. With scale 0.8,
                    // the shadow scale is 1.0, so a 90-unit shadow lowers it by 120.
                    tableShadows.transform.GetChild(i).GetComponent<Image>().transform.localPosition = new Vector3(tmpPages[i].transform.position.x, fRealMiddlePosY - fTmpTexturePosY - 4 * ((fShadowTextureH * tmpScale) / 3), 0);
                }
            }
        }


        // Listener para las páginas
        public void click(int id)
        {

            // Once a game start has begun, taps are ignored until ReloadScroll clears
            // bStartingGame.
            if (!bStartingGame)
            {
                // Comprueba si tiene que cargar algo o scrollear
                if (id == _currentPage)
                {
                    if (canEnable())
                    {
                        // Even when canEnable allows it, the game only starts if the horizontal
                        // speed is at most 0.1, so a tap during a coast does not launch it.
                        if (Mathf.Abs(_scroll_rect.velocity.x) <= .1f)
                        {
                            if (CurrentPage != arrSize - 1)
                            {
                                Globals.sprSelectedImage = tmpImages[CurrentPage].gameObject.transform.GetChild(1).GetComponent<Image>().sprite;
                            }
                            else
                            {
                                Globals.sprSelectedImage = null;
                            }

                            // Carga la imagen principal
                            Globals.mainImage = allImages[CurrentPage];
                            Globals.mainImage.texture.SetPixels(tmpImages[CurrentPage].gameObject.transform.GetChild(0).GetComponent<Image>().sprite.texture.GetPixels());
                            Globals.mainImage.texture.Apply();

                            // The elastic tween runs for 0.6 seconds, and callGame runs only after
                            // it finishes.
                            LeanTween.scale(tmpImages[CurrentPage].gameObject, new Vector2(.85f, .85f), .6f).setEase(LeanTweenType.easeOutElastic).setOnComplete(callGame);
                            Globals.iSelectedImage = id;
                            // The sticker set for the chosen page is loaded before the scene
                            // change.
                            Globals.loadStickers(Globals.iSelectedImage);
                            bStartingGame = true;
                        }
                    }
                }
                else if (id < _currentPage)
                {
                    // Each tap on another page moves one step toward it, whatever the distance.
                    scrollLeft();
                }
                else
                {
                    scrollRight();
                }
            }
        }

        public void callGame()
        {
            
            Globals.iSelectedItemIdx = 3;
            sl.loadNextScene();
        }

        // Scales up or down the tabs depending on the position
        void Update()
        {
            // A page change resets the bounce count and timer before the bounce logic below runs.
            changeMainImage();

            // The bounce starts once per settle; _bLock holds off repeats for 5 seconds, after
            // which a still-settled page bounces again.
            if (_settled && !_bLock)
            {
                fTimer = 0;
                _bLock = true;
                LeanTween.scale(tmpImages[CurrentPage].gameObject, vecBouncMax, .3f).setOnComplete(scaleDown);
            }

            if (_bLock)
            {
                fTimer += Time.deltaTime;
                if (fTimer > 5)
                {
                    _bLock = false;
                }
            }

            if (!_settled)
            {
                float x;
                for (int i = 0; i < arrSize; i++)
                {
                    // The expression reduces to the page's absolute world x, so the page at x 0 is
                    // the one treated as centred.
                    x = Mathf.Abs(iPageWidth2 - (tmpPages[i].transform.position.x + iPageWidth2));
                    if (x < Screen.width / 2)
                    {
                        
                        // Linear falloff: with a 1080-pixel screen, x 0 gives 0.8, x 270 gives 0.4
                        // + 0.5 * 0.4 = 0.6, and x near 540 approaches 0.4. Pages half a screen or
                        // more away keep their last scale.
                        tmpImages[i].transform.localScale = vecMinScale + (1 - (x * 2 / iPageWidth)) * vecMidScale;
                    }
                }
            }


            if (_lerp || _scroll_rect.velocity != Vector2.zero)
            {
                if (_lerp)
                {
                    // Moves a fraction transitionSpeed * deltaTime of the remaining distance each
                    // frame, so the motion slows near the target.
                    _screensContainer.localPosition = Vector3.Lerp(_screensContainer.localPosition, _lerp_target, transitionSpeed * Time.deltaTime);
                    if (Vector3.Distance(_screensContainer.localPosition, _lerp_target) < 0.15f)
                    {
                        // Within 0.15 units the container jumps exactly onto the target, so the
                        // lerp ends.
                        _screensContainer.localPosition = _lerp_target;
                        _lerp = false;
                        EndScreenChange();
                    }
                }

                CurrentPage = GetPageforPosition(_screensContainer.localPosition);
                // Saved globally so ReloadScroll and setCurrentPage can restore this page later.
                Globals.iActualPage = CurrentPage;

                for (int i = 0; i < arrSize; i++)
                {
                    tableShadows.transform.GetChild(i).GetComponent<Image>().transform.localScale = tmpImages[i].transform.localScale * 1.25f;
                    Vector3 tmpPos = tmpImages[i].gameObject.transform.GetChild(0).GetComponent<Image>().transform.position;
                    // Each shadow sits below its picture by half of (texture height + 475) times
                    // the page scale, converted to world units by the canvas scale.
                    tmpPos.y -= (tmpImages[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite.texture.height + 475) * tmpImages[i].transform.localScale.y / 2 * canvas.transform.localScale.y;
                    tableShadows.transform.GetChild(i).GetComponent<Image>().transform.position = tmpPos;
                }

                if (!_pointerDown){
                    if (_scroll_rect.velocity.x > .01 || _scroll_rect.velocity.x < -.01)
                    {
                        // If SwipeVelocityThreshold is above 150, these two calls together accept
                        // any speed strictly between -SwipeVelocityThreshold and
                        // SwipeVelocityThreshold.
                        if (IsRectMovingSlowerThanThreshold(trashold) ||
                        IsRectMovingSlowerThanThreshold(-trashold))
                        {
                            ScrollToClosestElement();
                        }
                    }
                        
                }
            }
            else if (!_settled && !_pointerDown && !IsRectSettledOnaPage(_screensContainer.localPosition))
            {
                ScrollToClosestElement();
            }
        }

        int bounceCnt;
        void scaleDown()
        {
            // On the third bounce the tween's completion advances to the next page; earlier
            // bounces only return to full scale.
            if (++bounceCnt >= 3)
            {
                LeanTween.scale(tmpImages[CurrentPage].gameObject, vecMaxScale, .8f).setEase(LeanTweenType.easeOutBack).setOnComplete(scrollRight);
                bounceCnt = 0;
            }
            else
            {
                LeanTween.scale(tmpImages[CurrentPage].gameObject, vecMaxScale, .8f).setEase(LeanTweenType.easeOutBack);
            }
        }

        int _iLastPage;
        void changeMainImage()
        {
            // Compares against CurrentPage but stores _currentPage, so this runs once per page
            // change.
            if (_iLastPage != CurrentPage)
            {
                _iLastPage = _currentPage;
                bounceCnt = 0;
                fTime = 0;
            }
        }

        /// <summary>
        /// Checks run in order: settled allows, holding the pointer blocks, and speed under 150
        /// allows. Otherwise only drifting back inward from the first or last page allows.
        /// </summary>
        bool canEnable()
        {
            if (_settled)
            {
                return true;
            }
            if (_pointerDown)
            {
                return false;
            }
            if (Mathf.Abs(_scroll_rect.velocity.x) < trashold)
            {
                return true;
            }
            if (_currentPage == 0)
            {
                if (_scroll_rect.velocity.x > 0)
                {
                    return true;
                }
            }
            if (_currentPage == arrSize - 1)
            {
                if (_scroll_rect.velocity.x < 0)
                {
                    return true;
                }
            }

            return false;
        }

        bool _bLock;
        float fTimer;
        float fTime;
        void updateTutorial()
        {

            // After 6 accumulated seconds this advances one page and restarts the count.
            fTime += Time.deltaTime;
            if (fTime >= 6f)
            {
                scrollRight();
                fTime = 0;
                
            }
        }

        void scrollRight() {
            _settled = false;
            _lerp = false;
            StartScreenChange();
            _startPosition = _screensContainer.localPosition;
            // Negative velocity moves the content left, bringing the next page in; scrollLeft uses
            // +2000 for the previous page. Update then snaps once the speed drops.
            _scroll_rect.velocity = new Vector3(-2000, 0, 0);
        }

        void scrollLeft()
        {
            _settled = false;
            _lerp = false;
            StartScreenChange();
            _startPosition = _screensContainer.localPosition;
            _scroll_rect.velocity = new Vector3(2000, 0, 0);
        }

        bool IsRectMovingSlowerThanThreshold(float startingSpeed)
        {
            // True when the speed lies between startingSpeed and the swipe threshold on either
            // side.
            return ((_scroll_rect.velocity.x > startingSpeed && _scroll_rect.velocity.x < SwipeVelocityThreshold) ||
                    (_scroll_rect.velocity.x < startingSpeed && _scroll_rect.velocity.x > -SwipeVelocityThreshold));
        }

        void DistributePages()
        {
            _screens = _screensContainer.childCount;
            _scroll_rect.horizontalNormalizedPosition = 0;
           
            float aspectRatio = 1.5f;
 
            
            try
            {
                // Spacing scales with how far the camera differs from 16:9; if reading the main
                // camera's aspect throws, the 1.5 default stays.
                aspectRatio = (16f / 9f) / Camera.main.aspect;
            }
            catch (System.Exception)
            {
                
                
            }
            int currentOffset = 0;
            float currentPosition = 0;
            float styleRight = 0;


            // Integer-truncated width times PageStep times the aspect factor. With width 800,
            // PageStep 1 and a 16:9 camera, pages sit at 0, 800, 1600 and so on.
            float offset = ((int)panelDimensions.width * PageStep);
            offset *= aspectRatio;
            _childSize = ((int)panelDimensions.width * PageStep) * aspectRatio;
            for (int i = 0; i < _screensContainer.transform.childCount; i++)
            {
               
                RectTransform child = _screensContainer.transform.GetChild(i).gameObject.GetComponent<RectTransform>();

                currentPosition = (currentOffset + (int)(i * offset));

                child.sizeDelta = new Vector2(panelDimensions.width, panelDimensions.height);
                child.anchoredPosition = new Vector2(currentPosition, 0f);
                child.pivot = child.anchorMax = child.anchorMin = _childAnchorPoint;

                // Caches each page's first child image for the scaling, shadow and click code; the
                // array has room for 13 pages.
                tmpImages[i] = _screensContainer.transform.GetChild(i).transform.GetChild(0).GetComponent<Image>();
            }

            styleRight = currentPosition + currentOffset * -1;
            // The last page's x becomes the container's right edge. With 13 pages 800 apart that
            // is 9600, and the half-width is 4800.
            _screensContainer.offsetMax = new Vector2(styleRight, 0f);
            iHalfWidthContainer = Mathf.Round(styleRight / 2);
        }

        public void AddChild(GameObject GO)
        {
            AddChild(GO, false);
        }

        public void AddChild(GameObject GO, bool WorldPositionStays)
        {
            // Resetting the scroll to the start before re-parenting keeps the layout from being
            // computed from a scrolled offset.
            _scroll_rect.horizontalNormalizedPosition = 0;
            GO.transform.SetParent(_screensContainer, WorldPositionStays);

            InitialiseChildObjectsFromScene();
            DistributePages();
            if (MaskArea)
            {
                UpdateVisible();
            }

            SetScrollContainerPosition();
        }

        public void RemoveChild(int index, out GameObject ChildRemoved)
        {
            RemoveChild(index, false, out ChildRemoved);
        }

        public void RemoveChild(int index, bool WorldPositionStays, out GameObject ChildRemoved)
        {
            ChildRemoved = null;

            // An out-of-range index leaves everything unchanged and reports null.
            if (index < 0 || index >= _screensContainer.childCount)
                return;

            _scroll_rect.horizontalNormalizedPosition = 0;
            
            Transform child = _screensContainer.transform.GetChild(index);
            child.SetParent(null, WorldPositionStays);
            ChildRemoved = child.gameObject;

            InitialiseChildObjectsFromScene();
            DistributePages();
            if (MaskArea)
            {
                UpdateVisible();
            }

            // The current page is clamped to the new last index so SetScrollContainerPosition
            // stays inside the container.
            if (_currentPage > _screens - 1)
            {
                CurrentPage = _screens - 1;
            }

            SetScrollContainerPosition();
        }

        public void RemoveAllChildren(out GameObject[] ChildrenRemoved)
        {
            RemoveAllChildren(false, out ChildrenRemoved);
        }

        public void RemoveAllChildren(bool WorldPositionStays, out GameObject[] ChildrenRemoved)
        {
            int childCount = _screensContainer.childCount;
            ChildrenRemoved = new GameObject[childCount];
            // Walks backwards because each SetParent(null) removes the child from the container,
            // which would shift later indices in a forward loop.
            for (int i = childCount - 1; i >= 0; i--)
            {
                ChildrenRemoved[i] = _screensContainer.GetChild(i).gameObject;
                ChildrenRemoved[i].transform.SetParent(null, WorldPositionStays);
            }

            _scroll_rect.horizontalNormalizedPosition = 0;
            CurrentPage = 0;

            InitialiseChildObjectsFromScene();
            DistributePages();
            if (MaskArea)
            {
                UpdateVisible();
            }
        }

        private void SetScrollContainerPosition()
        {
            _scrollStartPosition = _screensContainer.localPosition.x;
            // Maps the page to a 0..1 scroll value: page 6 of 13 gives 6 / 12 = 0.5.
            _scroll_rect.horizontalNormalizedPosition = (float)_currentPage / (float)(_screens - 1);
            OnCurrentScreenChange(_currentPage);
        }

        public void UpdateLayout()
        {
            _lerp = false;
            DistributePages();
            if (MaskArea)
            {
                UpdateVisible();
            }
            SetScrollContainerPosition();
            OnCurrentScreenChange(_currentPage);
        }

        void OnRectTransformDimensionsChange()
        {
            if (_childAnchorPoint != Vector2.zero)
            {
                // This means the layout has been setup
                UpdateLayout();
            }
        }

        void OnEnable()
        {
            // The first time the menu opens, each picture is copied into Globals.loadedImages.
            if (Globals.loadedImages == null) Globals.loadedImages = System.Array.ConvertAll(allImages, s => Sprite.Create(Object.Instantiate(s.texture), s.rect, new Vector2(.5f, .5f)));
            InitialiseChildObjectsFromScene();
            DistributePages();
            if (MaskArea)
            {
                UpdateVisible();
            }
            // The scroll jumps to the current page unless only a restart was asked for; a restart
            // then moves to StartingScreen.
            if (JumpOnEnable || !RestartOnEnable)
            {
                SetScrollContainerPosition();
            }
            if (RestartOnEnable)
            {
                GoToScreen(StartingScreen);
            }
        }

        // Para cuando se pulsa el botón de borrar
        public void eraseImage()
        {
            SoundManagerScript.instance.playSfxClick();
            // Every pixel of the current page that is not exactly black, alpha included, turns
            // white, which keeps the outlines.
            Color [] clrTmp = Globals.loadedImages[Globals.iActualPage].texture.GetPixels();
            for (int j = 0; j < clrTmp.Length; j++)
            {
                if (!clrTmp[j].Equals(Color.black))
                {
                    clrTmp[j] = Color.white;
                }
            }
            Globals.loadedImages[Globals.iActualPage].texture.SetPixels(clrTmp);
            Globals.loadedImages[Globals.iActualPage].texture.Apply();
            tmpImages[Globals.iActualPage].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = Globals.loadedImages[Globals.iActualPage];
            // The page's entry in allImages is replaced with the erased sprite, so a later copy
            // into the main image picks it up.
            allImages[Globals.iActualPage] = Globals.loadedImages[Globals.iActualPage];

            Globals.removeStickers(Globals.iActualPage);
        }

        public void setCurrentPage()
        {
            // Restores the saved page, relays out, then refreshes every page's sprite from
            // Globals.loadedImages.
            _currentPage = CurrentPage = Globals.iActualPage;
            UpdateLayout();
            for (int i = 0; i < arrSize; i++)
            {
                tmpImages[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = Globals.loadedImages[i];
                // Pages not yet cached by ReloadScroll are skipped when their scale is reset.
                if (tmpPages[i] != null)
                    tmpPages[i].transform.GetChild(0).gameObject.transform.localScale = (_currentPage == i) ? vecMaxScale : vecMinScale;
            }
        }
    }
}
