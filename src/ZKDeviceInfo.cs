/*
 * Holds the identity, network and serial-link settings of one device; IP is an alias that reads
 * and writes IPAddress.
 */
using System;

public class ZKDeviceInfo
{
    public string Device { get; set; }
    public bool Presence { get; set; }
    public string Mac { get; set; }

    public string IP { get { return IPAddress; } set { IPAddress = value; } }
    public string IPAddress { get; set; }

    public int NetPort { get; set; }

    /// <summary>
    /// These backing fields start as empty strings, so NetMask, GATEIPAddress, SN and Ver read
    /// empty rather than null until set, while Mac and IPAddress start null.
    /// </summary>
    private string netMask = string.Empty;
    public string NetMask { get { return netMask; } set { netMask = value; } }
    private string gatewayAddress = String.Empty;
    public string GATEIPAddress { get { return gatewayAddress; } set { gatewayAddress = value; } }
    private string serialNumber = String.Empty;
    public string SN { get { return serialNumber; } set { serialNumber = value; } }
    public string productCode = String.Empty;
    private string firmware = String.Empty;
    public string Ver { get { return firmware; } set { firmware = value; } }

    public string ConnectionPassword { get; set; }
    public int BaudRate
    {
        get;
        set;
    }

    public int DeviceNo
    {
        get;
        set;
    }

    public int SerialPort
    {
        get;
        set;
    }

    public bool UseBatchMode
    {
        get;
        set;
    }

    /// <summary>
    /// Resets the identity and network text fields to empty and NetPort to 4370; Device, Presence,
    /// BaudRate, DeviceNo, SerialPort and UseBatchMode keep their values.
    /// </summary>
    public void Empty()
    {
        Mac = String.Empty;
        IPAddress = String.Empty;
        NetPort = 4370;
        netMask = String.Empty;
        gatewayAddress = String.Empty;
        serialNumber = String.Empty;
        productCode = String.Empty;
        firmware = String.Empty;
        ConnectionPassword = String.Empty;
    }
}
