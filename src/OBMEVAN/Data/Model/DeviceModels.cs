namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// Controller models by device_type, where the code tells them apart. OPC80 is type 15, the extended
    /// device whose door settings AccDoor and DeviceParamDal both write as DoorParameters rows.
    /// </summary>
    public enum DeviceModels
    {
        OC10 = 10,
        OC30 = 30,
        OC60 = 60,
        OC80 = 80,
        OPC80 = 15
    }
}
