/*
 * Bridges a native 3D-entity export library to managed code: a caller connects to a file, asks for
 * the entities of one component by id, and gets them back as a list of CDataInfo records. The
 * native side hands over a buffer that is loaded into an archive, read as a block count plus a
 * count of serialized records, and then freed. Each record can be filtered by mapping the
 * component type and the record's material tag through TraceWorldDraw_ComType, keeping it only if
 * the mapped type is in a caller-supplied list. Connecting and disconnecting are a separate pair
 * of calls, and the class holds no fields of its own.
 */
using System;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using VeldeVo.MainModel.EntData;
using VeldeVo.Common.MFCDll;

namespace PmOutPutEnt3d
{
    /// <summary>
    /// Holds no state: every method either forwards to static PMOutPutInterface calls or works only
    /// on its arguments, so any instance behaves the same as any other.
    /// </summary>
    public class PBIM_OutPutEnt3d
    {

        /// <summary>
        /// Returns true only when the native connect call reports 0; any other code, positive or
        /// negative, becomes false and the code itself is not passed on.
        /// </summary>
        public bool ConnectPBIM(string strPBIMFile)
        {
            // The path is wrapped in a StringBuilder because that is the argument type the connect
            // call takes; its contents are not read back after the call.
            System.Text.StringBuilder FileName = new System.Text.StringBuilder(strPBIMFile);
            int iRes = PMOutPutInterface.OutPutEnt3d_Connect(FileName);
            if (iRes != 0)
            {
                return false;
            }
             return true;
        }
        /// <summary>
        /// Always returns true, because the native disconnect call's result, if it has one, is not
        /// examined, so a caller cannot learn of a failed disconnect from this value.
        /// </summary>
        public bool DisConnectPBIM()
        {
            PMOutPutInterface.OutPutEnt3d_DisConnect();
            return true;
        }
        
