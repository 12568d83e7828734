/*
 * Declares the dispatch callback interface for print progress, one call per printed page and one
 * on completion, plus delegates with matching signatures.
 */
using System;
using System.Runtime.InteropServices;

namespace LabelExpert
{
    [ComVisible(true)]
    [Guid("20540893-D8E7-4824-8DF4-8681D2380C19")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IClientEvent
    {
        [DispId(1)]
        void PagePrinted(int pageNo, string ids, bool isDemo);
        [DispId(2)]
        void PrintCompleted(bool isDemo);
    }

    public delegate void PagePrintedEventHandle(int pageNo, string ids, bool isDemo);

    public delegate void PrintCompletedEventHandle(bool isDemo);
}
