/*
 * Entry point that lets only one instance run, prepares the per-user settings file and a temporary
 * working copy, and runs an external launcher on that copy. Control goes through UserXml in a
 * fixed order: InitUserXmlFile, then InitTempXmlFile, then the launcher. After the launcher exits,
 * IsTempXmlChanged runs, then UpdateUserXmlFile if the user agrees, and finally DeleteTempXmlFile.
 * The static mutex is the only shared state, and every early return closes it and sets it to null
 * before the finally block runs.
 */
using System;
using System.Windows.Forms;

using System.Threading;
using System.Diagnostics;
using System.IO;
using IO = System.IO;

namespace ThinkBoardMenu
{
    class Program
    {
        private static Mutex mutex;

        static void Main(string[] args)
        {
            UserXml setting = new UserXml();

            try
            {
                // Mutex
                // 一度起動したら、終了するまで起動できない様にする
                mutex = new System.Threading.Mutex(false, Common.MutexName);
                // WaitOne(0) polls without blocking. False means another process holds a mutex
                // with this name, so this run explains why and quits.
                if (!mutex.WaitOne(0, false))
                {
                    string message = "";
                    // The count includes this process, so more than one match means another copy
                    // is already running. Otherwise the holder is taken to be a customization
                    // session, as the message says.
                    if (Process.GetProcessesByName("ThinkBoardMenu").Length > 1)
                    {
                        message = "既にThinkBoardメニューが起動しています。";
                    }
                    else
                    {
                        message = "ThinkBoardメニューのカスタマイズ中のため、実行できません。";
                    }
                    Common.ErrorMessageShow(message, null);
                    mutex.Close();
                    // Setting the field to null keeps the finally block from closing the mutex a
                    // second time.
                    mutex = null;
                    return;
                }

                // カレントディレクトリを EXE のパスに変更
                IO.Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

                // ユーザ設定情報ファイル情報初期化
                if (!setting.InitUserXmlFile())
                {
                    mutex.Close();
                    mutex = null;
                    return;
                }

                // 一時設定情報ファイルに、ユーザ設定情報ファイルをコピー
                if (!setting.InitTempXmlFile())
                {
                    mutex.Close();
                    mutex = null;
                    return;
                }

                // ランチャー起動
                Process process = launcherStart(setting);
                // A null process means the launcher was missing or failed to start. The temp file
                // is still deleted below.
                if (process != null)
                {
                    // メニュー実行終了待ち
                    process.WaitForExit();

                    // 一時設定情報ファイルの内容が変更されていたら、ユーザ設定情報ファイルを更新
                    if (setting.IsTempXmlChanged())
                    {
                        DialogResult ret = DialogResult.No;
                        ret = MessageBox.Show("メニューの登録内容が変更されています。\n\n保存しますか？",
                                                                Application.ProductName,
                                                                MessageBoxButtons.YesNo,
                                                                MessageBoxIcon.Information,
                                                                MessageBoxDefaultButton.Button1,
                                                                MessageBoxOptions.DefaultDesktopOnly);
                        if (ret == DialogResult.Yes)
                        {
                            setting.UpdateUserXmlFile();
                        }
                    }
                }
                // This line is reached only when nothing above threw. If the comparison or the
                // dialog throws, the catch block runs and the temp file stays on disk.
                setting.DeleteTempXmlFile();

            }
            catch (Exception ex)
            {
                Common.ErrorMessageShow("システムエラーが発生しました。", ex.Message);
            }
            finally
            {
                if (mutex != null)
                {
                    mutex.Close();
                    mutex = null;
                }
            }
        }

        /// <summary>
        /// ランチャー起動
        /// </summary>
        /// <param name="setting">システム情報</param>
        static private Process launcherStart(UserXml setting)
        {
            // The launcher path is built from the program's own folder, not from the current
            // directory.
            string cmdpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Properties.Settings.Default.LAUNCHER_EXE);
            if (!IO.File.Exists(cmdpath))
            {
                Common.ErrorMessageShow("ランチャーの起動に失敗しました。", "ランチャーが見つかりませんでした。");
                return null;
            }

            Process process = null;
            try
            {
                string option = @"/open " +
                                @" /xmlfile=""" + setting.TempSettingXml + @"""" +
                                @" /mode=EDITABLE";

                process = System.Diagnostics.Process.Start(cmdpath, option);
            }
            catch (Exception ex)
            {
                Common.ErrorMessageShow("ランチャーの起動に失敗しました。", ex.Message);
                return null;
            }

            return process;
        }
    }
}
