/// <summary>
/// 枚举代码
/// </summary>
public enum ST_ErrorCode
{
    /// <summary>
    /// Correct is 0; new codes must be appended to keep existing values.
    /// </summary>
    Correct,
    NotOpenZKProto,
    ConnectZKProtoFailed
}
