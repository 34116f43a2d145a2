// Stand-in for Unity's UI components (UnityEngine.UI) and events (UnityEngine.Events): the state the
// game's scripts read and write. Nothing is drawn; a tap is onClick.Invoke().
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Button : UIBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
    }

    public class Text : UIBehaviour
    {
        public string text = "";
    }

    public class Image : UIBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class InputField : UIBehaviour
    {
        public string text = "";
    }

    public class Toggle : UIBehaviour
    {
        public bool isOn;
    }

    public class ScrollRect : UIBehaviour
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped
        }

        public MovementType movementType = MovementType.Elastic;
    }
}
