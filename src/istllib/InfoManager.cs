/*
 * Maps each Info value to an English default message and asks LanguageSupport for the text stored
 * in the Info section under the enum member's name. When the language tree has no entry, the
 * default is added to it and returned, so the tree gathers every message that is requested.
 * Messages containing {0} are completed by callers with string.Format.
 */
namespace istllib
{
    /// <summary>
    /// None and Count have no text, and Count marks the end of LoadAll's loop, so new members must
    /// go before it.
    /// </summary>
    public enum Info
    {
        None, // 无用。
        Confirm, // 对话框标题，确认。
        Error, // 对话框标题，错误。
        ConfirmFolderAlreadyExist, // 确认安装，如果文件夹已存在。
        Adding, // 对话框和任务列表，添加项目。
        Completed, // 对话框和任务列表，完成。
        ConfirmCancel, // 取消时的确认。
        WaitForCompletion, // 不确定取消时根据状态的剩余任务提示。
        ProgramNotExit, // 程序已经运行，请先关闭。
        ConfirmUninstall, // 是否确定卸载。
        Deleting, // 对话框和任务列表，卸载中。
        UninstallingSDK, // 卸载sdk
        UninstallingFPDriver, // 卸载指纹仪驱动。
        TipToPatch, // 运行补丁时，请先关闭主程序。
        FolderNotExist, // 文件夹不存在。
        Count
    }

    public class InfoManager
    {
        public static string GetInfo(Info m)
        {
            var v = "";

            switch (m)
            {
                case Info.Confirm:
                    v = "Confirm";
                    break;
                case Info.Error:
                    v = "Error";
                    break;


                case Info.ConfirmFolderAlreadyExist:
                    v = "The folder already exists. Are you sure to install in it?";
                    break;


                case Info.Adding:
                    v = "Adding {0}...";
                    break;
                case Info.Completed:
                    v = "Completed!";
                    break;


                case Info.ConfirmCancel:
                    v = "Are you sure to cancel?";
                    break;
                case Info.WaitForCompletion:
                    v = "Please wait for operations to end.";
                    break;
                case Info.ProgramNotExit:
                    v = "{0} is running. Please close it first before continuing.";
                    break;


                case Info.ConfirmUninstall:
                    v = "Are you sure to uninstall?";
                    break;
                case Info.Deleting:
                    v = "Deleting {0}...";
                    break;
                case Info.UninstallingSDK:
                    v = "Uninstalling SDK...";
                    break;
                case Info.UninstallingFPDriver:
                    v = "Uninstalling Fingerprint Driver...";
                    break;


                case Info.TipToPatch:
                    v = "Make sure you have already closed related {0} processes.";
                    break;

                case Info.FolderNotExist:
                    v = "The folder doesn't exist!";
                    break;
            }

            // v stays empty for None, for Count and for any value outside the switch. The lookup
            // is then skipped and an empty string is returned.
            if (!string.IsNullOrWhiteSpace(v))
                v = LanguageSupport.GetValueBy("Info",m.ToString(), v);

            return v;
        }

        /// <summary>
        /// Requests every message from 1 to Count - 1 only for the side effect that GetValueBy adds
        /// missing defaults. Initialize calls it when no language file exists, so the new file gets
        /// every message.
        /// </summary>
        public static void LoadAll()
        {
            for (var i = 1; i < (int)Info.Count; i++)
            {
                GetInfo((Info) i);
            }
        }
    }
}
