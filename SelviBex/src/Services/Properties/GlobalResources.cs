namespace SelviBex.Services.Properties
{
    /// <summary>
    /// The texts the start-up tasks show; each is the start of a message the task completes.
    /// </summary>
    public static class GlobalResources
    {
        public const string Checking = "Checking ";
        public const string LastModifiedDate = "'s last modified date...";
        public const string FileNotFound = "File not found:";
        public const string ERROR_GetInfoXML = "Cannot get info.xml: ";
        public const string BeginDownload = "Begin to download ";
        public const string Downloading = "Downloading... ";
        public const string InitDownloadEngine = "Initializing the download engine...";
    }
}
