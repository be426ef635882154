/*
 * Provides two equality comparers for group member dialog objects, for hash-based collections or
 * LINQ calls such as Distinct. One treats members as equal when their processor names match
 * regardless of case, and the other when their PortAddress texts match. GetHashCode gives 0 for a
 * null object.
 */
using System;
using System.Collections.Generic;

namespace torneTec.PlatformObjects
{
    class MpGroupMemberDialogObjectNameComparer : IEqualityComparer<MpGroupMemberDialogObject>
    {
        #region Equals
        /// <summary>
        /// Both names are lowered with the invariant culture, so "CPU1" and "cpu1" match.
        /// GetHashCode lowers the same way, so names that are equal also hash alike.
        /// </summary>
        public bool Equals(MpGroupMemberDialogObject x, MpGroupMemberDialogObject y)
        {
            if (x.ProcessorName.ToLowerInvariant() != y.ProcessorName.ToLowerInvariant())
                return false;
            return true;
        }
        #endregion
        #region GetHashCode
        public int GetHashCode(MpGroupMemberDialogObject obj)
        {
            if (null != obj)
            {
                return obj.ProcessorName.ToLowerInvariant().GetHashCode();
            }
            return 0;
        }
        #endregion
    }

    class MpGroupMemberDialogObjectPortComparer : IEqualityComparer<MpGroupMemberDialogObject>
    {
        #region Equals
        public bool Equals(MpGroupMemberDialogObject x, MpGroupMemberDialogObject y)
        {
            // This compares the formatted PortAddress strings. Every member whose port fails the
            // rotary switch check shows the default text, so all such members count as the same
            // port.
            if (x.PortAddress != y.PortAddress)
                return false;
            return true;
        }
        #endregion
        #region GetHashCode
        public int GetHashCode(MpGroupMemberDialogObject obj)
        {
            if (null != obj)
            {
                return obj.PortAddress.GetHashCode();
            }
            return 0;
        }
        #endregion
    }
}