		//工程材料显示方式类型, 转换成实际的区分类型，返回为处理后的值
        protected PmComTypeEnum TraceWorldDraw_ComType(PmComTypeEnum iComType, int iTag)
        {
            // PmB_YuTuGao is returned before any tag is looked at, so no tag can remap it.
            if (iComType == PmComTypeEnum.PmB_YuTuGao)
            {
                return iComType;
            }
            // Starts from the input type so that any tag not matched below, including values
            // outside the MuBan_MatTag3dEnt members, leaves the component type as it was; each
            // branch overrides it only for the tags it lists.
            PmComTypeEnum returnType = iComType;
            // Integer division drops the last two digits to give the hundreds group: a type whose
            // value is 123 gives 123 / 100 = 1, times 100 = 100, so it takes the first branch; a
            // value of 99 gives 0 and falls through to the single-type checks further down.
            PmComTypeEnum typeID = (PmComTypeEnum)(((int)iComType / 100) * 100);
            // Group 100 maps panel tags to PmB3_YMb, main beam tags to PmB4_YLiang, secondary beam
            // tags including the e2Zliang ones to PmB5_ZLiang, beam formwork tags to
            // PmB25_BeamYMb, reinforcement tags to PmB6_KuaijiaRule and eHgCommon or eHgStandard
            // to PmB1_LuoGuan.
            if (typeID == (PmComTypeEnum)100)
            {
                // The tag is cast to the private enum with no range check; a value that is not a
                // member simply matches no case and hits default.
                MuBan_MatTag3dEnt matTag = (MuBan_MatTag3dEnt)iTag;
                switch (matTag)
                {
                    // eSolid keeps the component's own type, the same outcome as default, but it
                    // is listed so that it is matched explicitly.
                    case MuBan_MatTag3dEnt.eSolid:
                        returnType = iComType;//取构件本身
                        break;
                    case MuBan_MatTag3dEnt.eMbMmb:
                    case MuBan_MatTag3dEnt.eMbJhb:
                    case MuBan_MatTag3dEnt.eMbMjhb:
                    case MuBan_MatTag3dEnt.eMbZjhb:
                    case MuBan_MatTag3dEnt.eMbMxwb:
                        returnType = PmComTypeEnum.PmB3_YMb;
                        break;
                    case MuBan_MatTag3dEnt.eXliang_FM:
                    case MuBan_MatTag3dEnt.eXliang_FGG:
                    case MuBan_MatTag3dEnt.eXliang_GG:
                    case MuBan_MatTag3dEnt.eXliang_CG:
                    case MuBan_MatTag3dEnt.eXliang_GZG:
                    case MuBan_MatTag3dEnt.eXliang_MGZL:
                        returnType = PmComTypeEnum.PmB4_YLiang;
                        break;
                    case MuBan_MatTag3dEnt.eZliang_FM:
                    case MuBan_MatTag3dEnt.eZliang_FGG:
                    case MuBan_MatTag3dEnt.eZliang_GG:
                    case MuBan_MatTag3dEnt.eZliang_CG:
                    case MuBan_MatTag3dEnt.eZliang_GZG:
                    case MuBan_MatTag3dEnt.eZliang_MGZL:
                    case MuBan_MatTag3dEnt.e2Zliang_FM:
                    case MuBan_MatTag3dEnt.e2Zliang_FGG:
                    case MuBan_MatTag3dEnt.e2Zliang_GG:
                    case MuBan_MatTag3dEnt.e2Zliang_CG:
                    case MuBan_MatTag3dEnt.e2Zliang_GZG:
                    case MuBan_MatTag3dEnt.e2Zliang_MGZL:
                        returnType = PmComTypeEnum.PmB5_ZLiang;
                        break;
                    case MuBan_MatTag3dEnt.eBeamMbMmb:
                    case MuBan_MatTag3dEnt.eBeamMbJhb:
                    case MuBan_MatTag3dEnt.eBeamMbMjhb:
                    case MuBan_MatTag3dEnt.eBeamMbZjhb:
                    case MuBan_MatTag3dEnt.eBeamMbMxwb:
                    case MuBan_MatTag3dEnt.eBeamXliang_FM:
                    case MuBan_MatTag3dEnt.eBeamXliang_FGG:
                    case MuBan_MatTag3dEnt.eBeamXliang_GG:
                    case MuBan_MatTag3dEnt.eBeamXliang_CG:
                    case MuBan_MatTag3dEnt.eBeamXliang_GZG:
                    case MuBan_MatTag3dEnt.eBeamZliang_FM:
                    case MuBan_MatTag3dEnt.eBeamZliang_FGG:
                    case MuBan_MatTag3dEnt.eBeamZliang_GG:
                    case MuBan_MatTag3dEnt.eBeamZliang_CG:
                    case MuBan_MatTag3dEnt.eBeamZliang_GZG:
                    // In this group the beam list stops at GZG: the JG, NJB and BB beam tags and
                    // every eXC_ tag are not listed, so they keep the input type here, unlike in
                    // groups 200 and 300.
                    case MuBan_MatTag3dEnt.eBeamBt:
                    case MuBan_MatTag3dEnt.eFixedSupport:
                        returnType = PmComTypeEnum.PmB25_BeamYMb;
                        break;
                    // 加强部分
                    case MuBan_MatTag3dEnt.eKj:
                    case MuBan_MatTag3dEnt.eSKj:
                    case MuBan_MatTag3dEnt.eKjXz:
                    case MuBan_MatTag3dEnt.eKjDj:
                    case MuBan_MatTag3dEnt.eGjjjd:
                        returnType = PmComTypeEnum.PmB6_KuaijiaRule;
                        break;
                    // 混工的模板，混工上部按照板显示
                    case MuBan_MatTag3dEnt.eHgCommon:
                    case MuBan_MatTag3dEnt.eHgStandard:
                        returnType = PmComTypeEnum.PmB1_LuoGuan;
                        break;
                    default:
                        break;
                }
            }
            else if (300 == (int)typeID)
            {
                MuBan_MatTag3dEnt matTag = (MuBan_MatTag3dEnt)iTag;
                switch (matTag)
                {
                    case MuBan_MatTag3dEnt.eSolid:
                        returnType = iComType;//取构件本身
                        break;
                    case MuBan_MatTag3dEnt.eMbMmb:
                    case MuBan_MatTag3dEnt.eMbJhb:
                    case MuBan_MatTag3dEnt.eMbMjhb:
                    case MuBan_MatTag3dEnt.eMbZjhb:
                    case MuBan_MatTag3dEnt.eMbMxwb:
                        returnType = PmComTypeEnum.PmB3_YMb;
                        break;
                    case MuBan_MatTag3dEnt.eXliang_FM:
                    case MuBan_MatTag3dEnt.eXliang_FGG:
                    case MuBan_MatTag3dEnt.eXliang_GG:
                    case MuBan_MatTag3dEnt.eXliang_CG:
                    case MuBan_MatTag3dEnt.eXliang_GZG:
                    case MuBan_MatTag3dEnt.eXliang_MGZL:
                        returnType = PmComTypeEnum.PmB4_YLiang;
                        break;
                    case MuBan_MatTag3dEnt.eZliang_FM:
                    case MuBan_MatTag3dEnt.eZliang_FGG:
                    case MuBan_MatTag3dEnt.eZliang_GG:
                    case MuBan_MatTag3dEnt.eZliang_CG:
                    case MuBan_MatTag3dEnt.eZliang_GZG:
                    case MuBan_MatTag3dEnt.eZliang_MGZL:
                        returnType = PmComTypeEnum.PmB5_ZLiang;
                        break;
                    case MuBan_MatTag3dEnt.eBeamMbMmb:
                    case MuBan_MatTag3dEnt.eBeamMbJhb:
                    case MuBan_MatTag3dEnt.eBeamMbMjhb:
                    case MuBan_MatTag3dEnt.eBeamMbZjhb:
                    case MuBan_MatTag3dEnt.eBeamMbMxwb:
                    case MuBan_MatTag3dEnt.eBeamXliang_FM:
                    case MuBan_MatTag3dEnt.eBeamXliang_FGG:
                    case MuBan_MatTag3dEnt.eBeamXliang_GG:
                    case MuBan_MatTag3dEnt.eBeamXliang_CG:
                    case MuBan_MatTag3dEnt.eBeamXliang_GZG:
                    case MuBan_MatTag3dEnt.eBeamXliang_JG:
                    case MuBan_MatTag3dEnt.eBeamXliang_NJB:
                    case MuBan_MatTag3dEnt.eBeamXliang_BB:
                    case MuBan_MatTag3dEnt.eBeamZliang_FM:
                    case MuBan_MatTag3dEnt.eBeamZliang_FGG:
                    case MuBan_MatTag3dEnt.eBeamZliang_GG:
                    case MuBan_MatTag3dEnt.eBeamZliang_CG:
                    case MuBan_MatTag3dEnt.eBeamZliang_GZG:
                    case MuBan_MatTag3dEnt.eBeamZliang_JG:
                    case MuBan_MatTag3dEnt.eBeamZliang_NJB:
                    case MuBan_MatTag3dEnt.eBeamZliang_BB:
                    case MuBan_MatTag3dEnt.eBeamBt:
                    case MuBan_MatTag3dEnt.eFixedSupport:
                    case MuBan_MatTag3dEnt.eXC_YM:
                    case MuBan_MatTag3dEnt.eXC_FM:
                    case MuBan_MatTag3dEnt.eXC_GG:
                    case MuBan_MatTag3dEnt.eXC_CG:
                    case MuBan_MatTag3dEnt.eXC_GZG:
                    case MuBan_MatTag3dEnt.eXC_JG:
                        returnType = PmComTypeEnum.PmB23_BeamYMb;
                        break;
                    // 加强部分
                    case MuBan_MatTag3dEnt.eKj:
                    case MuBan_MatTag3dEnt.eSKj:
                    case MuBan_MatTag3dEnt.eKjXz:
                    case MuBan_MatTag3dEnt.eKjDj:
                    case MuBan_MatTag3dEnt.eGjjjd:
                        returnType = PmComTypeEnum.PmB6_KuaijiaRule;
                        break;
                    // 混工的模板，混工上部按照板显示
                    case MuBan_MatTag3dEnt.eHgCommon:
                    case MuBan_MatTag3dEnt.eHgStandard:
                        returnType = PmComTypeEnum.PmB1_LuoGuan;
                        break;
                    default:
                        break;
                }
            }
            else if (200 == (int)typeID)
            {
                MuBan_MatTag3dEnt matTag = (MuBan_MatTag3dEnt)iTag;
                switch (matTag)
                {
                    case MuBan_MatTag3dEnt.eSolid:
                        returnType = iComType;//取构件本身
                        break;
                    case MuBan_MatTag3dEnt.eMbMmb:
                    case MuBan_MatTag3dEnt.eMbJhb:
                    case MuBan_MatTag3dEnt.eMbMjhb:
                    case MuBan_MatTag3dEnt.eMbZjhb:
                    case MuBan_MatTag3dEnt.eMbMxwb:
                        returnType = PmComTypeEnum.PmB3_YMb;
                        break;
                    case MuBan_MatTag3dEnt.eXliang_FM:
                    case MuBan_MatTag3dEnt.eXliang_FGG:
                    case MuBan_MatTag3dEnt.eXliang_GG:
                    case MuBan_MatTag3dEnt.eXliang_CG:
                    case MuBan_MatTag3dEnt.eXliang_GZG:
                    case MuBan_MatTag3dEnt.eXliang_MGZL:
                        returnType = PmComTypeEnum.PmB4_YLiang;
                        break;
                    case MuBan_MatTag3dEnt.eZliang_FM:
                    case MuBan_MatTag3dEnt.eZliang_FGG:
                    case MuBan_MatTag3dEnt.eZliang_GG:
                    case MuBan_MatTag3dEnt.eZliang_CG:
                    case MuBan_MatTag3dEnt.eZliang_GZG:
                    case MuBan_MatTag3dEnt.eZliang_MGZL:
                        returnType = PmComTypeEnum.PmB5_ZLiang;
                        break;
                    case MuBan_MatTag3dEnt.eBeamMbMmb:
                    case MuBan_MatTag3dEnt.eBeamMbJhb:
                    case MuBan_MatTag3dEnt.eBeamMbMjhb:
                    case MuBan_MatTag3dEnt.eBeamMbZjhb:
                    case MuBan_MatTag3dEnt.eBeamMbMxwb:
                    case MuBan_MatTag3dEnt.eBeamXliang_FM:
                    case MuBan_MatTag3dEnt.eBeamXliang_FGG:
                    case MuBan_MatTag3dEnt.eBeamXliang_GG:
                    case MuBan_MatTag3dEnt.eBeamXliang_CG:
                    case MuBan_MatTag3dEnt.eBeamXliang_GZG:
                    case MuBan_MatTag3dEnt.eBeamXliang_JG:
                    case MuBan_MatTag3dEnt.eBeamXliang_NJB:
                    case MuBan_MatTag3dEnt.eBeamXliang_BB:
                    case MuBan_MatTag3dEnt.eBeamZliang_FM:
                    case MuBan_MatTag3dEnt.eBeamZliang_FGG:
                    case MuBan_MatTag3dEnt.eBeamZliang_GG:
                    case MuBan_MatTag3dEnt.eBeamZliang_CG:
                    case MuBan_MatTag3dEnt.eBeamZliang_GZG:
                    case MuBan_MatTag3dEnt.eBeamZliang_JG:
                    case MuBan_MatTag3dEnt.eBeamZliang_NJB:
                    case MuBan_MatTag3dEnt.eBeamZliang_BB:
                    case MuBan_MatTag3dEnt.eYZzhuGu:
                    case MuBan_MatTag3dEnt.eZhuGuLuoMao:
                    case MuBan_MatTag3dEnt.eBeamBt:
                    case MuBan_MatTag3dEnt.eFixedSupport:
                    case MuBan_MatTag3dEnt.eXC_YM:
                    case MuBan_MatTag3dEnt.eXC_FM:
                    case MuBan_MatTag3dEnt.eXC_GG:
                    case MuBan_MatTag3dEnt.eXC_CG:
                    case MuBan_MatTag3dEnt.eXC_GZG:
                    case MuBan_MatTag3dEnt.eXC_JG:
                        returnType = PmComTypeEnum.PmB13_BeamYMb;
                        break;
                    // 加强部分
                    case MuBan_MatTag3dEnt.eKj:
                    case MuBan_MatTag3dEnt.eSKj:
                    case MuBan_MatTag3dEnt.eKjXz:
                    case MuBan_MatTag3dEnt.eKjDj:
                    case MuBan_MatTag3dEnt.eGjjjd:
                        returnType = PmComTypeEnum.PmB6_KuaijiaRule;
                        break;
                    // 混工的模板，混工上部按照板显示
                    case MuBan_MatTag3dEnt.eHgCommon:
                    case MuBan_MatTag3dEnt.eHgStandard:
                        returnType = PmComTypeEnum.PmB1_LuoGuan;
                        break;
                    default:
                        break;
                }
            }
            else if (400 == (int)typeID)
            {
                MuBan_MatTag3dEnt matTag = (MuBan_MatTag3dEnt)iTag;
                switch (matTag)
                {
                    case MuBan_MatTag3dEnt.eSolid:
                        returnType = iComType;//取构件本身
                        break;
                    case MuBan_MatTag3dEnt.eMbMmb:
                    case MuBan_MatTag3dEnt.eMbJhb:
                    case MuBan_MatTag3dEnt.eMbMjhb:
                    case MuBan_MatTag3dEnt.eMbZjhb:
                    case MuBan_MatTag3dEnt.eMbMxwb:
                        returnType = PmComTypeEnum.PmB3_YMb;
                        break;
                    case MuBan_MatTag3dEnt.eXliang_FM:
                    case MuBan_MatTag3dEnt.eXliang_FGG:
                    case MuBan_MatTag3dEnt.eXliang_GG:
                    case MuBan_MatTag3dEnt.eXliang_CG:
                    case MuBan_MatTag3dEnt.eXliang_GZG:
                    case MuBan_MatTag3dEnt.eXliang_MGZL:
                        returnType = PmComTypeEnum.PmB4_YLiang;
                        break;
                    case MuBan_MatTag3dEnt.eZliang_FM:
                    case MuBan_MatTag3dEnt.eZliang_FGG:
                    case MuBan_MatTag3dEnt.eZliang_GG:
                    case MuBan_MatTag3dEnt.eZliang_CG:
                    case MuBan_MatTag3dEnt.eZliang_GZG:
                    case MuBan_MatTag3dEnt.eZliang_MGZL:
                        returnType = PmComTypeEnum.PmB5_ZLiang;
                        break;
                    // 加强部分
                    case MuBan_MatTag3dEnt.eKj:
                    case MuBan_MatTag3dEnt.eSKj:
                    case MuBan_MatTag3dEnt.eKjXz:
                    case MuBan_MatTag3dEnt.eKjDj:
                    case MuBan_MatTag3dEnt.eGjjjd:
                        returnType = PmComTypeEnum.PmB6_KuaijiaRule;
                        break;
                    default:
                        break;
                }
            }
            else if (PmComTypeEnum.PmB1_LuoGuan == iComType)
            {
                // For PmB1_LuoGuan only secondary beam tags and the five reinforcement tags change
                // the result; panel and main beam tags keep it as PmB1_LuoGuan.
                MuBan_MatTag3dEnt matTag = (MuBan_MatTag3dEnt)iTag;
                switch (matTag)
                {
                    case MuBan_MatTag3dEnt.eZliang_FM:
                    case MuBan_MatTag3dEnt.eZliang_FGG:
                    case MuBan_MatTag3dEnt.eZliang_GG:
                    case MuBan_MatTag3dEnt.eZliang_CG:
                    case MuBan_MatTag3dEnt.eZliang_GZG:
                    case MuBan_MatTag3dEnt.eZliang_MGZL:
                        returnType = PmComTypeEnum.PmB5_ZLiang;
                        break;
                    // 加强部分
                    case MuBan_MatTag3dEnt.eKj:
                    case MuBan_MatTag3dEnt.eSKj:
                    case MuBan_MatTag3dEnt.eKjXz:
                    case MuBan_MatTag3dEnt.eKjDj:
                    case MuBan_MatTag3dEnt.eGjjjd:
                        returnType = PmComTypeEnum.PmB6_KuaijiaRule;
                        break;
                    default:
                        break;
                }
            }
            else if (PmComTypeEnum.PmB_LiGan == iComType)
            {
                // For PmB_LiGan only the five reinforcement tags change the result.
                MuBan_MatTag3dEnt matTag = (MuBan_MatTag3dEnt)iTag;
                switch (matTag)
                {
                    // 加强部分
                    case MuBan_MatTag3dEnt.eKj:
                    case MuBan_MatTag3dEnt.eSKj:
                    case MuBan_MatTag3dEnt.eKjXz:
                    case MuBan_MatTag3dEnt.eKjDj:
                    case MuBan_MatTag3dEnt.eGjjjd:
                        returnType = PmComTypeEnum.PmB6_KuaijiaRule;
                        break;
                    default:
                        break;
                }
            }
            else if (PmComTypeEnum.PmB_ShuiPingGan == iComType)
            {
                // PmB_ShuiPingGan, like PmB_XieGan below, takes just eKj, eSKj and eKjXz; eKjDj
                // and eGjjjd keep the input type for these two.
                MuBan_MatTag3dEnt matTag = (MuBan_MatTag3dEnt)iTag;
                switch (matTag)
                {
                    case MuBan_MatTag3dEnt.eKj:
                    case MuBan_MatTag3dEnt.eSKj:
                    case MuBan_MatTag3dEnt.eKjXz:
                        returnType = PmComTypeEnum.PmB6_KuaijiaRule;
                        break;
                    default:
                        break;
                }
            }
            else if (PmComTypeEnum.PmB_XieGan == iComType)
            {
                MuBan_MatTag3dEnt matTag = (MuBan_MatTag3dEnt)iTag;
                switch (matTag)
                {
                    case MuBan_MatTag3dEnt.eKj:
                    case MuBan_MatTag3dEnt.eSKj:
                    case MuBan_MatTag3dEnt.eKjXz:
                        returnType = PmComTypeEnum.PmB6_KuaijiaRule;
                        break;
                    default:
                        break;
                }
            }
            // Every branch only assigns returnType, so this single exit returns either the
            // remapped type or the input unchanged.
            return returnType;
        }

