namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// Controller models by device_type (the number in the model's name), where the code tells them apart.
    /// </summary>
    public enum DeviceModels
    {
        OC10 = 10,
        OC30 = 30,
        OC60 = 60,
        OC80 = 80,
        OPC80 = 180
    }
}
