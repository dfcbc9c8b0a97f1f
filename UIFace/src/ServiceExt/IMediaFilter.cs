/*
 * Declares a set-only contract taking a name filter and a 64-bit type mask.
 */
using System;

namespace UIFace.ServiceExt
{
    public interface IMediaFilter
    {
        string NameFilter { set; }
        UInt64 TypeMask { set; }
    }
}