        //解析几何体获取构件的信息
        public bool DoAnaylseEntData(int iGjId, PmComTypeEnum iComType, int[] comTypeArr, ref List<CDataInfo> dataInfoList)
        {
            // Asks the native side for the serialized entity data of component iGjId and appends
            // matching records to dataInfoList; the list is never cleared here, so repeated calls
            // accumulate, and it must be non-null whenever a record is kept, or the Add throws.
            CPmArchiveBase dataArchive = new CPmArchiveBase();
            // ptrData and iDataLen start empty and are filled in by the native call through ref.
            IntPtr ptrData = new System.IntPtr(0);
            int iDataLen = 0;
            int iRes = PMOutPutInterface.OutPutEnt3d_DoAnaylseEntData(iGjId, ref ptrData, ref iDataLen);
            // On a nonzero code the method returns false before touching ptrData or the list.
            if (iRes != 0)
            {
                return false;
            }
            // The buffer is loaded into the archive and the archive is moved to its start before
            // the reads below.
            dataArchive.AddData(ptrData, iDataLen);
            dataArchive.SeekToStart();

            // The native buffer is released after it is loaded and before any read, so every later
            // return, including the false one below, comes after the release; AddData has to stay
            // ahead of this line.
            PMOutPutInterface.DeleteMem(ptrData);
            int dataCount = 0;
            // The first int is a block count, and exactly one block is accepted; a count of 0 or
            // 2, for example, returns false with no records added.
            dataArchive.ReadData(ref dataCount);
            if (dataCount != 1)
            {
                return false;
            }
            int dataListCount = 0;
            // The second int gives how many CDataInfo records follow; a count of 0 or less skips
            // the loop and still returns true.
            dataArchive.ReadData(ref dataListCount);
            for (int i = 0; i < dataListCount; i++)
            {
                CDataInfo dataInfo = new CDataInfo();
                // Each record is unserialized before the filter runs, even if it is then skipped,
                // because the archive is read in sequence and skipping a read would misalign every
                // record after it.
                dataInfo.UnSerialize(dataArchive);
                //和云图材料显示方式相符合的类型才执行后续操作
                if (comTypeArr != null)
                {
                    // For example, with iComType in group 100 and a record tagged eMbJhb, the
                    // mapped value is PmB3_YMb, and the record is kept only if comTypeArr holds
                    // that value as an int.
                    int deResult = (int)TraceWorldDraw_ComType(iComType, dataInfo.GetTag()); 
                    int index = Array.IndexOf<int>(comTypeArr, deResult);
                    if (-1 == index)
                    {
                        continue;
                    }
                }
                dataInfoList.Add(dataInfo);
            }
            // True means the data was read, not that any record was kept; a filter that rejects
            // everything still returns true.
            return true;
        }
        
