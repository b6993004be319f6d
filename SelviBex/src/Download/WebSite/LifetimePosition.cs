namespace SelviBex.Download.WebSite
{
    /// <summary>
    /// Where a running page is, in run order. The values index the seven bullet images of
    /// WebSiteUtility.StatusImageList.
    /// </summary>
    public enum LifetimePosition
    {
        TaskWaiting = 0,
        TaskCreated = 1,
        BeforeSendRequestEvent = 2,
        PageDownloading = 3,
        AfterReceiveResponseEvent = 4,
        GetVerificationCode = 5,
        TaskFinished = 6
    }

    /// <summary>
    /// Run status of a site. The values are added to WebSiteDataImageStartPosition to pick one of
    /// the seven step images.
    /// </summary>
    public enum RunningStatus
    {
        Waiting = 0,
        Created = 1,
        Running = 2,
        Stopping = 3,
        Stopped = 4,
        Error = 5,
        Finished = 6
    }
}
