namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// One row of a controller's reader property table.
    /// </summary>
    public class ObjReaderProperty
    {

    }
}
