/*
 * Declares, for .NET callers, a COM interface identified by GUID whose members are reached by
 * DispId. Strings cross as BSTR, object parameters as VARIANT and Array parameters as SAFEARRAY.
 * ErrCode is the only member with a setter, and the DIC_ properties are read-only strings. Methods
 * return their results either as a value or through by-reference parameters that the component may
 * overwrite.
 */
using System;
using System.Runtime.InteropServices;



namespace ECardAPI
{
    /// <summary>
    /// With ComImport the runtime supplies no implementation and queries a COM object for this
    /// GUID, so the GUID, member order and DispIds must stay exactly as declared.
    /// </summary>
    [ComImport()]
    [Guid("95757F0B-D173-406A-8F25-14D68BB3D44C")]
    public interface _clsPublicAPI
    {
        /// <summary>
        /// Getter and setter share one DispId, as a COM property's get and put do; the setter's In
        /// attribute marshals the value only toward the component.
        /// </summary>
        int ErrCode { [DispId(0x4003059C)] get; [DispId(0x4003059C)] [param: In] set; }
        /// <summary>
        /// lMacSN is a VARIANT, so any boxed value can be passed; the BSTR result comes back as a
        /// managed string, which fits the strCmdData parameter of the send methods below.
        /// </summary>
        [DispId(0x60030616)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SyCreateBstrCommand([In, MarshalAs(UnmanagedType.Struct)] object lMacSN, [In] short iType, [In, MarshalAs(UnmanagedType.BStr)] string strCommPWD, [In, MarshalAs(UnmanagedType.BStr)] string strCmd, [In, MarshalAs(UnmanagedType.BStr)] string strFuncData);
        /// <summary>
        /// lTimeOut defaults to 2 when omitted; C# bakes the default into each call site, so
        /// changing it here reaches callers only after they recompile.
        /// </summary>
        [DispId(0x60030618)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SyGetAndSendComData([In] short ComPort, [In] int BaudRate, [In, MarshalAs(UnmanagedType.BStr)] string strCmdData, [In] int lTimeOut = 2);
        /// <summary>
        /// The last four parameters are optional; a call passing only address, port and data sends
        /// lType 1, lTimeOut 1, lRetryTimes 2 and lTimeOutClearARP true.
        /// </summary>
        [DispId(0x6003061A)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SyGetAndSendTcpDataW([In, MarshalAs(UnmanagedType.BStr)] string strIPAdd, [In] int lPort, [In, MarshalAs(UnmanagedType.BStr)] string strCmdData, [In] short lType = 1, [In] int lTimeOut = 1, [In] int lRetryTimes = 2, [In] bool lTimeOutClearARP = true);
        [DispId(0x6003061B)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SyGetAndSendUSBData([In, MarshalAs(UnmanagedType.BStr)] string strCmdData);
        /// <summary>
        /// bData is an in/out SAFEARRAY reference, so the component may replace the array itself;
        /// read the variable after the call rather than a reference saved before it.
        /// </summary>
        [DispId(0x6003061C)]
        bool SyGetUSBImage([In, MarshalAs(UnmanagedType.BStr)] string strCmdData, [In, Out] ref Array bData, [In] int lPhotoSize);
        [DispId(0x6003061D)]
        bool SyGetUDPImage([In, MarshalAs(UnmanagedType.Struct)] object lMacSN, [In] short iType, [In, MarshalAs(UnmanagedType.BStr)] string strCommPWD, [In, MarshalAs(UnmanagedType.BStr)] string strCmd, [In, MarshalAs(UnmanagedType.BStr)] string strIPAdd, [In] int lPort, [In, Out] ref Array bData, [In] int lPhotoSize, [In] short lType = 1, [In] int lTimeOut = 1, [In] int lRetryTimes = 2, [In] bool lTimeOutClearARP = true);
        /// <summary>
        /// Same parameters as SyGetUDPImage except that iType is int rather than short, which is
        /// why the two need separate members and DispIds.
        /// </summary>
        [DispId(0x6003061E)]
        bool SyGetUDPImageW([In, MarshalAs(UnmanagedType.Struct)] object lMacSN, [In] int iType, [In, MarshalAs(UnmanagedType.BStr)] string strCommPWD, [In, MarshalAs(UnmanagedType.BStr)] string strCmd, [In, MarshalAs(UnmanagedType.BStr)] string strIPAdd, [In] int lPort, [In, Out] ref Array bData, [In] int lPhotoSize, [In] short lType = 1, [In] int lTimeOut = 1, [In] int lRetryTimes = 2, [In] bool lTimeOutClearARP = true);
        /// <summary>
        /// bValToHl is an optional by-reference bool defaulting to true; being ref, the component
        /// may change the caller's variable.
        /// </summary>
        [DispId(0x60030621)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SyNumToStrHex([In, MarshalAs(UnmanagedType.Struct)] object vNum, [In] short iLen, [In, Out, Optional, DefaultParameterValue(true)] ref bool bValToHl);
        [DispId(0x60030622)]
        double SyHexToNum([In, MarshalAs(UnmanagedType.BStr)] string strHex, [In, Out, Optional, DefaultParameterValue(true)] ref bool bValToHl);
        [DispId(0x60030625)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SyStrToAscHex([In, MarshalAs(UnmanagedType.BStr)] string strStr, [In] short iLen);
        [DispId(0x6003062E)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SyGetSysTime();
        [DispId(0x6003062F)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SyGetCardNo([In] short nPhyNoType, [In, MarshalAs(UnmanagedType.BStr)] string strHex);
        [DispId(0x60030630)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SySetCardNo([In] short nPhyNoType, [In, MarshalAs(UnmanagedType.BStr)] string sCardNo, [In, Out, Optional, DefaultParameterValue(false)] ref bool bValToHl);
        [DispId(0x60030648)]
        int GetLogImageSize([In, MarshalAs(UnmanagedType.BStr)] string Ver, [In, MarshalAs(UnmanagedType.BStr)] string strRet);
        /// <summary>
        /// The five counters are in/out references; together with the bool result they are the
        /// method's only outputs.
        /// </summary>
        [DispId(0x60030655)]
        bool GetLogSaveInfo([In, MarshalAs(UnmanagedType.BStr)] string Ver, [In, MarshalAs(UnmanagedType.BStr)] string strRet, [In, Out] ref int lLogNewCount, [In, Out] ref int lLogOldCount, [In, Out] ref int lUpReadAdd, [In, Out] ref int lUpWriteAdd, [In, Out] ref int lFaceNewCount);
        /// <summary>
        /// Like GetLogSaveInfo, this fills five int counters through references and returns a bool.
        /// </summary>
        [DispId(0x60030656)]
        bool GetUserRegInfo([In, MarshalAs(UnmanagedType.BStr)] string Ver, [In, MarshalAs(UnmanagedType.BStr)] string strRet, [In, Out] ref int lUserCount, [In, Out] ref int lAdminCount, [In, Out] ref int lFpCount, [In, Out] ref int lPwdCount, [In, Out] ref int lCardCount);
        [DispId(0x60030657)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserRegFp([In, MarshalAs(UnmanagedType.BStr)] string Ver, [In, MarshalAs(UnmanagedType.BStr)] string strRet);
        /// <summary>
        /// Each DIC_ property below has only a getter with its own DispId, so callers can read
        /// these strings but never assign them.
        /// </summary>
        string DIC_SY_GET_SERCH_DEV { [DispId(0x6803060F)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_SY_GET_VER { [DispId(0x6803060E)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_SY_SET_DEV_OEM { [DispId(0x68030609)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_SY_SET_INIT_DEV { [DispId(0x68030605)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_SY_SET_DEV_TIME { [DispId(0x68030604)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_SY_GET_LOG_INDEX_INFO { [DispId(0x680305FD)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_SY_GET_LOG_COUNT_BLOCK { [DispId(0x680305FB)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_SY_GET_LOG_BLOCK_INFO { [DispId(0x680305FA)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_SY_SET_ALLLOG_FLAG { [DispId(0x680305F9)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_SY_GET_LOG_SAVE_INFO { [DispId(0x680305F6)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_FP_SET_USER_INFO { [DispId(0x680305F3)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_FP_GET_USER_INFO { [DispId(0x680305F2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_FP_SET_USER_FP { [DispId(0x680305F0)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_FP_GET_USER_FP { [DispId(0x680305EF)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_FP_DEL_USER_FP { [DispId(0x680305EE)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_FP_GET_USER_COUNT_BLOCK { [DispId(0x680305ED)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_FP_GET_USER_BLOCK_INFO { [DispId(0x680305EC)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_FP_SET_CLEAR_ADMIN { [DispId(0x680305E8)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string DIC_FP_GET_USER_REG_INFO { [DispId(0x680305E7)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
