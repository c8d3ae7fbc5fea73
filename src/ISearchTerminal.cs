using System.Collections.Generic;

/// <summary>
/// Searches the network at an address for terminals; each one found is returned as a ZKDeviceInfo.
/// </summary>
public interface ISearchTerminal
{
    List<object> SearchTerminal(out ST_ErrorCode st_error, string address);
}
