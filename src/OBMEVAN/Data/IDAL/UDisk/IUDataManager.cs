/*
 * Declares how the data in a device's U-disk files is turned into model lists and back.
 * InitializeFiles takes a directory and a device. The Import methods, apart from
 * ImportTransaction, take no path, so the files they read come from whatever state the
 * implementation holds. Every Export takes a list, a target directory and the device, and each
 * method returns an int. Fingerprint, finger vein and face data each have two export forms: one
 * for the table's own model, and one for the shared BioTemplate.
 */
using System.Collections.Generic;
using System.IO;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.UDisk
{
    /// <summary>
    /// The files a device reads from and writes to a U-disk (PullUDiskDal for the door
    /// controllers, StdUDiskDal for the standalone terminals).
    /// </summary>
    public interface IUDataManager
    {
        bool InitializeFiles(DirectoryInfo dir, Machines Machine);
        /// <summary>
        /// The defaults are a PinWidth of 9 and IsTFT false; Machines carries PinWidth and
        /// IsTFTMachine under the same names.
        /// </summary>
        int ImportUserInfo(out List<UserInfo> lstUserInfo, int PinWidth = 9, bool IsTFT = false);
        /// <summary>
        /// The caller gives the FpVersion; ImportBioTemplate below chooses the kind with a
        /// BioTemplateType instead.
        /// </summary>
        int ImportFingerPrint(int FpVersion, out List<Template> lstTemplate);
        int ImportFingerVein(out List<FingerVein> lstFingerVein);
        int ImportBioTemplate(BioTemplateType bioTemplateType, out List<BioTemplate> lstFingerVein);
        int ImportFaceTemplate(out List<FaceTemp> lstFaceTemp);
        /// <summary>
        /// The only import that is handed its own file path, and it also takes the device.
        /// </summary>
        int ImportTransaction(string FullFileName, out List<ObjTransAction> lstTransaction, Machines Machine);
        /// <summary>
        /// dicUserId_TimeSeg supplies an AccTimeseg per int key. useDefaultTZ is optional and
        /// defaults to false.
        /// </summary>
        int ExportUserInfo(List<UserInfo> lstUserInfo, DirectoryInfo dir, Machines Machine, Dictionary<int, AccTimeseg> dicUserId_TimeSeg, bool useDefaultTZ = false);
        int ExportFingerPrint(List<Template> lstFPTemplate, DirectoryInfo dir, Machines Machine);
        int ExportFingerPrintTemplate(List<BioTemplate> lstFPTemplate, DirectoryInfo dir, Machines Machine);
        int ExportFingerVein(List<FingerVein> lstFVTemplate, DirectoryInfo dir, Machines Machine);
        int ExportFingerVeinTemplate(List<BioTemplate> lstFVTemplate, DirectoryInfo dir, Machines Machine);
        int ExportFaceTemplate(List<FaceTemp> lstFaceTemplate, DirectoryInfo dir, Machines Machine);
        /// <summary>
        /// This overload differs from the one above only in its list type: BioTemplate here,
        /// FaceTemp there.
        /// </summary>
        int ExportFaceTemplate(List<BioTemplate> lstFaceTemplate, DirectoryInfo dir, Machines Machine);
        int ExportAuthorize(List<ObjUserAuthorize> lstUserAuthorize, DirectoryInfo dir, Machines Machine);
        int ExportTimeZone(List<AccTimeseg> lstTimeZone, DirectoryInfo dir, Machines Machine);
        int ExportHoliday(List<AccHolidays> lstHoliday, DirectoryInfo dir, Machines Machine);
        int ExportFirstCard(List<ObjFirstCard> lstFirstCard, DirectoryInfo dir, Machines Machine);
        /// <summary>
        /// The general BioTemplate export; bioTemplateType selects the kind instead of the method
        /// name.
        /// </summary>
        int ExportBioTemplateData(List<BioTemplate> lstFPTemplate, BioTemplateType bioTemplateType, DirectoryInfo dir, Machines Machine);
        int ExportMultiCard(List<ObjMultimCard> lstMultimCard, DirectoryInfo dir, Machines Machine);
        int ExportInOutFun(List<ObjInOutFun> lstInOutFun, DirectoryInfo dir, Machines Machine);
    }
}
