using System;

/// <summary>
/// The site a WST.Page belongs to: its name, the privacy data of the running site and a user tag.
/// Kept in the global namespace, where WebSiteData and Page look for it.
/// </summary>
[Serializable()]
public class Site
{
    public string Name { get; set; }
    public string Data { get; set; }
    public string Tag { get; set; }
}
