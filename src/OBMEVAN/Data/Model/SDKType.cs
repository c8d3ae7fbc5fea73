namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// The SDK that drives a device: ZKFP and StandardSDK are the door controllers' (DevServer),
    /// StandaloneSDK the standalone terminals' (STDDevServer). Stored as 0..2 in Machines.DevSDKType.
    /// </summary>
    public enum SDKType
    {
        ZKFP = 0,
        StandardSDK = 1,
        StandaloneSDK = 2
    }
}