        /// <summary>
        /// Tags read from the data are cast straight to this enum, so its numbers must match the
        /// ones in the data. Members without an initializer count up from 0 in declared order
        /// (eSolid is 0, eLgCommon 1, and so on), so inserting, removing or reordering a member
        /// shifts every later value; ePkCt alone is pinned to 101.
        /// </summary>
        private enum MuBan_MatTag3dEnt : int
        {
            eSolid,          //标准杆件
            /// <summary>
            /// eLgCommon, eLgGj, eHG_FDG and the other support-frame tags up to eDzCg appear in no
            /// switch, so they always keep the input type.
            /// </summary>
            eLgCommon,
            eLgGj,
            eHgCommon,
            eHgStandard,     //标准杆件
            eHG_FDG,         //刀
            eSdgCommon,
            eSdgStandard,    //标准杆件
            eHorJdcCommon,
            eHorXg,          //横向斜杆
            eVerJdcCommon,
            eVerXg,          //竖向斜杆
            eLqj,
            eTz,
            eKj,
            eSKj,
            eKjXz,
            eKjDj,
            eGjjjd,
            eDzKt,     //底支框体
            eDzGd,     //底支钢动
            eDzMdb,    //斜撑
            eDzCg,     //可调托座

            eMbMmb,               //模板大块
            eMbJhb,
            eMbMjhb,
            eMbZjhb,
            eMbMxwb,
            eXliang_FM,         //芬兰木主楞-芬兰
            eXliang_FGG,      //芬兰木主楞-方钢
            eXliang_GG,       //芬兰木主楞-钢管
            eXliang_CG,        //芬兰木主楞-槽钢
            eXliang_GZG,     //芬兰木主楞-钢制梁
            eXliang_MGZL,     //芬兰木主楞-木钢组梁
            eZliang_FM,         //芬兰木次楞-芬兰
            eZliang_FGG,      //芬兰木次楞-方钢
            eZliang_GG,       //芬兰木次楞-钢管
            eZliang_CG,        //芬兰木次楞-槽钢
            eZliang_GZG,     //芬兰木次楞-钢制梁
            eZliang_MGZL,     //芬兰木次楞-木钢组梁

