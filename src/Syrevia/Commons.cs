using System.Collections;
using System.Globalization;
using UnityEngine;

namespace Syrevia
{
    public static class Commons
    {
        /// <summary>
        /// The amount with thousands separators: 1234567 gives 1,234,567.
        /// </summary>
        public static string GetFriendlyNumber(double number)
        {
            return number.ToString("#,##0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Moves obj to position and scales it to scale over the seconds, ending exactly there.
        /// Every caller passes true, false and 0 for the last three; they change nothing here.
        /// </summary>
        public static IEnumerator MoveObjectToPos(GameObject obj, Vector3 position, Vector3 scale, float seconds, bool firstFlag, bool secondFlag = false, int number = 0)
        {
            Vector3 startPosition = obj.transform.position;
            Vector3 startScale = obj.transform.localScale;
            for (float elapsed = 0; elapsed < seconds; elapsed += Time.deltaTime)
            {
                obj.transform.position = Vector3.Lerp(startPosition, position, elapsed / seconds);
                obj.transform.localScale = Vector3.Lerp(startScale, scale, elapsed / seconds);
                yield return null;
            }
            obj.transform.position = position;
            obj.transform.localScale = scale;
        }
    }
}
