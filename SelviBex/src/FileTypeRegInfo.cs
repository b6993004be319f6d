/*
 * Holds an extension with its description, icon path and executable path as plain public fields.
 */
namespace SelviBex
{
    public class FileTypeRegInfo
    {
        public string ExtendName;
        public string Description;
        public string IcoPath;
        public string ExePath;

        public FileTypeRegInfo() { }

        public FileTypeRegInfo(string extendName) { ExtendName = extendName; }
    }
}
