// Stand-in for the Swiss library's IniFile, which no registry serves here: only AppExe.
using System.Windows.Forms;

namespace Swiss
{
    public static class IniFile
    {
        // The full path of the running program's executable.
        public static string AppExe => Application.ExecutablePath;
    }
}
