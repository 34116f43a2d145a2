using UnityEngine;
using UnityEngine.UI;

namespace Scripts
{
    /// <summary>
    /// The notification ticker. Its Text shows Text2Display and moves speed units a frame in the
    /// runType's direction; once past the far edge it starts over from the near one.
    /// </summary>
    public class TextRunnerLoop : MonoBehaviour
    {
        public enum eRunType
        {
            ForWard,
            BackWard
        }

        public float speed;
        public eRunType runType;
        public string Text2Display;
        public Text txtContent;

        void Update()
        {
            txtContent.text = Text2Display;
            RectTransform textRect = txtContent.GetComponent<RectTransform>();
            float direction = runType == eRunType.BackWard ? -1 : 1;
            // The text has passed once no part of it is over the ticker.
            float limit = (GetComponent<RectTransform>().rect.width + textRect.rect.width) / 2;
            float x = textRect.anchoredPosition.x + direction * speed;
            if (Mathf.Abs(x) > limit)
            {
                x = -direction * limit;
            }
            textRect.anchoredPosition = new Vector2(x, textRect.anchoredPosition.y);
        }

        /// <summary>
        /// The message runs after what is already running.
        /// </summary>
        public void AddNewMessage(string message)
        {
            Text2Display = string.IsNullOrEmpty(Text2Display) ? message : Text2Display + "     " + message;
        }
    }
}
