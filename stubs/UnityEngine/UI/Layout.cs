// Stand-in for Unity's UI layout pieces (ScrollRect, GridLayoutGroup, ContentSizeFitter, LayoutRebuilder,
// CanvasScaler) and UnityEngine.CanvasGroup (see README). Nothing is drawn; a ScrollRect moves its content on a
// drag (no inertia, no spring back); a ContentSizeFitter sizes its
// RectTransform to the Text on the same object, whenever that text changes or a layout is rebuilt.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IDragHandler
    {
        public bool horizontal = true, vertical = true;
        public RectTransform content;
        // a drag moves the content with the pointer, on the axes that scroll
        public void OnDrag(PointerEventData eventData)
        {
            if (content) content.localPosition += new Vector3(horizontal ? eventData.delta.x : 0, vertical ? eventData.delta.y : 0, 0);
        }
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Constraint constraint;
        public int constraintCount = 2;
    }

    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight;
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        // A fitter is put on a prefab to fit something: both axes fit unless a view says otherwise.
        public FitMode horizontalFit = FitMode.PreferredSize, verticalFit = FitMode.PreferredSize;
        public void SetLayoutHorizontal() { SetAxis(0); }
        public void SetLayoutVertical() { SetAxis(1); }
        void SetAxis(int axis)
        {
            var text = gameObject.GetComponents<Text>();
            var rt = transform as RectTransform;
            if (text.Length == 0 || !rt || (axis == 0 ? horizontalFit : verticalFit) == FitMode.Unconstrained) return;
            var size = rt.sizeDelta;
            if (axis == 0) size.x = text[0].preferredWidth; else size.y = text[0].preferredHeight;
            rt.sizeDelta = size;
        }
        internal static void Fit(GameObject go)
        {
            if (go == null) return;
            foreach (var f in go.GetComponents<ContentSizeFitter>()) { f.SetLayoutHorizontal(); f.SetLayoutVertical(); }
        }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            foreach (var f in layoutRoot.GetComponentsInChildren<ContentSizeFitter>(true)) { f.SetLayoutHorizontal(); f.SetLayoutVertical(); }
        }
    }
}
