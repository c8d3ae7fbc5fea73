/*
 * Plain data record joining a level name, door name, person name, card number and time segment
 * name under an id; it only stores values and offers a shallow Copy.
 */
namespace OBMEVAN.Data.Model
{
    public class LevelDataClass
    {
        #region 属性
        private int _id;
        private string _levelName;
        private string _doorName;
        private string _name;
        private string _cardNO;
        private string _timesegName;
        #endregion
        #region 公共属性
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string levelName
        {
            get { return _levelName; }
            set { _levelName = value; }
        }
        public string doorName
        {
            get { return _doorName; }
            set { _doorName = value; }
        }
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string cardNO
        {
            get { return _cardNO; }
            set { _cardNO = value; }
        }
        public string timesegName
        {
            get { return _timesegName; }
            set { _timesegName = value; }
        }
        #endregion
        #region 拷贝

        /// <summary>
        /// 浅拷贝
        /// </summary>
        /// <returns></returns>
        public LevelDataClass Copy()
        {
            // All fields are int or string, so this shallow copy shares no mutable state with the
            // original.
            return (LevelDataClass)this.MemberwiseClone();
        }
        #endregion
    }
}
