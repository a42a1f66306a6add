/*
 * Holds shared constants, including the name of the cross-process mutex that Program takes, and a
 * helper that shows an error dialog built from a short outline and an optional detail.
 */
using System;
using System.Windows.Forms;

namespace ThinkBoardMenu
{
    class Common
    {
        public const string ProductTypeTeacher = "LSST";
        public const string ProductTypeStudent = "LSSS";
        public const string MutexName = "Beltaro_ThinkBoardMenu";


        public static DialogResult ErrorMessageShow(string outline, string detail)
        {
            char[] trimChar = { '\n' };
            // Trailing newlines are trimmed so the outline and the detail join with exactly one
            // blank line: outline "A\n" with detail "B\n" gives "A\n\n詳細:B".
            string message = outline.TrimEnd(trimChar);
            if (!string.IsNullOrEmpty(detail))
            {
                message += "\n\n";
                message += "詳細:" + detail.TrimEnd(trimChar);
            }

            DialogResult ret = MessageBox.Show(message, Application.ProductName,
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Error);
            return ret;
        }
    }
}
