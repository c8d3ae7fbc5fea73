using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Data.IDAL
{
    /// <summary>
    /// The data access of one table, as the data plug-ins register it (SqlDbDAL and OleDbDAL implement it).
    /// </summary>
    public interface IMachines
    {
        int GetMaxId();
        bool Exists(int ID);
        int MachineCount(string strWhere);
        bool Exists(string name, string filter = "");
        bool ExistsDevice(string device, string filter = "");
        bool ExistsIP(string ip, int port, string filter = "");
        bool ExistsRS485(int rs485, string filter = "");
        bool ExistsRS485(int rs485, int SerialPort, string filter = "");
        bool ExistsArea(string areaID);
        int Add(Machines model);
        bool Update(Machines model);
        bool Delete(int ID);
        bool DeleteList(string IDlist);
        Machines DataConvert(DataRow dr);
        Machines GetModel(int ID);
        DataSet GetList(string strWhere);
        void InitTable();
    }
}
