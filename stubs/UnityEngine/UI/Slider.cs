// Stand-in for the Unity engine: Slider (value clamped to min/max, whole numbers, onValueChanged, drag
// to the pointer) and Scrollbar (value 0..1 in steps, size). The fill and handle rects follow the value.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    internal static class UIAxis
    {
        internal static float Get(Vector2 v, int axis) => axis == 0 ? v.x : v.y;
        internal static Vector2 Set(Vector2 v, int axis, float value) => axis == 0 ? new Vector2(value, v.y) : new Vector2(v.x, value);
        internal static float InverseLerp(float a, float b, float value) => a != b ? Mathf.Clamp01((value - a) / (b - a)) : 0f;
        internal static float Round(float f) => (float)Math.Round(f);

        // The pointer's position in the rect as a 0..1 fraction along the axis.
        internal static bool PointerFraction(RectTransform rect, PointerEventData eventData, Camera cam, Vector2 offset, int axis, out float fraction)
        {
            fraction = 0f;
            if (rect == null || !RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, eventData.position, cam, out Vector2 local)) return false;
            Rect r = rect.rect;
            float size = Get(r.size, axis);
            if (size <= 0f) return false;
            fraction = Mathf.Clamp01((Get(local - offset, axis) - Get(r.position, axis)) / size);
            return true;
        }
    }

    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction { LeftToRight = 0, RightToLeft = 1, BottomToTop = 2, TopToBottom = 3 }
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] private RectTransform m_FillRect;
        [SerializeField] private RectTransform m_HandleRect;
        [SerializeField] private Direction m_Direction = Direction.LeftToRight;
        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private bool m_WholeNumbers;
        [SerializeField] protected float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();
        private Vector2 m_Offset = Vector2.zero;

        public RectTransform fillRect { get => m_FillRect; set { m_FillRect = value; UpdateVisuals(); } }
        public RectTransform handleRect { get => m_HandleRect; set { m_HandleRect = value; UpdateVisuals(); } }
        public Direction direction { get => m_Direction; set { m_Direction = value; UpdateVisuals(); } }
        public float minValue { get => m_MinValue; set { if (m_MinValue != value) { m_MinValue = value; Set(m_Value); UpdateVisuals(); } } }
        public float maxValue { get => m_MaxValue; set { if (m_MaxValue != value) { m_MaxValue = value; Set(m_Value); UpdateVisuals(); } } }
        public bool wholeNumbers { get => m_WholeNumbers; set { if (m_WholeNumbers != value) { m_WholeNumbers = value; Set(m_Value); UpdateVisuals(); } } }
        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        public virtual float value
        {
            get => wholeNumbers ? UIAxis.Round(m_Value) : m_Value;
            set => Set(value);
        }
        public float normalizedValue
        {
            // Unlike Unity, which treats nearly equal limits as equal through Mathf.Approximately,
            // only exactly equal limits give 0 here; limits a tiny rounding error apart go through
            // InverseLerp instead.
            get => minValue == maxValue ? 0f : UIAxis.InverseLerp(minValue, maxValue, value);
            set => this.value = minValue + (maxValue - minValue) * Mathf.Clamp01(value);
        }
        public virtual void SetValueWithoutNotify(float input) => Set(input, false);

        private int axis => m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft ? 0 : 1;
        private bool reverseValue => m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom;

        protected override void OnEnable()
        {
            base.OnEnable();
            Set(m_Value, false);
            UpdateVisuals();
        }

        private float ClampValue(float input)
        {
            float v = Mathf.Clamp(input, minValue, maxValue);
            return wholeNumbers ? UIAxis.Round(v) : v;
        }

        protected void Set(float input) => Set(input, true);
        protected virtual void Set(float input, bool sendCallback)
        {
            float newValue = ClampValue(input);
            if (m_Value == newValue) return;
            m_Value = newValue;
            UpdateVisuals();
            if (sendCallback) m_OnValueChanged.Invoke(newValue);
        }

        public void SetDirection(Direction direction, bool includeRectLayouts)
        {
            int oldAxis = axis;
            bool oldReverse = reverseValue;
            this.direction = direction;
            if (!includeRectLayouts) return;
            if (axis != oldAxis) RectTransformUtility.FlipLayoutAxes(transform as RectTransform, true, true);
            if (reverseValue != oldReverse) RectTransformUtility.FlipLayoutOnAxis(transform as RectTransform, axis, true, true);
        }

        // The fill stretches from the start to the value; the handle sits at the value.
        private void UpdateVisuals()
        {
            float nv = normalizedValue;
            if (m_FillRect != null)
            {
                Vector2 min = Vector2.zero, max = Vector2.one;
                // The fill is always sized by its anchors in this stub, whereas Unity sets
                // fillAmount instead when the fill rect carries an Image of the Filled type.
                if (reverseValue) min = UIAxis.Set(min, axis, 1 - nv); else max = UIAxis.Set(max, axis, nv);
                m_FillRect.anchorMin = min;
                m_FillRect.anchorMax = max;
            }
            if (m_HandleRect != null)
            {
                Vector2 min = Vector2.zero, max = Vector2.one;
                float p = reverseValue ? 1 - nv : nv;
                min = UIAxis.Set(min, axis, p);
                max = UIAxis.Set(max, axis, p);
                m_HandleRect.anchorMin = min;
                m_HandleRect.anchorMax = max;
            }
        }

        /// <summary>
        /// Unity drags only inside the parent of the handle or of the fill and ignores the pointer
        /// when neither exists; this stub falls back to the slider's own rect.
        /// </summary>
        private RectTransform ClickRect =>
            m_HandleRect != null && m_HandleRect.parent is RectTransform h ? h :
            m_FillRect != null && m_FillRect.parent is RectTransform f ? f : transform as RectTransform;

        private void UpdateDrag(PointerEventData eventData, Camera cam)
        {
            if (UIAxis.PointerFraction(ClickRect, eventData, cam, m_Offset, axis, out float val))
                normalizedValue = reverseValue ? 1f - val : val;
        }

        private bool MayDrag(PointerEventData eventData) => IsActive() && IsInteractable() && eventData.button == PointerEventData.InputButton.Left;

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (!MayDrag(eventData)) return;
            base.OnPointerDown(eventData);
            m_Offset = Vector2.zero;
            if (m_HandleRect != null && RectTransformUtility.RectangleContainsScreenPoint(m_HandleRect, eventData.position, eventData.enterEventCamera))
            {
                if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_HandleRect, eventData.position, eventData.pressEventCamera, out Vector2 localMousePos))
                    m_Offset = localMousePos;
            }
            else UpdateDrag(eventData, eventData.pressEventCamera);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!MayDrag(eventData)) return;
            UpdateDrag(eventData, eventData.pressEventCamera);
        }

        public override void OnMove(AxisEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) { base.OnMove(eventData); return; }
            float step = wholeNumbers ? 1f : (maxValue - minValue) * 0.1f;
            bool horizontal = axis == 0;
            // Unity changes the value on an arrow key only when no selectable lies in that
            // direction (FindSelectableOnLeft and the like return null) and otherwise moves the
            // selection; this stub always changes the value along the slider's own axis.
            switch (eventData.moveDir)
            {
                case MoveDirection.Left when horizontal: Set(reverseValue ? value + step : value - step); break;
                case MoveDirection.Right when horizontal: Set(reverseValue ? value - step : value + step); break;
                case MoveDirection.Up when !horizontal: Set(reverseValue ? value - step : value + step); break;
                case MoveDirection.Down when !horizontal: Set(reverseValue ? value + step : value - step); break;
                default: base.OnMove(eventData); break;
            }
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData) => eventData.useDragThreshold = false;
    }

    public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction { LeftToRight = 0, RightToLeft = 1, BottomToTop = 2, TopToBottom = 3 }
        [Serializable] public class ScrollEvent : UnityEvent<float> { }

        [SerializeField] private RectTransform m_HandleRect;
        [SerializeField] private Direction m_Direction = Direction.LeftToRight;
        [SerializeField] private float m_Value;
        [SerializeField] private float m_Size = 0.2f;
        [SerializeField] private int m_NumberOfSteps;
        [SerializeField] private ScrollEvent m_OnValueChanged = new ScrollEvent();
        private Vector2 m_Offset = Vector2.zero;

        public RectTransform handleRect { get => m_HandleRect; set { m_HandleRect = value; UpdateVisuals(); } }
        public Direction direction { get => m_Direction; set { m_Direction = value; UpdateVisuals(); } }
        public float size { get => m_Size; set { float v = Mathf.Clamp01(value); if (m_Size != v) { m_Size = v; UpdateVisuals(); } } }
        public int numberOfSteps { get => m_NumberOfSteps; set { if (m_NumberOfSteps != value) { m_NumberOfSteps = value; Set(m_Value); UpdateVisuals(); } } }
        public ScrollEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        public float value
        {
            get
            {
                float v = m_Value;
                if (m_NumberOfSteps > 1) v = UIAxis.Round(v * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                return v;
            }
            set => Set(value);
        }
        public virtual void SetValueWithoutNotify(float input) => Set(input, false);

        private int axis => m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft ? 0 : 1;
        private bool reverseValue => m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom;
        private float stepSize => m_NumberOfSteps > 1 ? 1f / (m_NumberOfSteps - 1) : 0.1f;

        protected override void OnEnable()
        {
            base.OnEnable();
            Set(m_Value, false);
            UpdateVisuals();
        }

        private void Set(float input) => Set(input, true);
        protected virtual void Set(float input, bool sendCallback)
        {
            float current = value;
            m_Value = Mathf.Clamp01(input);
            if (current == value) return;
            UpdateVisuals();
            if (sendCallback) m_OnValueChanged.Invoke(value);
        }

        // The handle covers [value * (1 - size), value * (1 - size) + size] of the track.
        private void UpdateVisuals()
        {
            if (m_HandleRect == null) return;
            Vector2 min = Vector2.zero, max = Vector2.one;
            float movement = Mathf.Clamp01(value) * (1 - size);
            if (reverseValue)
            {
                min = UIAxis.Set(min, axis, 1 - movement - size);
                max = UIAxis.Set(max, axis, 1 - movement);
            }
            else
            {
                min = UIAxis.Set(min, axis, movement);
                max = UIAxis.Set(max, axis, movement + size);
            }
            m_HandleRect.anchorMin = min;
            m_HandleRect.anchorMax = max;
        }

        private RectTransform ContainerRect => m_HandleRect != null && m_HandleRect.parent is RectTransform p ? p : transform as RectTransform;

        private void UpdateDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (!UIAxis.PointerFraction(ContainerRect, eventData, eventData.pressEventCamera, m_Offset, axis, out float f)) return;
            // The handle's own length is not part of the travel.
            float travel = 1f - size;
            // When the handle fills the whole track (size 1) this sets the value to 0, while Unity
            // leaves the value unchanged in that case.
            float v = travel <= 0f ? 0f : Mathf.Clamp01((f - size * 0.5f) / travel);
            Set(reverseValue ? 1f - v : v);
        }

        private bool MayDrag(PointerEventData eventData) => IsActive() && IsInteractable() && eventData.button == PointerEventData.InputButton.Left;

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!MayDrag(eventData) || m_HandleRect == null) return;
            m_Offset = Vector2.zero;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_HandleRect, eventData.position, eventData.pressEventCamera, out Vector2 local))
                m_Offset = local;
        }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!MayDrag(eventData)) return;
            UpdateDrag(eventData);
        }
        public override void OnPointerDown(PointerEventData eventData)
        {
            if (!MayDrag(eventData)) return;
            base.OnPointerDown(eventData);
            // A press off the handle jumps the value straight to the pointer here; Unity instead
            // starts a repeating click that pages the value toward the pointer while the button
            // stays down.
            if (m_HandleRect == null || !RectTransformUtility.RectangleContainsScreenPoint(m_HandleRect, eventData.position, eventData.enterEventCamera))
            {
                m_Offset = Vector2.zero;
                UpdateDrag(eventData);
            }
        }
        public override void OnMove(AxisEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) { base.OnMove(eventData); return; }
            bool horizontal = axis == 0;
            // As in Slider.OnMove above, arrow keys always change the value along the bar's axis
            // here, whereas Unity does so only when no selectable lies in that direction.
            switch (eventData.moveDir)
            {
                case MoveDirection.Left when horizontal: Set(reverseValue ? value + stepSize : value - stepSize); break;
                case MoveDirection.Right when horizontal: Set(reverseValue ? value - stepSize : value + stepSize); break;
                case MoveDirection.Up when !horizontal: Set(reverseValue ? value - stepSize : value + stepSize); break;
                case MoveDirection.Down when !horizontal: Set(reverseValue ? value + stepSize : value - stepSize); break;
                default: base.OnMove(eventData); break;
            }
        }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) => eventData.useDragThreshold = false;
        /// <summary>
        /// includeRectLayouts is ignored here; in Unity, as in Slider.SetDirection above, a true
        /// value also flips the rect layout when the axis or the reversal changes.
        /// </summary>
        public void SetDirection(Direction direction, bool includeRectLayouts) => this.direction = direction;
    }
}
