using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VeldeVo.Common.BmCalParm;

// The native parameter objects of this module are gone. Each one is now a block whose first word is
// a handle to its fields, held in managed memory: Serialize writes them and the wrappers' Init (and
// the getters below) read them back by name.

/// <summary>
/// 本地图元参数对象（字段保存在托管内存）
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct CPmEntParm { private IntPtr fields; }

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct CGJ_EntParm { private IntPtr fields; }

[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CLiangParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CBwcParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CPoleDerocateParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CAreaComParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CDwhEntParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CDwhFrameParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CDulijiParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CBanParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CTcqParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CGJ_MkqParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CTiaoJiParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CPoleParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CPoleCapParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CJSJParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CDwhEnt_DiffParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CRoofSubParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CGJ_PoleParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CGBanParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CFloorParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CCubeComParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CCeilingParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CQBanParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CJiaYeParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CMtjcBjm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CTiBanParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CTWindowParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CStepParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CStepExParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CSSParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CRailingBoardParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CLiangDerocateParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CGJ_DwhParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CGJ_BanKBFJParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CGJ_BanJinParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CDkwParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct CCalParmJoined { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CBuildAreaParm { private IntPtr fields; }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CSTJSJParm
{
    private IntPtr fields;
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CSimSTJSJParm { private IntPtr fields; }
}

namespace VeldeVo.Common.BmCalParm
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CPDParm { private IntPtr fields; }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CPCDiffParm { private IntPtr fields; }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct COuterWallNodeParm { private IntPtr fields; }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct COuterComParm { private IntPtr fields; }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CMtjcParm { private IntPtr fields; internal struct CXMjParm { private IntPtr fields; } }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CAreaEntParm { private IntPtr fields; internal struct CLxParm { private IntPtr fields; } }
}

internal unsafe partial class Module1
{
    internal static void* @new(ulong size)
    {
        IntPtr p = Marshal.AllocHGlobal((IntPtr)(long)size);
        for (ulong i = 0; i < size; i++) ((byte*)p)[i] = 0;
        return (void*)p;
    }

    internal static void delete(void* p, ulong size)
    {
        if (p != null) Marshal.FreeHGlobal((IntPtr)p);
    }

    /// <summary>
    /// Gives the block its (empty) field set.
    /// </summary>
    internal static T* ParmConstruct<T>(T* p) where T : unmanaged
    {
        *(IntPtr*)p = GCHandle.ToIntPtr(GCHandle.Alloc(new Dictionary<string, object>()));
        return p;
    }

    internal static void ParmDestruct(void* p)
    {
        if (p == null || *(IntPtr*)p == IntPtr.Zero) return;
        GCHandle.FromIntPtr(*(IntPtr*)p).Free();
        *(IntPtr*)p = IntPtr.Zero;
    }

    private static Dictionary<string, object> Fields(void* p)
    {
        if (p == null || *(IntPtr*)p == IntPtr.Zero) return null;
        return (Dictionary<string, object>)GCHandle.FromIntPtr(*(IntPtr*)p).Target;
    }

    /// <summary>
    /// A field not written yet reads as zero.
    /// </summary>
    internal static T ParmGet<T>(void* p, string key)
    {
        object v;
        var f = Fields(p);
        if (f == null || !f.TryGetValue(key, out v) || v == null) return default(T);
        return v is T ? (T)v : (T)Convert.ChangeType(v, typeof(T));
    }

    internal static void ParmSet(void* p, string key, object value)
    {
        var f = Fields(p);
        if (f != null) f[key] = value;
    }

    internal static CCalParmJoined* ConstructCalParmJoined(CCalParmJoined* p) => ParmConstruct(p);
    internal static void DestructCalParmJoined(CCalParmJoined* p) => ParmDestruct(p);
    internal static CRoofSubParm* ConstructRoofSubParm(CRoofSubParm* p) => ParmConstruct(p);
    internal static void DestructRoofSubParm(CRoofSubParm* p) => ParmDestruct(p);
    internal static CSTJSJParm.CSimSTJSJParm* ConstructSimSTJSJParm(CSTJSJParm.CSimSTJSJParm* p) => ParmConstruct(p);
    internal static void DestructSimSTJSJParm(CSTJSJParm.CSimSTJSJParm* p) => ParmDestruct(p);

    // Copy and destroy of the plain native values.
    internal static void CopyPoint3d(AcGePoint3d* a, AcGePoint3d* b) => *a = *b;
    internal static void CopyVector3d(AcGeVector3d* a, AcGeVector3d* b) => *a = *b;
    internal static void CopyDbPLine(PmDbPLine* a, PmDbPLine* b) => *a = *b;
    internal static void ReleaseDbPLine(PmDbPLine* a) => *a = default(PmDbPLine);
    internal static void CopyCopyableValue(ATL.CopyableValue* a, ATL.CopyableValue* b) => *a = *b;
    internal static void ReleaseCopyableValue(ATL.CopyableValue* a) => *a = default(ATL.CopyableValue);
    internal static void CopyDbHandle(CPmDbHandle* a, CPmDbHandle* b) => *a = *b;
    internal static void ReleaseDbHandle(CPmDbHandle* a) => *a = default(CPmDbHandle);

    internal static double GetGJ_StartGZ(CLiangParm* p) => Module1.ParmGet<double>(p, "gj_startgz");
    internal static double GetGL_EndGZ(CLiangParm* p) => Module1.ParmGet<double>(p, "gl_endgz");
    internal static int GetIsGLiang(CLiangParm* p) => Module1.ParmGet<int>(p, "isgliang");
    internal static double GetGongGao(CLiangParm* p) => Module1.ParmGet<double>(p, "gonggao");
    internal static int GetOutFloor(CLiangParm* p) => Module1.ParmGet<int>(p, "outfloor");
    internal static int GetIsHost(CLiangParm* p) => Module1.ParmGet<int>(p, "ishost");
    internal static double GetBulge(CLiangParm* p) => Module1.ParmGet<double>(p, "bulge");
    internal static int GetHasChangeJM(CLiangParm* p) => Module1.ParmGet<int>(p, "haschangejm");
    internal static double GetJMWidth(CLiangParm* p) => Module1.ParmGet<double>(p, "jmwidth");
    internal static double GetJMHeight(CLiangParm* p) => Module1.ParmGet<double>(p, "jmheight");
    internal static int GetNeedCalLiangBan(CLiangParm* p) => Module1.ParmGet<int>(p, "needcalliangban");
    internal static double GetLeftXTheight(CLiangParm* p) => Module1.ParmGet<double>(p, "leftxtheight");
    internal static double GetRightXTheight(CLiangParm* p) => Module1.ParmGet<double>(p, "rightxtheight");
    internal static int GetXTFS(CLiangParm* p) => Module1.ParmGet<int>(p, "xtfs");
    internal static int GetIsLeftXT(CLiangParm* p) => Module1.ParmGet<int>(p, "isleftxt");
    internal static int GetIsRightXT(CLiangParm* p) => Module1.ParmGet<int>(p, "isrightxt");
    internal static int GetIsMirror(CPmEntParm* p) => Module1.ParmGet<int>(p, "ismirror");
    internal static int GetCeilingType(CCeilingParm* p) => Module1.ParmGet<int>(p, "ceilingtype");
    internal static double GetBgForNoXie(CCeilingParm* p) => Module1.ParmGet<double>(p, "bgfornoxie");
    internal static int GetRoomComId(CCeilingParm* p) => Module1.ParmGet<int>(p, "roomcomid");
    internal static double GetDibg(CPoleParm* p) => Module1.ParmGet<double>(p, "ddibg");
    internal static double GetDingbg(CPoleParm* p) => Module1.ParmGet<double>(p, "ddingbg");
    internal static double GetArea(CPoleParm* p) => Module1.ParmGet<double>(p, "darea");
    internal static int GetIsSymmetrical(CPoleParm* p) => Module1.ParmGet<int>(p, "bissymmetrical");
    internal static int GetIsXZhu(CPoleParm* p) => Module1.ParmGet<int>(p, "isxzhu");
    internal static double GetDibg(CPoleCapParm* p) => Module1.ParmGet<double>(p, "ddibg");
    internal static double GetDingbg(CPoleCapParm* p) => Module1.ParmGet<double>(p, "ddingbg");
    internal static double GetArea(CPoleCapParm* p) => Module1.ParmGet<double>(p, "darea");
    internal static int GetIsSymmetrical(CPoleCapParm* p) => Module1.ParmGet<int>(p, "bissymmetrical");
    internal static int GetIsTop(CLiangDerocateParm* p) => Module1.ParmGet<int>(p, "istop");
    internal static int GetIsSymmetrical(CGJ_PoleParm* p) => Module1.ParmGet<int>(p, "bissymmetrical");
    internal static int GetZhuLx(CGJ_PoleParm* p) => Module1.ParmGet<int>(p, "zhulx");
    internal static int GetIsManual(CGJ_PoleParm* p) => Module1.ParmGet<int>(p, "ismanual");
    internal static double GetArea(CAreaComParm* p) => Module1.ParmGet<double>(p, "area");
    internal static double GetLength(CAreaComParm* p) => Module1.ParmGet<double>(p, "length");
    internal static int GetAcType(CAreaComParm* p) => Module1.ParmGet<int>(p, "actype");
    internal static double GetRadiusA(CAreaComParm* p) => Module1.ParmGet<double>(p, "radiusa");
    internal static double GetRingWid(CAreaComParm* p) => Module1.ParmGet<double>(p, "ringwid");
    internal static void SetArea(CAreaComParm* p, double value) => Module1.ParmSet(p, "area", value);
    internal static void SetLength(CAreaComParm* p, double value) => Module1.ParmSet(p, "length", value);
    internal static void SetAcType(CAreaComParm* p, byte value) => Module1.ParmSet(p, "actype", value);
    internal static void SetRadiusA(CAreaComParm* p, double value) => Module1.ParmSet(p, "radiusa", value);
    internal static void SetRingWid(CAreaComParm* p, double value) => Module1.ParmSet(p, "ringwid", value);
    internal static double GetBugle(CPoleDerocateParm* p) => Module1.ParmGet<double>(p, "dbugle");
    internal static int GetIsFreedomDraw(CPoleDerocateParm* p) => Module1.ParmGet<int>(p, "bisfreedomdraw");
    internal static double GetDibg(CPoleDerocateParm* p) => Module1.ParmGet<double>(p, "ddibg");
    internal static int GetNbTopbg(CPoleDerocateParm* p) => Module1.ParmGet<int>(p, "n_btopbg");
    internal static int GetNbDibg(CPoleDerocateParm* p) => Module1.ParmGet<int>(p, "n_bdibg");
    internal static double GetStartTopBg(CPoleDerocateParm* p) => Module1.ParmGet<double>(p, "dstarttopbg");
    internal static double GetEndTopBg(CPoleDerocateParm* p) => Module1.ParmGet<double>(p, "dendtopbg");
    internal static double GetStartDibg(CPoleDerocateParm* p) => Module1.ParmGet<double>(p, "dstartdibg");
    internal static double GetEndDibg(CPoleDerocateParm* p) => Module1.ParmGet<double>(p, "denddibg");
    internal static int GetRoomComId(CPoleDerocateParm* p) => Module1.ParmGet<int>(p, "roomcomid");
    internal static int GetIsXQiang(CPoleDerocateParm* p) => Module1.ParmGet<int>(p, "nisxqiang");
    internal static int GetIsNeedCalLiangBan(CBanParm* p) => Module1.ParmGet<int>(p, "isneedcalliangban");
    internal static double GetTopBG(CBanParm* p) => Module1.ParmGet<double>(p, "topbg");
    internal static int GetBanType(CBanParm* p) => Module1.ParmGet<int>(p, "bantype");
    internal static double GetBG1(CBanParm* p) => Module1.ParmGet<double>(p, "bg1");
    internal static double GetBG2(CBanParm* p) => Module1.ParmGet<double>(p, "bg2");
    internal static double GetBG3(CBanParm* p) => Module1.ParmGet<double>(p, "bg3");
    internal static double GetBG4(CBanParm* p) => Module1.ParmGet<double>(p, "bg4");
    internal static double GetInsertPtBG(CGJ_DwhParm* p) => Module1.ParmGet<double>(p, "insertptbg");
    internal static double GetRadius(CQBanParm* p) => Module1.ParmGet<double>(p, "dradius");
    internal static double GetGG(CQBanParm* p) => Module1.ParmGet<double>(p, "dgg");
    internal static double GetBugle(CBwcParm* p) => Module1.ParmGet<double>(p, "bugle");
    internal static int GetIsFreedomDraw(CBwcParm* p) => Module1.ParmGet<int>(p, "isfreedomdraw");
    internal static double GetDibg(CBwcParm* p) => Module1.ParmGet<double>(p, "dibg");
    internal static double GetStartDingbg(CBwcParm* p) => Module1.ParmGet<double>(p, "startdingbg");
    internal static double GetEndDingbg(CBwcParm* p) => Module1.ParmGet<double>(p, "enddingbg");
    internal static double GetStartDibg(CBwcParm* p) => Module1.ParmGet<double>(p, "startdibg");
    internal static double GetEndDibg(CBwcParm* p) => Module1.ParmGet<double>(p, "enddibg");
    internal static int GetUseDingbgDataFromEnt(CBwcParm* p) => Module1.ParmGet<int>(p, "usedingbgdatafroment");
    internal static int GetUseDibgDataFromEnt(CBwcParm* p) => Module1.ParmGet<int>(p, "usedibgdatafroment");
    internal static int GetRoomComId(CBwcParm* p) => Module1.ParmGet<int>(p, "roomcomid");
    internal static int GetIsGG(CBwcParm* p) => Module1.ParmGet<int>(p, "isgg");
    internal static int GetIsXQiang(CBwcParm* p) => Module1.ParmGet<int>(p, "isxqiang");
    internal static double GetTopQH(CBwcParm* p) => Module1.ParmGet<double>(p, "topqh");
    internal static double GetDibg(CJSJParm* p) => Module1.ParmGet<double>(p, "dibg");
    internal static double GetDingbg(CJSJParm* p) => Module1.ParmGet<double>(p, "dingbg");
    internal static double GetArea(CJSJParm* p) => Module1.ParmGet<double>(p, "area");
    internal static int GetIsSymmetrical(CJSJParm* p) => Module1.ParmGet<int>(p, "issymmetrical");
    internal static int GetIsRevitCustom(CCubeComParm* p) => Module1.ParmGet<int>(p, "isrevitcustom");
    internal static double GetArea(CCubeComParm* p) => Module1.ParmGet<double>(p, "area");
    internal static double GetVolume(CCubeComParm* p) => Module1.ParmGet<double>(p, "volume");
    internal static double GetDownBG(CGJ_MkqParm* p) => Module1.ParmGet<double>(p, "downbg");
    internal static double GetTopBG(CGJ_MkqParm* p) => Module1.ParmGet<double>(p, "topbg");
    internal static double GetWidth(CGJ_MkqParm* p) => Module1.ParmGet<double>(p, "width");
    internal static double GetHeight(CGJ_MkqParm* p) => Module1.ParmGet<double>(p, "height");
    internal static int GetJmDirc(CGJ_MkqParm* p) => Module1.ParmGet<int>(p, "jmdirc");
    internal static int GetIsMirror(CGJ_MkqParm* p) => Module1.ParmGet<int>(p, "ismirror");
    internal static double GetArea(CBuildAreaParm* p) => Module1.ParmGet<double>(p, "area");
    internal static double GetBlInsertBG(CRailingBoardParm* p) => Module1.ParmGet<double>(p, "blinsertbg");
    internal static double GetRadius(CGJ_BanKBFJParm* p) => Module1.ParmGet<double>(p, "radius");
    internal static double GetTopBG(CSSParm* p) => Module1.ParmGet<double>(p, "topbg");
    internal static double GetLength(CStepExParm* p) => Module1.ParmGet<double>(p, "length");
    internal static double GetBg(CStepParm* p) => Module1.ParmGet<double>(p, "bg");
    internal static double GetDepht(CSTJSJParm.CSimSTJSJParm* p) => Module1.ParmGet<double>(p, "depht");
    internal static double GetZxBulge(CTcqParm* p) => Module1.ParmGet<double>(p, "zxbulge");
    internal static double GetStartDingBg(CTcqParm* p) => Module1.ParmGet<double>(p, "startdingbg");
    internal static double GetEndDingBg(CTcqParm* p) => Module1.ParmGet<double>(p, "enddingbg");
    internal static double GetStartDibg(CTcqParm* p) => Module1.ParmGet<double>(p, "startdibg");
    internal static double GetEndDibg(CTcqParm* p) => Module1.ParmGet<double>(p, "enddibg");
    internal static double GetArea(CTcqParm* p) => Module1.ParmGet<double>(p, "area");
    internal static double GetZxBulge(CTiaoJiParm* p) => Module1.ParmGet<double>(p, "zxbulge");
    internal static int GetTJMode(CTiaoJiParm* p) => Module1.ParmGet<int>(p, "tjmode");
    internal static double GetJdbg(CTiaoJiParm* p) => Module1.ParmGet<double>(p, "jdbg");
    internal static int GetPxSe(CTiaoJiParm* p) => Module1.ParmGet<int>(p, "pxse");
    internal static double GetBlInsertPtBG(CTiaoJiParm* p) => Module1.ParmGet<double>(p, "blinsertptbg");
    internal static double GetRotateAngle(CTiBanParm* p) => Module1.ParmGet<double>(p, "rotateangle");
    internal static double GetBlHeight(CTWindowParm* p) => Module1.ParmGet<double>(p, "blheight");
    internal static int GetDwhType(CDwhEntParm* p) => Module1.ParmGet<int>(p, "dwhtype");
    internal static int GetIsHost(CDwhEntParm* p) => Module1.ParmGet<int>(p, "ishost");
    internal static double GetBulge(CDwhEntParm* p) => Module1.ParmGet<double>(p, "bulge");
    internal static double GetButtomBG(CDwhEntParm* p) => Module1.ParmGet<double>(p, "buttombg");
    internal static double GetInsertPtBG(CDwhEntParm* p) => Module1.ParmGet<double>(p, "insertptbg");
    internal static double GetQH(CDwhEntParm* p) => Module1.ParmGet<double>(p, "qh");
    internal static double GetArea(CDwhEntParm* p) => Module1.ParmGet<double>(p, "area");
    internal static int GetIsXQiang(CDwhEntParm* p) => Module1.ParmGet<int>(p, "isxqiang");
    internal static double GetTopQH(CDwhEntParm* p) => Module1.ParmGet<double>(p, "topqh");
    internal static double GetRadius(CGJ_BanJinParm* p) => Module1.ParmGet<double>(p, "radius");
    internal static int GetComId(CCalParmJoined* p) => Module1.ParmGet<int>(p, "comid");
    internal static void SetComId(CCalParmJoined* p, int value) => Module1.ParmSet(p, "comid", value);
    internal static int GetComType(CCalParmJoined* p) => Module1.ParmGet<int>(p, "comtype");
    internal static void SetComType(CCalParmJoined* p, int value) => Module1.ParmSet(p, "comtype", value);
    internal static double GetBlGZMK(CDkwParm* p) => Module1.ParmGet<double>(p, "blgzmk");
}

internal static unsafe class NativeImp
{
    internal static void* New(int size) => Module1.@new((ulong)size);
    internal static void Delete(void* p, int size) => Module1.delete(p, (ulong)size);
    internal static CMtjcParm.CXMjParm* ConstructXMjParm(CMtjcParm.CXMjParm* p) => p;
    internal static void DestructXMjParm(CMtjcParm.CXMjParm* p) { }
    internal static CAreaEntParm.CLxParm* ConstructLxParm(CAreaEntParm.CLxParm* p) => p;
    internal static CMtjcBjm* ConstructMtjcBjm(CMtjcBjm* p) => p;
    internal static void DestructMtjcBjm(CMtjcBjm* p) { }

    internal static double GetInsertPtBG(COuterWallNodeParm* p) => Module1.ParmGet<double>(p, "insertptbg");
    internal static double GetBG(CPDParm* p) => Module1.ParmGet<double>(p, "bg");
    internal static double GetButtomBG(CPCDiffParm* p) => Module1.ParmGet<double>(p, "buttombg");
    internal static double GetDK1(CPCDiffParm* p) => Module1.ParmGet<double>(p, "dk1");
    internal static double GetDK2(CPCDiffParm* p) => Module1.ParmGet<double>(p, "dk2");
    internal static double GetPCAng(CPCDiffParm* p) => Module1.ParmGet<double>(p, "pcang");
    internal static double GetQH1(CPCDiffParm* p) => Module1.ParmGet<double>(p, "qh1");
    internal static double GetQH2(CPCDiffParm* p) => Module1.ParmGet<double>(p, "qh2");
    internal static int GetIsFreedomDraw(COuterComParm* p) => Module1.ParmGet<int>(p, "isfreedomdraw");
    internal static double GetBG(COuterComParm* p) => Module1.ParmGet<double>(p, "bg");
    internal static double GetQuotiety(COuterComParm* p) => Module1.ParmGet<double>(p, "quotiety");
}

internal static unsafe class NativeMethods
{
    internal static void CGeBorder_Assign(CGeBorder* a, CGeBorder* b) => *a = *b;
    internal static void CGeBorder_Destroy(CGeBorder* a) => *a = default(CGeBorder);

    internal static int GBanParm_IsRegularArc(CGBanParm* p) => Module1.ParmGet<int>(p, "isregulararc");
    internal static double GBanParm_GetBulge(CGBanParm* p) => Module1.ParmGet<double>(p, "bulge");
    internal static double GBanParm_GetGG(CGBanParm* p) => Module1.ParmGet<double>(p, "gg");
    internal static double JiaYeParm_GetHeight(CJiaYeParm* p) => Module1.ParmGet<double>(p, "height");
    internal static double JiaYeParm_GetBgDing(CJiaYeParm* p) => Module1.ParmGet<double>(p, "bgding");
    internal static int FloorParm_GetType(CFloorParm* p) => Module1.ParmGet<int>(p, "type");
    internal static double FloorParm_GetBgForNoXie(CFloorParm* p) => Module1.ParmGet<double>(p, "bgfornoxie");
    internal static int FloorParm_GetRoomComId(CFloorParm* p) => Module1.ParmGet<int>(p, "roomcomid");
    internal static double DwhEnt_DiffParm_GetBtmBG(CDwhEnt_DiffParm* p) => Module1.ParmGet<double>(p, "btmbg");
    internal static int DwhEnt_DiffParm_GetDwhType(CDwhEnt_DiffParm* p) => Module1.ParmGet<int>(p, "dwhtype");
    internal static int DwhEnt_DiffParm_GetIsHost(CDwhEnt_DiffParm* p) => Module1.ParmGet<int>(p, "ishost");
    internal static double DwhEnt_DiffParm_GetArea(CDwhEnt_DiffParm* p) => Module1.ParmGet<double>(p, "area");
    internal static double DwhFrameParm_GetDiBG(CDwhFrameParm* p) => Module1.ParmGet<double>(p, "dibg");
    internal static double DwhFrameParm_GetDwhHeight(CDwhFrameParm* p) => Module1.ParmGet<double>(p, "dwhheight");
    internal static int DwhFrameParm_IsLeftIsOutter(CDwhFrameParm* p) => Module1.ParmGet<int>(p, "isleftisoutter");
    internal static double DwhFrameParm_GetFrameH(CDwhFrameParm* p) => Module1.ParmGet<double>(p, "frameh");
    internal static double DwhFrameParm_GetFrameB(CDwhFrameParm* p) => Module1.ParmGet<double>(p, "frameb");
    internal static int DwhFrameParm_HasBottomEdge(CDwhFrameParm* p) => Module1.ParmGet<int>(p, "hasbottomedge");
    internal static int DulijiParm_IsMirror(CPmEntParm* p) => Module1.ParmGet<int>(p, "ismirror");
    internal static double DulijiParm_GetDibg(CDulijiParm* p) => Module1.ParmGet<double>(p, "dibg");
    internal static double DulijiParm_GetDingbg(CDulijiParm* p) => Module1.ParmGet<double>(p, "dingbg");
    internal static double DulijiParm_GetArea(CDulijiParm* p) => Module1.ParmGet<double>(p, "area");
    internal static int DulijiParm_IsSymmetrical(CDulijiParm* p) => Module1.ParmGet<int>(p, "issymmetrical");
    internal static int DulijiParm_IsSliceByMtjc(CDulijiParm* p) => Module1.ParmGet<int>(p, "isslicebymtjc");
    internal static double DulijiParm_GetCTHigh1(CDulijiParm* p) => Module1.ParmGet<double>(p, "cthigh1");
    internal static double DulijiParm_GetCTWidth1(CDulijiParm* p) => Module1.ParmGet<double>(p, "ctwidth1");
}

internal static unsafe class ClrCoreUtil
{
    internal static double GetTYInsertPtBG(CPmEntParm* p) => Module1.ParmGet<double>(p, "insertptbg");
    internal static double GetWallDeBugle(CPmEntParm* p) => Module1.ParmGet<double>(p, "bugle");
    internal static int GetWallDeIsFreedomDraw(CPmEntParm* p) => Module1.ParmGet<int>(p, "isfreedomdraw");
    internal static double GetWallDeDibg(CPmEntParm* p) => Module1.ParmGet<double>(p, "dibg");
    internal static double GetWallDeStartDingbg(CPmEntParm* p) => Module1.ParmGet<double>(p, "startdingbg");
    internal static double GetWallDeEndDingbg(CPmEntParm* p) => Module1.ParmGet<double>(p, "enddingbg");
    internal static double GetWallDeStartDibg(CPmEntParm* p) => Module1.ParmGet<double>(p, "startdibg");
    internal static double GetWallDeEndDibg(CPmEntParm* p) => Module1.ParmGet<double>(p, "enddibg");
    internal static int GetWallDeUseDingbgDataFromEnt(CPmEntParm* p) => Module1.ParmGet<int>(p, "usedingbgdatafroment");
    internal static int GetWallDeUseDibgDataFromEnt(CPmEntParm* p) => Module1.ParmGet<int>(p, "usedibgdatafroment");
    internal static int GetWallDeRoomComId(CPmEntParm* p) => Module1.ParmGet<int>(p, "roomcomid");
    internal static int GetWallDeIsGG(CPmEntParm* p) => Module1.ParmGet<int>(p, "isgg");
    internal static int GetWallDeIsXQiang(CPmEntParm* p) => Module1.ParmGet<int>(p, "isxqiang");
    internal static double GetWallDeTopQH(CPmEntParm* p) => Module1.ParmGet<double>(p, "topqh");
    internal static double GetWallZxBulge(CPmEntParm* p) => Module1.ParmGet<double>(p, "zxbulge");
    internal static double GetWallStartDingbg(CPmEntParm* p) => Module1.ParmGet<double>(p, "startdingbg");
    internal static double GetWallEndDingbg(CPmEntParm* p) => Module1.ParmGet<double>(p, "enddingbg");
    internal static double GetWallStartDibg(CPmEntParm* p) => Module1.ParmGet<double>(p, "startdibg");
    internal static double GetWallEndDibg(CPmEntParm* p) => Module1.ParmGet<double>(p, "enddibg");
    internal static double GetWallStartLeanAngle(CPmEntParm* p) => Module1.ParmGet<double>(p, "startleanangle");
    internal static double GetWallEndLeanAngle(CPmEntParm* p) => Module1.ParmGet<double>(p, "endleanangle");
    internal static int GetWallIsXQiang(CPmEntParm* p) => Module1.ParmGet<int>(p, "isxqiang");
    internal static double GetWallTopQH(CPmEntParm* p) => Module1.ParmGet<double>(p, "topqh");
    internal static double GetWinBanDBG(CPmEntParm* p) => Module1.ParmGet<double>(p, "dbg");
    internal static double GetWinBanGZ(CPmEntParm* p) => Module1.ParmGet<double>(p, "gz");
    internal static double GetWinBanInsertPtBG(CPmEntParm* p) => Module1.ParmGet<double>(p, "insertptbg");
    internal static double GetWinBanWidth(CPmEntParm* p) => Module1.ParmGet<double>(p, "width");
    internal static double GetWinBanPtToRight(CPmEntParm* p) => Module1.ParmGet<double>(p, "pttoright");
    internal static int GetWinBanIsDefGZ(CPmEntParm* p) => Module1.ParmGet<int>(p, "isdefgz");
    internal static double GetWinBanMinGZ(CPmEntParm* p) => Module1.ParmGet<double>(p, "mingz");
    internal static double GetWinBanMaxGZ(CPmEntParm* p) => Module1.ParmGet<double>(p, "maxgz");
    internal static double GetYaDingInsertPtBG(CPmEntParm* p) => Module1.ParmGet<double>(p, "insertptbg");
    internal static double GetYtypzsBG(CPmEntParm* p) => Module1.ParmGet<double>(p, "bg");
    internal static double GetYtypzsHd(CPmEntParm* p) => Module1.ParmGet<double>(p, "hd");
}
