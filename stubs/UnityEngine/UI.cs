// Stand-in for the Unity engine's UI (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems):
// the canvas and its scaler, images, texts, the scroll rect and drag events.
using System;

namespace UnityEngine
{
    /// <summary>At the root it stands at the screen centre and scales its children by scaleFactor.</summary>
    public class Canvas : Component
    {
        /// <summary>From the CanvasScaler: screen over reference resolution, width and height mixed
        /// in log space by matchWidthOrHeight; 1 without a scaler.</summary>
        public float scaleFactor
        {
            get
            {
                UI.CanvasScaler s = GetComponent<UI.CanvasScaler>();
                if (s == null) return 1f;
                double w = Math.Log(Screen.width / s.referenceResolution.x, 2);
                double h = Math.Log(Screen.height / s.referenceResolution.y, 2);
                return (float)Math.Pow(2, w + (h - w) * s.matchWidthOrHeight);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : Component
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;

        public RectTransform rectTransform => GetComponent<RectTransform>();
        public Texture mainTexture => sprite == null ? null : sprite.texture;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
    }

    /// <summary>Its content moves by velocity each frame; the velocity dies away and stops at the ends.</summary>
    public class ScrollRect : Component
    {
        public RectTransform content;
        public bool horizontal = true;
        public Vector2 velocity;
        public float decelerationRate = 0.135f;

        Rect view => ((RectTransform)content.parent).rect;
        float contentLeft => content.localPosition.x + content.rect.x;

        /// <summary>0 puts the content's left edge on the view's, 1 its right edge on the view's;
        /// the content moves only by more than a hundredth, so a value that is not a number leaves it.</summary>
        public float horizontalNormalizedPosition
        {
            set
            {
                Rect v = view;
                float target = v.x - value * (content.rect.width - v.width);
                if (Mathf.Abs(target - contentLeft) > 0.01f)
                    content.localPosition = content.localPosition + new Vector3(target - contentLeft, 0);
            }
        }

        void LateUpdate()
        {
            if (!horizontal || velocity.x == 0f) return;
            content.localPosition = content.localPosition + new Vector3(velocity.x * Time.deltaTime, 0);
            velocity.x *= Mathf.Pow(decelerationRate, Time.deltaTime);
            if (Mathf.Abs(velocity.x) < 1f) velocity.x = 0;
            Rect v = view;
            float farthest = v.x - (content.rect.width - v.width);
            if (contentLeft > v.x || contentLeft < farthest)
            {
                float edge = contentLeft > v.x ? v.x : farthest;
                content.localPosition = content.localPosition + new Vector3(edge - contentLeft, 0);
                velocity = Vector2.zero;
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
