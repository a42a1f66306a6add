/*
 * Manages three copies of a settings file: a system default under a configured root, a per-user
 * copy in the roaming application-data folder, and a temporary working copy beside the per-user
 * copy. The constructor computes all three paths once. The Init methods create missing files in a
 * chain, copying the default to the user file and the user file to the temp file, so
 * InitUserXmlFile must run before InitTempXmlFile. Afterwards IsTempXmlChanged compares temp with
 * user, and UpdateUserXmlFile copies temp back. Failures show a dialog and return false, except
 * that the comparison throws and the delete fails silently.
 */
using System;

using IO = System.IO;
using Environment = System.Environment;

using ThinkBoardMenu.Properties;

namespace ThinkBoardMenu
{
    class UserXml
    {
        public string DefaultSettingXml { get; private set; }
        public string UserSettingXml { get; private set; }
        public string TempSettingXml { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserXml()
        {
            // When SETTING_XML_ROOT_PATH is empty, which is its generated default, Path.Combine
            // returns only the file name. The default file is then resolved against the current
            // directory when it is checked, and Program sets that directory to the executable
            // folder first.
            DefaultSettingXml = IO.Path.Combine(Settings.Default.SETTING_XML_ROOT_PATH, Settings.Default.DEFAULT_SETTINGXML_FILE);
            string userPath = IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Settings.Default.USER_XML_DIR);
            UserSettingXml = IO.Path.Combine(userPath, Settings.Default.DEFAULT_SETTINGXML_FILE);
            TempSettingXml = IO.Path.Combine(userPath, Settings.Default.TEMP_SETTINGXML_FILE);
        }

        /// <summary>
        /// ユーザ設定情報ファイルを初期化する。
        /// </summary>
        /// <returns>成否</returns>
        public bool InitUserXmlFile()
        {
            // An existing user file is kept untouched, so later changes to the system default
            // never reach a user who already has a copy.
            if (IO.File.Exists(UserSettingXml))
            {
                return true;
            }

            // システム既定の設定情報ファイルの存在チェック
            if (!IO.File.Exists(DefaultSettingXml))
            {
                Common.ErrorMessageShow("ユーザ設定情報ファイルの初期化に失敗しました。", "システム既定の設定情報ファイルがありません。");
                return false;
            }

            // ユーザ設定情報ファイルが存在しなければ、システム設定で上書き
            try
            {
                string xmlDir = IO.Path.GetDirectoryName(UserSettingXml);
                if (!IO.Directory.Exists(xmlDir))
                {
                    IO.Directory.CreateDirectory(xmlDir);
                }
                // There is no overwrite flag because the Exists check above leaves the target
                // absent. A file that appears in between makes Copy throw, and the catch reports
                // it.
                IO.File.Copy(DefaultSettingXml, UserSettingXml);
            }
            catch (Exception ex)
            {
                Common.ErrorMessageShow("ユーザ設定情報ファイルの初期化に失敗しました。", ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 一時設定情報ファイルを初期化する。
        /// </summary>
        /// <returns>処理結果</returns>
        public bool InitTempXmlFile()
        {
            // An existing temp file, such as one left behind when an earlier run ended before
            // deleting it, is reused as it is and not refreshed from the user file.
            if (IO.File.Exists(TempSettingXml))
            {
                return true;
            }

            // ユーザ設定情報ファイルの存在チェック
            if (!IO.File.Exists(UserSettingXml))
            {
                Common.ErrorMessageShow("設定情報ファイルの初期化に失敗しました。", "ユーザー既定の設定情報ファイルがありません。");
                return false;
            }

            // 一時設定情報ファイルが存在しなければ、ユーザ設定で上書き
            try
            {
                string xmlDir = IO.Path.GetDirectoryName(TempSettingXml);
                if (!IO.Directory.Exists(xmlDir))
                {
                    IO.Directory.CreateDirectory(xmlDir);
                }
                IO.File.Copy(UserSettingXml, TempSettingXml, true);
            }
            catch (Exception ex)
            {
                Common.ErrorMessageShow("設定情報ファイルの初期化に失敗しました。", ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 一時設定情報ファイルの内容が、ユーザ設定情報ファイルから変更されているかチェックする。
        /// </summary>
        /// <returns>チェック結果</returns>
        public bool IsTempXmlChanged()
        {
            // Byte-by-byte comparison. For user "ab" and temp "abc", the loop finds no mismatch
            // and the extra read below returns true.
            bool result = false;

            // A missing file or a read error throws to the caller instead of returning false,
            // and the streams opened so far are closed.
            IO.FileStream userStream = new IO.FileStream(UserSettingXml, IO.FileMode.Open);
            IO.FileStream tempStream = null;
            try
            {
                tempStream = new IO.FileStream(TempSettingXml, IO.FileMode.Open);
                int userData = -1;
                int tempData = -1;

                // Both streams advance in lockstep, and the first mismatch stops the loop.
                while ((userData = userStream.ReadByte()) != -1)
                {
                    tempData = tempStream.ReadByte();
                    // This is the case where temp is shorter than user: user "abc" and temp "ab"
                    // end here with true.
                    if (tempData == -1)
                    {
                        result = true;
                        break;
                    }

                    if (tempData != userData)
                    {
                        result = true;
                        break;
                    }
                }

                if (!result && tempStream.ReadByte() != -1)
                {
                    result = true;
                }
            }
            finally
            {
                userStream.Close();
                if (tempStream != null)
                {
                    tempStream.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// ユーザ設定情報ファイルを更新する。
        /// </summary>
        public bool UpdateUserXmlFile()
        {
            bool result = false;
            try
            {
                // Overwrites the user file in place. The temp file is left on disk for
                // DeleteTempXmlFile.
                IO.File.Copy(TempSettingXml, UserSettingXml, true);
                result = true;
            }
            catch (Exception ex)
            {
                Common.ErrorMessageShow("ユーザ設定情報ファイルの更新に失敗しました。", ex.Message);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 一時設定情報ファイルを削除する。
        /// </summary>
        public bool DeleteTempXmlFile()
        {
            bool result = false;

            try
            {
                // File.Delete does not throw when the file is already gone, so false here means an
                // I/O or access error. Program ignores this result.
                IO.File.Delete(TempSettingXml);
                result = true;
            }
            catch
            {
                result = false;
            }

            return result;
        }
    }
}
