// Stand-in for Unity UI Extensions' ScrollSnapBase, written from HorizontalScrollSnap's calls: the
// pages of a ScrollRect's content, page k being centred when the content stands k page sizes left
// of where it starts, and the moves between pages.
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    public class ScrollSnapBase : MonoBehaviour
    {
        protected ScrollRect _scroll_rect;
        protected RectTransform _screensContainer;
        protected Rect panelDimensions;
        protected bool _isVertical;
        protected Vector2 _childAnchorPoint;
        protected int _screens = 1;
        protected float _childSize;
        protected float _scrollStartPosition;
        protected int _currentPage;
        protected bool _settled = true;
        protected bool _lerp;
        protected Vector3 _lerp_target;
        protected bool _pointerDown;
        protected Vector3 _startPosition;

        public int StartingScreen;
        public float PageStep = 1;
        public float transitionSpeed = 7.5f;
        public bool UseFastSwipe;
        public int FastSwipeThreshold = 100;
        public int SwipeVelocityThreshold = 200;
        public RectTransform MaskArea;
        public bool JumpOnEnable;
        public bool RestartOnEnable;

        public int CurrentPage
        {
            get => _currentPage;
            set => _currentPage = value;
        }

        void Awake()
        {
            _scroll_rect = GetComponent<ScrollRect>();
            _screensContainer = _scroll_rect.content;
        }

        /// <summary>Begin-drag handler: a finger is on the carousel from here.</summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            _pointerDown = true;
            StartScreenChange();
            _startPosition = _screensContainer.localPosition;
        }

        protected void InitialiseChildObjectsFromScene() => _screens = _screensContainer.childCount;

        float PagePosition(int page) => _scrollStartPosition - page * _childSize;

        protected int GetPageforPosition(Vector3 pos)
            => Mathf.Clamp(Mathf.RoundToInt((_scrollStartPosition - pos.x) / _childSize), 0, _screens - 1);

        protected bool IsRectSettledOnaPage(Vector3 pos)
            => Mathf.Abs(PagePosition(GetPageforPosition(pos)) - pos.x) < .5f;

        /// <summary>Stops the scroll and lerps to the page nearest the content's position, or keeps
        /// to the page that a lerp under way is heading for.</summary>
        protected void ScrollToClosestElement()
        {
            _scroll_rect.velocity = Vector2.zero;
            LerpTo(GetPageforPosition(_lerp ? _lerp_target : _screensContainer.localPosition));
        }

        void LerpTo(int page)
        {
            _lerp = true;
            Vector3 p = _screensContainer.localPosition;
            _lerp_target = new Vector3(PagePosition(page), p.y, p.z);
        }

        public void NextScreen()
        {
            if (_currentPage < _screens - 1) GoToScreen(_currentPage + 1);
        }

        public void PreviousScreen()
        {
            if (_currentPage > 0) GoToScreen(_currentPage - 1);
        }

        public void GoToScreen(int screenIndex)
        {
            if (screenIndex < 0 || screenIndex >= _screens) return;
            StartScreenChange();
            LerpTo(screenIndex);
            CurrentPage = screenIndex;
        }

        protected void StartScreenChange() => _settled = false;

        protected void EndScreenChange() => _settled = true;

        protected void OnCurrentScreenChange(int currentScreen)
        {
            _currentPage = currentScreen;
            if (MaskArea) UpdateVisible();
        }

        /// <summary>Shows the pages that the mask area can reach from the current one; hides the rest.</summary>
        protected void UpdateVisible()
        {
            int reach = 1 + (int)(MaskArea.rect.width / 2 / _childSize);
            for (int i = 0; i < _screensContainer.childCount; i++)
                _screensContainer.GetChild(i).gameObject.SetActive(Mathf.Abs(i - _currentPage) <= reach);
        }
    }
}
