// Stand-in for the Unity engine (UnityEngine.UI and UI-related UnityEngine types): graphics, selectables, layout data. Not Unity's code.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }

    public class CanvasGroup : Behaviour
    {
        public bool interactable { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    /// <summary>Screen coordinates equal world coordinates in the stand-in.</summary>
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores the camera and always returns true in this stub. Unity projects the point
            // through the camera onto the rectangle's plane and can return false.
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Sliced = 1 }
        float m_fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => m_fill; set => m_fill = Mathf.Clamp01(value); }
        public Type type { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        /// <summary>interactable, and no CanvasGroup above forbids interaction.</summary>
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (var t = transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>())
                {
                    if (g.enabled && !g.interactable) return false;
                    if (g.ignoreParentGroups) return true;
                }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>Stand-in only: invokes onClick when the button is active, enabled and interactable. Returns whether it did.</summary>
        public bool Press()
        {
            if (!isActiveAndEnabled || !IsInteractable()) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        string m_text = "";
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public Text textComponent { get; set; }
        public int characterLimit { get; set; }
        /// <summary>Setting a different text invokes onValueChanged.</summary>
        public string text
        {
            get => m_text;
            set
            {
                value = value ?? "";
                if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
                if (m_text == value) return;
                m_text = value;
                if (textComponent != null) textComponent.text = value;
                onValueChanged.Invoke(value);
            }
        }
        /// <summary>
        /// Does not cut the value to characterLimit, unlike Unity, whose SetTextWithoutNotify
        /// truncates just as the text setter does.
        /// </summary>
        public void SetTextWithoutNotify(string value) { m_text = value ?? ""; if (textComponent != null) textComponent.text = m_text; }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text { get; set; }
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        int m_value;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public Text captionText { get; set; }
        /// <summary>Clamped to the options (kept as given while there are none), shown in captionText and reported.</summary>
        public int value
        {
            get => m_value;
            set
            {
                if (value == m_value) return;
                m_value = options.Count == 0 ? value : Mathf.Clamp(value, 0, options.Count - 1);
                RefreshShownValue();
                onValueChanged.Invoke(m_value);
            }
        }
        public void SetValueWithoutNotify(int input) { m_value = options.Count == 0 ? input : Mathf.Clamp(input, 0, options.Count - 1); RefreshShownValue(); }
        public void RefreshShownValue()
        {
            var opt = m_value >= 0 && m_value < options.Count ? options[m_value] : null;
            if (captionText != null) captionText.text = opt?.text ?? "";
        }
        public void AddOptions(List<string> list) { foreach (var s in list) options.Add(new OptionData(s)); RefreshShownValue(); }
    }

    public class LayoutElement : UIBehaviour
    {
        public float minWidth { get; set; } = -1f;
    }

    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
    }

}
