namespace RenveRel.GacTool.FusionNative
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM interface of an assembly being installed into the global assembly cache, as
    /// IAssemblyCache.CreateAssemblyCacheItem hands it out; nothing here calls its methods.
    /// </summary>
    [Guid("9E3AAEB4-D1CD-11D2-BAB9-00C04F8ECEAD"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IAssemblyCacheItem
    {
    }
}
