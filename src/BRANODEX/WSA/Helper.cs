/*
 * Static path helpers. Two of them trim trailing segments off a DirectoryInfo's full path, and one
 * pulls the last segment out of a path string.
 */
using System.IO;

using UnityEngine;

namespace BRANODEX.WSA {
    public class Helper : MonoBehaviour {
        public static char DirectorySeparatorChar {
            get {
                return Path.DirectorySeparatorChar;
            }
        }

        public static DirectoryInfo GetPath(DirectoryInfo directoryInfo)
        {
            string path = directoryInfo.FullName;
            path.Replace('/', '\\');
            // Keeps everything before the last separator, so with '\' as separator C:\a\b\c gives
            // C:\a\b. A path with no separator makes LastIndexOf return -1, and Substring then
            // throws.
            path = path.Substring(0, path.LastIndexOf(Helper.DirectorySeparatorChar));
            return new DirectoryInfo(path);
        }

        public static DirectoryInfo GetParent(DirectoryInfo directoryInfo)
        {
            string path = directoryInfo.FullName;
            path.Replace('/', '\\');
            path = path.Substring(0, path.LastIndexOf(Helper.DirectorySeparatorChar));
            // Cuts one more segment than GetPath, so C:\a\b\c gives C:\a.
            path = path.Substring(0, path.LastIndexOf(Helper.DirectorySeparatorChar));
            return new DirectoryInfo(path);
        }

        public static string GetFileName(string path) {
            // Takes the text after whichever of '\' or '/' comes last, so a/b\c.txt gives c.txt.
            // With neither, Max is -1 and the whole string is returned.
            return path.Substring(Mathf.Max(path.LastIndexOf('\\'), path.LastIndexOf('/')) + 1);
        }
    }
}
