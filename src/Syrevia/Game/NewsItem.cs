using System;

namespace Syrevia.Game
{
    /// <summary>
    /// A news pop-up, as GET_THONG_BAO gives it; isShowed once shown this session.
    /// </summary>
    [Serializable]
    public class NewsItem
    {
        public int id;
        public string title;
        public string des;
        public string date;
        public bool isShowed;
    }
}
