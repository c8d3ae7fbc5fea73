/*
 * Reads, counts, adds and deletes UserAuthorize records on a connected device through the
 * m_devServer object inherited from BaseServer. Writes encode each record as tab-separated
 * key=value fields, join records with CRLF, and pass the text to SetDeviceData or DeleteDeviceData
 * under the UserAuthorize table name. List operations send their text in chunks of about a
 * thousand records and stop at the first negative result. In this class every m_devServer call is
 * wrapped so an exception becomes -999, while other results are passed back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using OBMEVAN.Data.IDAL;
namespace OBMEVAN.MachinesManager.Data
{
    public class UserAuthorizeDal : BaseServer,IUserAuthorize
    {

        /// <summary>
        /// Returned when a device call throws, and for rejected arguments such as a null or empty
        /// list.
        /// </summary>
        private int m_errorNo = -999;
        /// <summary>
        /// Table name passed to every device call here and to the base-class query in GetList.
        /// </summary>
        private string tableName = "UserAuthorize";

        public UserAuthorizeDal(IApplication ia) : base(ia)
        {
        }

        #region IUserAuthorize 成员

        /// <summary>
        /// Builds one record like
        /// AuthorizeDoorId=1&lt;TAB&gt;AuthorizeTimezoneId=1&lt;TAB&gt;Pin=5, with no trailing
        /// CRLF, and writes it in one SetDeviceData call.
        /// </summary>
        public int Add(ObjUserAuthorize model)
        {
            System.Text.StringBuilder b = new StringBuilder();
            b.Append(string.Concat(new object[]
            {
                "AuthorizeDoorId=",
                model.AuthorizeDoorId,
                "\t"
            }));
            b.Append(string.Concat(new object[]
			{
				"AuthorizeTimezoneId=",
                model.AuthorizeTimezoneId,
				"\t"
			}));
            // A null Pin yields the field text "Pin=" with an empty value.
            b.Append("Pin=" + model.Pin ?? "");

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
        /// Returns -999 for a null or empty list; otherwise the result of the last device call, or
        /// 0 when nothing is left after the final chunk.
        /// </summary>
        public int Add(List<ObjUserAuthorize> list)
        {
            if (list != null && list.Count > 0)
            {


                ObjUserAuthorize m = null;
                StringBuilder b = new StringBuilder();

                for (int i = 0; i < list.Count; i++)
                {
                    m = list[i];
                    b.Append(string.Concat(new object[]
					{
						"AuthorizeDoorId=",
                        m.AuthorizeDoorId,
						"\t"
					}));
                    b.Append(string.Concat(new object[]
					{
						"AuthorizeTimezoneId=",
                        m.AuthorizeTimezoneId,
						"\t"
					}));
                    b.Append("Pin=" + m.Pin + "\r\n");


                    // Sends once the record at index 1000, 2000 and so on is appended, so the
                    // first chunk holds 1001 records and later ones 1000; 2500 items go out as
                    // 1001, 1000 and 499.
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

                        // A negative result ends the loop and is returned as is; chunks already
                        // sent are not undone by this method.
                        if (ret < 0)
                        {
                            return ret;
                        }
                        b = new StringBuilder();
                    }

                }
                try
                {
                    // The buffer is empty when the last index triggered a send, e.g. 1001 or 2001
                    // items, and then 0 is returned with no further call.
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
            else
                return m_errorNo;
        }

        public List<ObjUserAuthorize> GetList(ref int ret)
        {
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// Keeps only ObjUserAuthorize items from the base query, so it can return an empty list;
        /// returns null when that query gave null or nothing, and ret passes through to it by
        /// reference.
        /// </summary>
        public List<ObjUserAuthorize> GetList(string filter, string options, ref int ret)
        {
            List<object> list = GetList(filter, options, this.tableName, ref ret);

            if (list != null && list.Count > 0)
            {
                List<ObjUserAuthorize> objs = new List<ObjUserAuthorize>();
                for (int i = 0; i < list.Count; i++)
                {
                    ObjUserAuthorize model = list[i] as ObjUserAuthorize;

                    if (model != null)
                    {
                        objs.Add(model);
                    }

                }

                return objs;
            }
            return null;
        }

        public override object GetModelEvent()
        {
            ObjUserAuthorize model = new ObjUserAuthorize();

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
        /// The delete condition names only the Pin, not the door or timezone; a null model returns
        /// -999 without a device call.
        /// </summary>
        public int Delete(ObjUserAuthorize model)
        {
            if (model != null)
            {
                System.Text.StringBuilder b = new StringBuilder();

                b.Append("Pin=" + model.Pin??"");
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
        /// Unlike Add, skips items whose Pin is null, empty or already queued, tracking seen Pins
        /// in delList so each Pin is sent at most once.
        /// </summary>
        public int Delete(List<ObjUserAuthorize> list)
        {
            if (list != null && list.Count > 0)
            {


                ObjUserAuthorize o = null;
                StringBuilder b = new StringBuilder();
                List<string> delList = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    o = list[i];
                    if (!string.IsNullOrEmpty(o.Pin) && !delList.Contains(o.Pin))
                    {
                        b.Append("Pin=" + o.Pin + "\r\n");
                        delList.Add(o.Pin);

                        // The chunk test uses the list index and runs only for queued items, so
                        // skips shift chunk sizes: if index 1000 is a duplicate, nothing is sent
                        // until index 2000 is queued.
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
                    // 0 is returned when nothing remains, including when every item was skipped.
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

                return m_devServer.DeleteDeviceData(tableName, "", "");

            }
            catch
            {
                return m_errorNo;
            }
        }

        #endregion
    }
}
