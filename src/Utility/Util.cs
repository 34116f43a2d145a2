using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Utility
{
    public static class Util
    {
        /// <summary>
        /// An empty url or a failed load leaves the image as it was.
        /// </summary>
        public static IEnumerator LoadAvatar(Image image, string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                yield break;
            }
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                Texture2D texture = www.texture;
                image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
        }

        /// <summary>
        /// Each zone's table scene is named after the zone.
        /// </summary>
        public static void LoadTableGame(string zone)
        {
            AutoFade.LoadLevel(zone);
        }

        public static string CalculateMD5Hash(string input)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
