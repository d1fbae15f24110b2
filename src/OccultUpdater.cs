using System;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Updater {
    class OccultUpdater {
        static void Main() {
            string ExecutingPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // When the folder's path contains "C#", files are read from and written to this fixed
            // install folder instead.
            if (ExecutingPath.Contains("C#")) ExecutingPath = @"C:\Program Files\Occult";
            Console.SetWindowSize(1, 1);
            // Gives the main program time to exit and release its files, then waits while it still runs.
            Thread.Sleep(3000);
            while (System.Diagnostics.Process.GetProcessesByName("Occult").Length > 0) Thread.Sleep(500);
            // Each file in the Updates subfolder is handled once; any name containing ".zip"
            // anywhere is left in place.
            foreach (string NewFile in Directory.GetFiles(ExecutingPath + @"\Updates")) {
                if (NewFile.Contains(".zip")) continue;
                string OldFile = ExecutingPath + @"\" + Path.GetFileName(NewFile);
                string BackupFile = ExecutingPath + @"\" + Path.GetFileName(NewFile) + ".old";
                // An update replaces the installed file only if it is over one hour newer; a
                // missing installed file reports a very early time, so it is always added.
                // Otherwise the update is deleted.
                if (File.GetLastWriteTimeUtc(NewFile) > File.GetLastWriteTimeUtc(OldFile).AddHours(1)) {
                    if (File.Exists(OldFile)) {
                        // File.Move throws when its target exists, so any earlier backup goes
                        // first.
                        if (File.Exists(BackupFile)) File.Delete(BackupFile);
                        File.Move(OldFile, BackupFile);
                    }
                    File.Move(NewFile, OldFile);
                } else File.Delete(NewFile);
            }
            // Relaunches the main program from the same folder.
            System.Diagnostics.Process.Start(ExecutingPath + @"\Occult.exe");
        }
    }
}
