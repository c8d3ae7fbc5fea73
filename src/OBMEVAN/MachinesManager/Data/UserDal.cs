/*
 * Reads, counts, adds and deletes User records on a connected device through the inherited
 * m_devServer, using the same tab-separated key=value text and CRLF record separator as
 * UserAuthorizeDal. Which fields a record carries depends on m_devServer.DevInfo.device_type, and
 * under AccCommon.CodeVersion Special a hexadecimal card number is rewritten in decimal before
 * sending. List operations send in chunks of about a thousand records, return the first negative
 * device result, and turn an exception from a device call into -999. GetList also sorts the users
 * it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using OBMEVAN.Data.IDAL;
namespace OBMEVAN.MachinesManager.Data
{
    public class UserDal : BaseServer, IUser
    {

        /// <summary>
        /// Returned when a device call throws and for rejected arguments such as a null or empty
        /// list or a missing Pin.
        /// </summary>
        private int m_errorNo = -999;
        private string tableName = "User";

        public UserDal(IApplication ia) : base(ia)
        {
        }       

        /// <summary>
        /// Field order is CardNo, Pin, Name, Password, Group, Privilege, StartTime, EndTime; only
        /// EndTime ends in CRLF.
        /// </summary>
        public int Add(ObjUser model)
        {
            System.Text.StringBuilder b = new StringBuilder();
            switch (AccCommon.CodeVersion)
            {
                case CodeVersionType.Normal:
                    b.Append(string.Concat(new object[]
                    {
						"CardNo=",
                        model.CardNo,
						"\t"
                    }));
                    break;
                // Special mode reads a non-empty CardNo as hexadecimal and writes its decimal
                // value, so "1A2B" is sent as CardNo=6699; text that is not valid hex makes
                // long.Parse throw before the try block, so the caller gets the exception rather
                // than -999.
                case CodeVersionType.Special:
                    // A null or empty card number is written as an empty value.
                    if (string.IsNullOrEmpty(model.CardNo))
                    {
                        b.Append(string.Concat(new object[]
						{
							"CardNo=",
                            model.CardNo,
							"\t"
						}));
                    }
                    else
                    {
                        b.Append(string.Concat(new object[]
						{
							"CardNo=",
                            long.Parse(model.CardNo, System.Globalization.NumberStyles.HexNumber),
							"\t"
						}));
                    }
                    break;
                default:
                    b.Append(string.Concat(new object[]
					{
						"CardNo=",
                        model.CardNo,
						"\t"
					}));
                    break;
            }
            b.Append(string.Concat(new object[]
			{
				"Pin=",
                model.Pin,
				"\t"
			}));
         
            // Name is omitted for device_type 1, 2, 4 and 7 and sent for every other type.
            if (m_devServer.DevInfo.device_type != 1 && m_devServer.DevInfo.device_type != 2 && m_devServer.DevInfo.device_type != 4 && m_devServer.DevInfo.device_type != 7)
            {
                b.Append(string.Concat(new object[]
                    {
                        "Name=",
                        model.Name,
                        "\t"
                    }));
            }
            b.Append(string.Concat(new object[]
			{
				"Password=",
                model.Password,
				"\t"
			}));
            b.Append(string.Concat(new object[]
			{
				"Group=",
                model.Group,
				"\t"
			}));
            // Privilege is sent only for device_type 12, 101, 102, 103 and 1000.
            if (m_devServer.DevInfo.device_type == 12 || m_devServer.DevInfo.device_type == 101 || m_devServer.DevInfo.device_type == 102 || m_devServer.DevInfo.device_type == 103 || m_devServer.DevInfo.device_type == 1000)
            {
                b.Append(string.Concat(new object[]
				{
					"Privilege=",
                    model.Privilege,
					"\t"
				}));
            }
            b.Append(string.Concat(new object[]
			{
				"StartTime=",
                model.StartTime,
				"\t"
			}));
            b.Append(string.Concat(new object[]
			{
				"EndTime=",
                model.EndTime,
				"\r\n"
			}));

            try
            {

                return m_devServer.SetDeviceData(tableName, b.ToString(), "");

            }
            catch
            {
                return m_errorNo;

            }
        }
        /// <summary>
        /// Reverses the byte order of a 32-bit value given as decimal text on a little-endian host:
        /// "305419896" (0x12345678) becomes 0x0000000012345678, NetworkToHostOrder flips all eight
        /// bytes to 0x7856341200000000, the first eight hex digits "78563412" are kept, and
        /// "2018915346" is returned. long.Parse throws on non-numeric input.
        /// </summary>
        private static string SwapHex(string HexData)
        {
            long dwTransvalue = long.Parse(HexData);

            string _tmp = Convert.ToString(dwTransvalue, 16).ToUpper().PadLeft(8, '0');

            _tmp = IPAddress.NetworkToHostOrder(Convert.ToInt64(_tmp, 16)).ToString("X").PadLeft(8, '0').Substring(0, 8);

            dwTransvalue = Convert.ToInt64(_tmp, 16);

            return dwTransvalue.ToString();

        }



        /// <summary>
        /// Per-record order differs from the single Add: CardNo, Password, Group, StartTime,
        /// EndTime, Name, Privilege, then Pin followed by CRLF.
        /// </summary>
        public int Add(List<ObjUser> list)
        {
            if (list != null && list.Count > 0)
            {


                ObjUser m = null;
                StringBuilder b = new StringBuilder();

                for (int i = 0; i < list.Count; i++)
                {
                    m = list[i];
                    // Only Special mode converts the card number, and there an empty one becomes
                    // "CardNo=" with no value; Normal and any other mode send it as stored.
                    if (AccCommon.CodeVersion == CodeVersionType.Special)
                    {

                        if (!string.IsNullOrEmpty(m.CardNo))
                        {
                            b.Append(string.Concat(new object[]
						    {
							    "CardNo=",
                                long.Parse(m.CardNo, System.Globalization.NumberStyles.HexNumber),
							    "\t"
						    }));
                        }
                        else
                        {
                            b.Append("CardNo=" + "\t");
                        }
                    }
                    else
                    {
                        b.Append(string.Concat(new object[]
					    {
						    "CardNo=",
                            m.CardNo,
						    "\t"
					    }));
                    }
                    b.Append(string.Concat(new object[]
					{
						"Password=",
                        m.Password,
						"\t"
					}));
                    b.Append(string.Concat(new object[]
					{
						"Group=",
                        m.Group,
						"\t"
					}));
                    b.Append(string.Concat(new object[]
					{
						"StartTime=",
                        m.StartTime,
						"\t"
					}));
                    b.Append(string.Concat(new object[]
					{
						"EndTime=",
                        m.EndTime,
						"\t"
					}));
                    if (m_devServer.DevInfo.device_type != 1 && m_devServer.DevInfo.device_type != 2 && m_devServer.DevInfo.device_type != 4 && m_devServer.DevInfo.device_type != 7)
                    {
                        b.Append(string.Concat(new object[]
						{
							"Name=",
                            m.Name,
							"\t"
						}));
                    }
                    // Unlike the single-record Add, this test leaves out device_type 1000, so
                    // those devices get no Privilege field from this method.
                    if (m_devServer.DevInfo.device_type == 12 || m_devServer.DevInfo.device_type == 101 || m_devServer.DevInfo.device_type == 102 || m_devServer.DevInfo.device_type == 103)
                    {
                        b.Append(string.Concat(new object[]
						{
							"Privilege=",
                            m.Privilege,
							"\t"
						}));
                    }
                    b.Append(string.Concat(new object[]
					{
						"Pin=",
                        m.Pin,
						"\r\n"
					}));


                    // Sends after indices 1000, 2000 and so on, so the first chunk holds 1001
                    // records and later ones 1000; 1500 users go out as 1001 then 499.
                    if (i > 0 && i % 1000 == 0)
                    {
                        int ret;
                        try
                        {
                            ret = m_devServer.SetDeviceData(tableName, b.ToString(), "");
                        }
                        catch
                        {
                            return m_errorNo;
                        }

                        // A negative result stops the loop and is returned; chunks already sent
                        // are not undone here.
                        if (ret < 0)
                        {
                            return ret;
                        }
                        b = new StringBuilder();
                    }
                }
                try
                {
                    // Nothing remains when the last index triggered a send, e.g. 2001 users, and
                    // then 0 is returned.
                    if (!string.IsNullOrEmpty(b.ToString()))
                    {
                        return m_devServer.SetDeviceData(tableName, b.ToString(), "");
                    }
                    return 0;
                }
                catch
                {

                    return m_errorNo;
                }


            }
            else return m_errorNo;
        }

        /// <summary>
        /// 得到所有记录
        /// </summary>
        /// <param name="ret"></param>
        /// <returns></returns>
        public List<ObjUser> GetList(ref int ret)
        {
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// Keeps only ObjUser items from the base query and returns null when that query gave null
        /// or nothing; ret passes through to it by reference.
        /// </summary>
        public List<ObjUser> GetList(string filter, string options, ref int ret)
        {
            List<object> list = GetList(filter, options, this.tableName, ref ret);

            if (list != null && list.Count > 0)
            {
                List<ObjUser> objs = new List<ObjUser>();
                for (int i = 0; i < list.Count; i++)
                {
                    ObjUser model = list[i] as ObjUser;

                    if (model != null)
                    {
                        objs.Add(model);
                    }
                }

                // Pins are compared as strings, so Pin "10" sorts before "9"; Name and then CardNo
                // break ties.
                if (objs != null && objs.Count > 0)
                    objs = objs.OrderBy(a => a.Pin).ThenBy(b => b.Name).ThenBy(c => c.CardNo).ToList();

                return objs;
            }
            return null;
        }

        public override object GetModelEvent()
        {
            ObjUser model = new ObjUser();

            return model;
        }



        /// <summary>
        /// Device count passed back unchanged, or -999 if the call throws.
        /// </summary>
        public int GetAllCount()
        {
            try
            {
                return m_devServer.GetDeviceDataCount(tableName, "", "");

            }
            catch
            {
                return m_errorNo;
            }
        }
        public int GetAllCount(string filter, string options)
        {
            try
            {

                return m_devServer.GetDeviceDataCount(tableName, filter, options);

            }
            catch
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// Needs a model with a non-empty Pin, otherwise -999 without a device call; the delete
        /// condition is the Pin alone.
        /// </summary>
        public int Delete(ObjUser model)
        {
            if (model != null && !string.IsNullOrEmpty(model.Pin))
            {
                System.Text.StringBuilder b = new StringBuilder();

                b.Append("Pin=" + model.Pin ?? "");
                try
                {

                    return m_devServer.DeleteDeviceData(tableName, b.ToString(), "");

                }
                catch
                {
                    return m_errorNo;

                }
            }
            else
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// Skips items with a null or empty Pin; unlike UserAuthorizeDal's list Delete, a repeated
        /// Pin is sent each time.
        /// </summary>
        public int Delete(List<ObjUser> list)
        {
            if (list != null && list.Count > 0)
            {


                ObjUser o = null;
                StringBuilder b = new StringBuilder();

                for (int i = 0; i < list.Count; i++)
                {
                    o = list[i];
                    if (!string.IsNullOrEmpty(o.Pin))
                    {
                        b.Append("Pin=" + o.Pin + "\r\n");

                        // The chunk test uses the list index and runs only for queued items, so a
                        // skipped item at index 1000 delays the send until index 2000 is queued.
                        if (i > 0 && i % 1000 == 0)
                        {
                            int ret;
                            try
                            {
                                ret = m_devServer.DeleteDeviceData(tableName, b.ToString(), "");
                            }
                            catch
                            {
                                return m_errorNo;
                            }

                            if (ret < 0)
                            {
                                return ret;
                            }
                            b = new StringBuilder();
                        }
                    }
                }
                try
                {
                    // 0 when nothing remains, including a list whose Pins are all empty.
                    if (string.IsNullOrEmpty(b.ToString()))
                    {
                        return 0;
                    }
                    return m_devServer.DeleteDeviceData(tableName, b.ToString(), "");

                }
                catch
                {

                    return m_errorNo;

                }

            }
            else return m_errorNo;
        }

        /// <summary>
        /// 删除所有
        /// </summary>
        /// <returns></returns>
        public int Delete()
        {
            try
            {

                // Sends an empty condition and options; -999 if the call throws.
                return m_devServer.DeleteDeviceData(tableName, "", "");

            }
            catch
            {
                return m_errorNo;
            }
        }
    }
}
