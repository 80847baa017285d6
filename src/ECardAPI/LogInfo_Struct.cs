/*
 * Defines a value type whose field order, packing and string marshalling are fixed so one log
 * record can cross the COM interop boundary as a native structure. Strings travel as BSTRs, the
 * two product arrays as inline fixed-length buffers, and numeric fields in declaration order.
 */
namespace ECardAPI{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Sequential layout with Pack=4 places fields in declaration order and aligns none beyond 4
    /// bytes, so each double may start on a 4-byte boundary; reordering or inserting fields shifts
    /// every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4), TypeIdentifier("8515ad0d-7cac-401a-a606-b2ccb7196d83", "ECardAPI.LogInfo_Struct"), Guid("B7F98B9E-D0BD-4EA5-9F7E-996308427D3A")]
    public struct LogInfo_Struct
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string LogFlag;
        [MarshalAs(UnmanagedType.BStr)]
        public string UserID;
        public byte Operation;
        public byte ReadID;
        [MarshalAs(UnmanagedType.BStr)]
        public string Status;
        [MarshalAs(UnmanagedType.BStr)]
        public string CardNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string CardPhyNo;
        public double CardUseTime;
        public double SubsidyFlag;
        public byte XFType;
        public byte KQType;
        public byte MoneyType;
        public byte XFTimePart;
        public double PayMoney_P;
        public double PayMoney_G;
        public double PayMoney_B;
        public double PayMoney_I;
        public double DiscountMoney;
        public double Balance_P;
        public double Balance_G;
        public double Balance_B;
        public double Balance_I;
        public byte LogStatus;
        public byte ProductSumCount;
        /// <summary>
        /// SizeConst 5 with ByValArray embeds five elements directly in the structure rather than a
        /// pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=5, ArraySubType=(UnmanagedType)80)]
        public short[] ProductID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=5, ArraySubType=(UnmanagedType)80)]
        public byte[] ProductCount;
        public int OpterID;
        [MarshalAs(UnmanagedType.BStr)]
        public string OrderDate;
        public byte OrderData;
        public byte OrderNum;
        [MarshalAs(UnmanagedType.BStr)]
        public string TimingStart;
        [MarshalAs(UnmanagedType.BStr)]
        public string TimingEnd;
        public int RLCardUseTime;
        [MarshalAs(UnmanagedType.BStr)]
        public string TDateTime;
        public int PhotoLen;
        public Array PhotoData;
    }
}
