namespace BelviFen.Entities
{
    /// <summary>
    /// A menu entry of the attendance program; MenuFlag names it (an EnumSecondMenu name).
    /// </summary>
    public class SysMenu
    {
        public string MenuFlag { get; set; }
    }
}