            /// <summary>
            /// The beam formwork tags map to a different display type in each of groups 100, 200
            /// and 300, and are not remapped in group 400.
            /// </summary>
            eBeamMbMmb,           //梁模板-模板
            eBeamMbJhb,           //梁模板-胶合板
            eBeamMbMjhb,           //梁模板-酚醛胶合板
            eBeamMbZjhb,           //梁模板-竹胶合板
            eBeamMbMxwb,          //梁模板-木地面板

            eBeamXliang_FM,     //航站楼-梁支撑体系上主龙骨-芬兰木
            eBeamXliang_FGG,  //航站楼-梁支撑体系上主龙骨-方钢
            eBeamXliang_GG,   //航站楼-梁支撑体系上主龙骨-钢管
            eBeamXliang_CG,    //航站楼-梁支撑体系上主龙骨-槽钢
            eBeamXliang_GZG, //航站楼-梁支撑体系上主龙骨-钢制梁
            eBeamXliang_JG,     //航站楼-梁支撑体系上主龙骨-铝木桁架
            eBeamXliang_NJB, //航站楼-梁支撑体系上主龙骨-胶合板拼桁架
            eBeamXliang_BB,    //航站楼-梁支撑体系上主龙骨-木拼板梁
            eBeamZliang_FM,     //航站楼-梁支撑体系上次龙骨-芬兰木
            eBeamZliang_FGG,  //航站楼-梁支撑体系上次龙骨-方钢
            eBeamZliang_GG,   //航站楼-梁支撑体系上次龙骨-钢管
            eBeamZliang_CG,    //航站楼-梁支撑体系上次龙骨-槽钢
            eBeamZliang_GZG, //航站楼-梁支撑体系上次龙骨-钢制梁
            eBeamZliang_JG,     //航站楼-梁支撑体系上次龙骨-铝木桁架
            eBeamZliang_NJB, //航站楼-梁支撑体系上次龙骨-胶合板拼桁架
            eBeamZliang_BB,    //航站楼-梁支撑体系上次龙骨-木拼板梁
            eYZzhuGu,              //航站楼-框架支撑体系-框架架管
            eZhuGuLuoMao,      //航站楼-碗扣托架-可调托座
            eBeamBt,          //航站楼-框架支撑体系-框架板托称
            eFixedSupport,    //航站楼-框架支撑体系-固定件

