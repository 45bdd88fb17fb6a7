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

    internal static CCalParmJoined* gkn(CCalParmJoined* p) => ParmConstruct(p);
    internal static void gkm(CCalParmJoined* p) => ParmDestruct(p);
    internal static CRoofSubParm* gqo(CRoofSubParm* p) => ParmConstruct(p);
    internal static void gqn(CRoofSubParm* p) => ParmDestruct(p);
    internal static CSTJSJParm.CSimSTJSJParm* gsl(CSTJSJParm.CSimSTJSJParm* p) => ParmConstruct(p);
    internal static void gsk(CSTJSJParm.CSimSTJSJParm* p) => ParmDestruct(p);

    // Copy and destroy of the plain native values.
    internal static void frt(AcGePoint3d* a, AcGePoint3d* b) => *a = *b;
    internal static void frv(AcGeVector3d* a, AcGeVector3d* b) => *a = *b;
    internal static void frr(PmDbPLine* a, PmDbPLine* b) => *a = *b;
    internal static void frq(PmDbPLine* a) => *a = default(PmDbPLine);
    internal static void fql(ATL.CopyableValue* a, ATL.CopyableValue* b) => *a = *b;
    internal static void fqy(ATL.CopyableValue* a) => *a = default(ATL.CopyableValue);
    internal static void CopyDbHandle(CPmDbHandle* a, CPmDbHandle* b) => *a = *b;
    internal static void ReleaseDbHandle(CPmDbHandle* a) => *a = default(CPmDbHandle);

    internal static double gfw(CLiangParm* p) => Module1.ParmGet<double>(p, "gj_startgz");
    internal static double gfv(CLiangParm* p) => Module1.ParmGet<double>(p, "gl_endgz");
    internal static int gfu(CLiangParm* p) => Module1.ParmGet<int>(p, "isgliang");
    internal static double gft(CLiangParm* p) => Module1.ParmGet<double>(p, "gonggao");
    internal static int gfs(CLiangParm* p) => Module1.ParmGet<int>(p, "outfloor");
    internal static int gfr(CLiangParm* p) => Module1.ParmGet<int>(p, "ishost");
    internal static double gfq(CLiangParm* p) => Module1.ParmGet<double>(p, "bulge");
    internal static int gfp(CLiangParm* p) => Module1.ParmGet<int>(p, "haschangejm");
    internal static double gfo(CLiangParm* p) => Module1.ParmGet<double>(p, "jmwidth");
    internal static double gfn(CLiangParm* p) => Module1.ParmGet<double>(p, "jmheight");
    internal static int gfm(CLiangParm* p) => Module1.ParmGet<int>(p, "needcalliangban");
    internal static double gfl(CLiangParm* p) => Module1.ParmGet<double>(p, "leftxtheight");
    internal static double gfk(CLiangParm* p) => Module1.ParmGet<double>(p, "rightxtheight");
    internal static int gfj(CLiangParm* p) => Module1.ParmGet<int>(p, "xtfs");
    internal static int gfi(CLiangParm* p) => Module1.ParmGet<int>(p, "isleftxt");
    internal static int gfh(CLiangParm* p) => Module1.ParmGet<int>(p, "isrightxt");
    internal static int fxz(CPmEntParm* p) => Module1.ParmGet<int>(p, "ismirror");
    internal static int GetCeilingType(CCeilingParm* p) => Module1.ParmGet<int>(p, "ceilingtype");
    internal static double GetBgForNoXie(CCeilingParm* p) => Module1.ParmGet<double>(p, "bgfornoxie");
    internal static int GetRoomComId(CCeilingParm* p) => Module1.ParmGet<int>(p, "roomcomid");
    internal static double goq(CPoleParm* p) => Module1.ParmGet<double>(p, "ddibg");
    internal static double gop(CPoleParm* p) => Module1.ParmGet<double>(p, "ddingbg");
    internal static double goo(CPoleParm* p) => Module1.ParmGet<double>(p, "darea");
    internal static int gon(CPoleParm* p) => Module1.ParmGet<int>(p, "bissymmetrical");
    internal static int gom(CPoleParm* p) => Module1.ParmGet<int>(p, "isxzhu");
    internal static double gmm(CPoleCapParm* p) => Module1.ParmGet<double>(p, "ddibg");
    internal static double gml(CPoleCapParm* p) => Module1.ParmGet<double>(p, "ddingbg");
    internal static double gmk(CPoleCapParm* p) => Module1.ParmGet<double>(p, "darea");
    internal static int gmj(CPoleCapParm* p) => Module1.ParmGet<int>(p, "bissymmetrical");
    internal static int gdz(CLiangDerocateParm* p) => Module1.ParmGet<int>(p, "istop");
    internal static int gnz(CGJ_PoleParm* p) => Module1.ParmGet<int>(p, "bissymmetrical");
    internal static int gny(CGJ_PoleParm* p) => Module1.ParmGet<int>(p, "zhulx");
    internal static int gnx(CGJ_PoleParm* p) => Module1.ParmGet<int>(p, "ismanual");
    internal static double frl(CAreaComParm* p) => Module1.ParmGet<double>(p, "area");
    internal static double frk(CAreaComParm* p) => Module1.ParmGet<double>(p, "length");
    internal static int frj(CAreaComParm* p) => Module1.ParmGet<int>(p, "actype");
    internal static double fri(CAreaComParm* p) => Module1.ParmGet<double>(p, "radiusa");
    internal static double frh(CAreaComParm* p) => Module1.ParmGet<double>(p, "ringwid");
    internal static void frg(CAreaComParm* p, double value) => Module1.ParmSet(p, "area", value);
    internal static void frf(CAreaComParm* p, double value) => Module1.ParmSet(p, "length", value);
    internal static void fre(CAreaComParm* p, byte value) => Module1.ParmSet(p, "actype", value);
    internal static void frd(CAreaComParm* p, double value) => Module1.ParmSet(p, "radiusa", value);
    internal static void frc(CAreaComParm* p, double value) => Module1.ParmSet(p, "ringwid", value);
    internal static double gnr(CPoleDerocateParm* p) => Module1.ParmGet<double>(p, "dbugle");
    internal static int gnq(CPoleDerocateParm* p) => Module1.ParmGet<int>(p, "bisfreedomdraw");
    internal static double gnp(CPoleDerocateParm* p) => Module1.ParmGet<double>(p, "ddibg");
    internal static int gno(CPoleDerocateParm* p) => Module1.ParmGet<int>(p, "n_btopbg");
    internal static int gnn(CPoleDerocateParm* p) => Module1.ParmGet<int>(p, "n_bdibg");
    internal static double gnm(CPoleDerocateParm* p) => Module1.ParmGet<double>(p, "dstarttopbg");
    internal static double gnl(CPoleDerocateParm* p) => Module1.ParmGet<double>(p, "dendtopbg");
    internal static double gnk(CPoleDerocateParm* p) => Module1.ParmGet<double>(p, "dstartdibg");
    internal static double gnj(CPoleDerocateParm* p) => Module1.ParmGet<double>(p, "denddibg");
    internal static int gni(CPoleDerocateParm* p) => Module1.ParmGet<int>(p, "roomcomid");
    internal static int gnh(CPoleDerocateParm* p) => Module1.ParmGet<int>(p, "nisxqiang");
    internal static int GetIsNeedCalLiangBan(CBanParm* p) => Module1.ParmGet<int>(p, "isneedcalliangban");
    internal static double GetTopBG(CBanParm* p) => Module1.ParmGet<double>(p, "topbg");
    internal static int GetBanType(CBanParm* p) => Module1.ParmGet<int>(p, "bantype");
    internal static double GetBG1(CBanParm* p) => Module1.ParmGet<double>(p, "bg1");
    internal static double GetBG2(CBanParm* p) => Module1.ParmGet<double>(p, "bg2");
    internal static double GetBG3(CBanParm* p) => Module1.ParmGet<double>(p, "bg3");
    internal static double GetBG4(CBanParm* p) => Module1.ParmGet<double>(p, "bg4");
    internal static double fyd(CGJ_DwhParm* p) => Module1.ParmGet<double>(p, "insertptbg");
    internal static double gpe(CQBanParm* p) => Module1.ParmGet<double>(p, "dradius");
    internal static double gpd(CQBanParm* p) => Module1.ParmGet<double>(p, "dgg");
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
    internal static double gds(CJSJParm* p) => Module1.ParmGet<double>(p, "dibg");
    internal static double gdr(CJSJParm* p) => Module1.ParmGet<double>(p, "dingbg");
    internal static double gdq(CJSJParm* p) => Module1.ParmGet<double>(p, "area");
    internal static int gdp(CJSJParm* p) => Module1.ParmGet<int>(p, "issymmetrical");
    internal static int GetIsRevitCustom(CCubeComParm* p) => Module1.ParmGet<int>(p, "isrevitcustom");
    internal static double GetArea(CCubeComParm* p) => Module1.ParmGet<double>(p, "area");
    internal static double GetVolume(CCubeComParm* p) => Module1.ParmGet<double>(p, "volume");
    internal static double ghk(CGJ_MkqParm* p) => Module1.ParmGet<double>(p, "downbg");
    internal static double ghj(CGJ_MkqParm* p) => Module1.ParmGet<double>(p, "topbg");
    internal static double ghi(CGJ_MkqParm* p) => Module1.ParmGet<double>(p, "width");
    internal static double ghh(CGJ_MkqParm* p) => Module1.ParmGet<double>(p, "height");
    internal static int ghg(CGJ_MkqParm* p) => Module1.ParmGet<int>(p, "jmdirc");
    internal static int ghf(CGJ_MkqParm* p) => Module1.ParmGet<int>(p, "ismirror");
    internal static double GetArea(CBuildAreaParm* p) => Module1.ParmGet<double>(p, "area");
    internal static double gps(CRailingBoardParm* p) => Module1.ParmGet<double>(p, "blinsertbg");
    internal static double GetRadius(CGJ_BanKBFJParm* p) => Module1.ParmGet<double>(p, "radius");
    internal static double gri(CSSParm* p) => Module1.ParmGet<double>(p, "topbg");
    internal static double grt(CStepExParm* p) => Module1.ParmGet<double>(p, "length");
    internal static double grz(CStepParm* p) => Module1.ParmGet<double>(p, "bg");
    internal static double gsj(CSTJSJParm.CSimSTJSJParm* p) => Module1.ParmGet<double>(p, "depht");
    internal static double gti(CTcqParm* p) => Module1.ParmGet<double>(p, "zxbulge");
    internal static double gth(CTcqParm* p) => Module1.ParmGet<double>(p, "startdingbg");
    internal static double gtg(CTcqParm* p) => Module1.ParmGet<double>(p, "enddingbg");
    internal static double gtf(CTcqParm* p) => Module1.ParmGet<double>(p, "startdibg");
    internal static double gte(CTcqParm* p) => Module1.ParmGet<double>(p, "enddibg");
    internal static double gtd(CTcqParm* p) => Module1.ParmGet<double>(p, "area");
    internal static double gud(CTiaoJiParm* p) => Module1.ParmGet<double>(p, "zxbulge");
    internal static int guc(CTiaoJiParm* p) => Module1.ParmGet<int>(p, "tjmode");
    internal static double gub(CTiaoJiParm* p) => Module1.ParmGet<double>(p, "jdbg");
    internal static int gua(CTiaoJiParm* p) => Module1.ParmGet<int>(p, "pxse");
    internal static double gtz(CTiaoJiParm* p) => Module1.ParmGet<double>(p, "blinsertptbg");
    internal static double guj(CTiBanParm* p) => Module1.ParmGet<double>(p, "rotateangle");
    internal static double gup(CTWindowParm* p) => Module1.ParmGet<double>(p, "blheight");
    internal static int fzc(CDwhEntParm* p) => Module1.ParmGet<int>(p, "dwhtype");
    internal static int fzb(CDwhEntParm* p) => Module1.ParmGet<int>(p, "ishost");
    internal static double fza(CDwhEntParm* p) => Module1.ParmGet<double>(p, "bulge");
    internal static double fyz(CDwhEntParm* p) => Module1.ParmGet<double>(p, "buttombg");
    internal static double fyy(CDwhEntParm* p) => Module1.ParmGet<double>(p, "insertptbg");
    internal static double fyx(CDwhEntParm* p) => Module1.ParmGet<double>(p, "qh");
    internal static double fyw(CDwhEntParm* p) => Module1.ParmGet<double>(p, "area");
    internal static int fyv(CDwhEntParm* p) => Module1.ParmGet<int>(p, "isxqiang");
    internal static double fyu(CDwhEntParm* p) => Module1.ParmGet<double>(p, "topqh");
    internal static double GetRadius(CGJ_BanJinParm* p) => Module1.ParmGet<double>(p, "radius");
    internal static int gkl(CCalParmJoined* p) => Module1.ParmGet<int>(p, "comid");
    internal static void gkk(CCalParmJoined* p, int value) => Module1.ParmSet(p, "comid", value);
    internal static int gkj(CCalParmJoined* p) => Module1.ParmGet<int>(p, "comtype");
    internal static void gki(CCalParmJoined* p, int value) => Module1.ParmSet(p, "comtype", value);
    internal static double GetBlGZMK(CDkwParm* p) => Module1.ParmGet<double>(p, "blgzmk");
}

internal static unsafe class NativeImp
{
    internal static void* New(int size) => Module1.@new((ulong)size);
    internal static void Delete(void* p, int size) => Module1.delete(p, (ulong)size);
    internal static CMtjcParm.CXMjParm* ConstructXMjParm(CMtjcParm.CXMjParm* p) => p;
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
