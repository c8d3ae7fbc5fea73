/*
 * A reader record that ties a reader number and name to a door id, with an In or Out direction;
 * Copy returns a member-wise duplicate.
 */
namespace OBMEVAN.Data.Model
{
    public class AccReader
    {
        public enum AccReaderState
        {
            In = 0,
            Out = 1
        }

        public long Id { get; set; }
        public int DoorId { get; set; }
        public int ReaderNo { get; set; }
        public string ReaderName { get; set; }
        /// <summary>
        /// An unset reader defaults to In, because In has the value 0.
        /// </summary>
        public AccReaderState ReaderState { get; set; }
        /// <summary>
        /// 浅拷贝
        /// </summary>
        /// <returns></returns>
        public AccReader Copy()
        {
            return (AccReader)this.MemberwiseClone();
        }


    }
}