            /// <summary>
            /// The eXC_ tags are remapped only in groups 200 and 300.
            /// </summary>
            eXC_YM,   //箱梁-模板
            eXC_FM,   //箱梁-芬兰木
            eXC_GG,   //箱梁-钢管
            eXC_CG,   //箱梁-槽钢
            eXC_GZG,//箱梁-钢制梁
            eXC_JG,   //箱梁-铝木桁架

            /// <summary>
            /// The e2Zliang tags are remapped only in group 100, where they join the secondary beam
            /// tags under PmB5_ZLiang.
            /// </summary>
            e2Zliang_FM,         //芬兰木-第二道次龙骨
            e2Zliang_FGG,      //芬兰木-第二道次龙骨
            e2Zliang_GG,       //芬兰木-第二道次龙骨
            e2Zliang_CG,        //芬兰木-第二道次龙骨
            e2Zliang_GZG,     //芬兰木-第二道次龙骨
            e2Zliang_MGZL,     //芬兰木-第二道次龙骨

            //配材绘图需求：从小数据包导入的miner构件显示需要标出特殊构件，构件行为：eStandMuban：标准模板 eNoStandMuban：活动模板
            eStandMuban,
            /// <summary>
            /// eStandMuban, eNoStandMuban and eSpecialMuban are matched by no switch in this class,
            /// so they keep the input type.
            /// </summary>
            eNoStandMuban,
            eSpecialMuban,
            /// <summary>
            /// ePkCt is likewise matched by no switch.
            /// </summary>
            ePkCt = 101,              //支撑-盘扣承托

        }
    }
}
