namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// A door (lock) of a controller, by its number.
    /// </summary>
    public enum DoorType
    {
        DoorOne = 1,
        DoorTwo = 2,
        DoorThree = 3,
        DoorFour = 4,
        Lock1 = DoorOne
    }
}
