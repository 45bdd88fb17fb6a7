/*
 * Builds and decodes the byte messages that pass over WM_COPYDATA between this process and a
 * separate Hoops display window. Each byte-returning builder starts a fresh CPmArchiveBase and
 * writes an Int16 message id and then an int that is either a fixed 2 or a version 2. It then
 * appends fields and length-prefixed strings through SetData (ASCII) or SetGB2312Data, copies the
 * bytes out and disposes the archive. BuildSendOutCopyData puts those bytes in unmanaged memory,
 * and the SendMessage wrapper sends and frees them. Incoming CopyData is copied into the shared
 * _archive field, and ParseMessage reads the header and then the body chosen by message id and,
 * for commands, by command number. The archive has no field tags, so every read must follow the
 * sender's write order exactly.
 */
using VeldeVo.Common.MFCDll;
using VeldeVo.Log;
using VeldeVo.TORMEZO.Old.Data;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.Projection;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.InteropServices;

namespace VeldeVo.TORMEZO.Old.HoopsShow.WinMessages
{
    /// <summary>
    /// A singleton: the private constructor and GetInstance make every caller share one instance,
    /// and so share the _archive field that both parse methods overwrite.
    /// </summary>
    public class MessageHelper
    {
        /// <summary>
        /// This is the Win32 WM_COPYDATA message number. The receiver's buffer pointer is valid
        /// only while it handles the message, which is why the wrapper frees the buffer right after
        /// SendMessage returns.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// Created lazily by GetInstance. The locker object guards only that creation and no other
        /// member.
        /// </summary>
        private static MessageHelper _uniqueInstance = null;
        private static readonly object locker = new object();

        /// <summary>
        /// Holds the archive of the message currently being parsed. Each call to a parse method
        /// replaces it, so its content only has meaning during one call.
        /// </summary>
        private CPmArchiveBase _archive = null;

        /// <summary>   
        /// 发送信息   
        /// </summary>   
        /// <param name="wnd">窗口句柄</param>   
        /// <param name="msg">消息类型</param>   
        /// <param name="wp">附件消息2</param>   
        /// <param name="lpData">附件消息1</param>   
        /// <returns></returns>   
        [DllImport("User32.dll")]
        public static extern int SendMessage(IntPtr wnd, int msg, int wp, ref CopyData lpData);
        /// <summary>
        /// Win32 ShowWindow import. nCmdShow takes the standard SW_ show-state values.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int ShowWindow(IntPtr hwnd, int nCmdShow);

        /// <summary>
        /// Private so that instances can come only from GetInstance.
        /// </summary>
        private MessageHelper()
        {

        }

        /// <summary>
        /// 获取MessageHelper 的实例
        /// </summary>
        /// <returns></returns>
        public static MessageHelper GetInstance()
        {
            // This first check runs without the lock, so calls after the instance exists never
            // take it.
            if (_uniqueInstance == null)
            {
                lock (locker)
                {
                    // Checked again inside the lock so that two threads that both saw null cannot
                    // each create an instance.
                    if (_uniqueInstance == null)
                    {
                        _uniqueInstance = new MessageHelper();
                    }
                }
            }
            return _uniqueInstance;
        }

        /// <summary>
        /// 解析hoopsohost主程序发过来的命令消息
        /// </summary>
        /// <param name="copyData">copyData</param>
        /// <returns></returns>
        public MessageBodyBase ParseCommandMessage(CopyData copyData)
        {
            //copy数据
            byte[] data = new byte[copyData.cbData];
            // All cbData bytes are copied out at once, because the sender's lpData pointer is only
            // valid while the WM_COPYDATA message is being handled.
            Marshal.Copy(copyData.lpData, data, 0, data.Length);

            _archive = new CPmArchiveBase();
            _archive.AddData(data, data.Length);
            _archive.SeekToStart();

            //id
            Int16 id = 0;

            //长度
            int length = 0;

            // Reads the header in the order the builders write it: the Int16 id first, then the
            // int length.
            _archive.ReadData(ref id);

            _archive.ReadData(ref length);

            MessageBodyBase messageBody = null;

            return messageBody;
        }

        /// <summary>
        /// 解析消息体
        /// </summary>
        /// <param name="copyData">copdtData数据</param>
        /// <returns>messageBody</returns>
        public MessageBodyBase ParseMessage(CopyData copyData)
        {
            //copy数据
            byte[] data = new byte[copyData.cbData];
            // The array is sized from cbData, so data.Length equals the byte count the sender
            // declared when it built the CopyData.
            Marshal.Copy(copyData.lpData, data, 0, data.Length);

            // Each parse starts from a fresh archive stored in _archive. The Set helpers stage
            // their bytes in their own archives.
            _archive = new CPmArchiveBase();
            _archive.AddData(data, data.Length);
            _archive.SeekToStart();

            //id
            Int16 id = 0;

            //长度
            int length = 0;

            // The id read here selects the body layout. An id that no case matches leaves
            // messageBody null, so the method returns null for it.
            _archive.ReadData(ref id);

            // length does not bound any of the body reads below. It is only copied into MsgLength
            // of whichever body gets built.
            _archive.ReadData(ref length);

            MessageBodyBase messageBody = null;

            switch (id)
            {
                case (int)ProtocelId.eHoops_MSG_ID_SHAKE_HAND:
                    MessageBodyShake messageBodyShake = new MessageBodyShake();
                    messageBody = messageBodyShake;
                    messageBody.MsgId = ProtocelId.eHoops_MSG_ID_SHAKE_HAND;
                    messageBody.MsgLength = length;
                    // The window handle is read as a 32-bit int and later cast to IntPtr for
                    // HoopsHandle, so the handle travels in 32 bits on the wire.
                    int hwnd = 0;
                    int processId = 0;

                    int isExistAnm = 0;
                    // The handshake body is window handle, process id, then a third Int32, all
                    // read in that order even when a value is not used. ProcessId is assigned from
                    // the second value.
                    _archive.ReadData(ref hwnd);
                    _archive.ReadData(ref processId);
                    _archive.ReadData(ref isExistAnm);
                    //保存HoopsShow的句柄
                    messageBodyShake.HoopsHandle = (IntPtr)hwnd;
                    //ProcessId
                    messageBodyShake.ProcessId = processId;

                    break;
                // The progress body holds a current int, a total int and a GB2312 text. For
                // example, 3 and 10 give CurrProgress 3 and TotalProgress 10, followed by the info
                // text.
                case (int)ProtocelId.eHoops_MGS_ID_PROGRESSINFO:
                    MessageBodyProgress messageBodyProgress = new MessageBodyProgress();
                    messageBody = messageBodyProgress;
                    messageBody.MsgId = ProtocelId.eHoops_MGS_ID_PROGRESSINFO;
                    messageBody.MsgLength = length;
                    int currProgress = 0;
                    int totalProgress = 0;
                    string info = string.Empty;

                    _archive.ReadData(ref currProgress);
                    _archive.ReadData(ref totalProgress);
                    // GetGb2312Data throws InvalidDataException when the length prefix is negative
                    // or too large, and that exception leaves ParseMessage.
                    GetGb2312Data(_archive, ref info);
                    messageBodyProgress.CurrProgress = currProgress;
                    messageBodyProgress.TotalProgress = totalProgress;
                    messageBodyProgress.Info = info;
                    break;

                // The segment-result body holds a record count, then for each record a floor,
                // component type, component id, GB2312 object id, a value count and that many
                // pairs of GB2312 segment name and double percent.
                case (int)ProtocelId.eHoops_MGS_ID_CALBASEMENTRESULT:
                    MessageBodyCalcSegmentResult messageBodyCalcSegmentResult = new MessageBodyCalcSegmentResult();
                    messageBody = messageBodyCalcSegmentResult;
                    messageBody.MsgId = ProtocelId.eHoops_MGS_ID_CALBASEMENTRESULT;
                    messageBody.MsgLength = length;

                    int recNum = 0;
                    // recNum comes from the peer and drives the loop as read. A count of zero or
                    // below yields an empty RecList.
                    _archive.ReadData(ref recNum);
                    messageBodyCalcSegmentResult.RecNum = recNum;

                    int floorId = 0;
                    int comType = 0;
                    int comId = 0;
                    int valueNum = 0;
                    // objId and segment are reused on every pass, but GetGb2312Data assigns them
                    // before each store, so no text carries over from one record to the next.
                    string objId = string.Empty;
                    string segment = string.Empty;
                    double percent = 0;

                    List<MessageBodyCalcSegmentResultItem> recList = new List<MessageBodyCalcSegmentResultItem>();

                    for (int j = 0; j < recNum; j++)
                    {
                        MessageBodyCalcSegmentResultItem modelItem = new MessageBodyCalcSegmentResultItem();
                        // Fields are read as floor, type, id, which is not the order the
                        // properties are assigned below. Only the read order has to match the
                        // sender.
                        _archive.ReadData(ref floorId);
                        _archive.ReadData(ref comType);

                        _archive.ReadData(ref comId);
                        modelItem.FloorId = floorId;
                        modelItem.ComId = comId;
                        modelItem.ComType = comType;

                        GetGb2312Data(_archive, ref objId);
                        modelItem.ObjId = objId;

                        // For example, a valueNum of 2 reads two segment/percent pairs into
                        // ValueList before the next record's floor id is read.
                        _archive.ReadData(ref valueNum);
                        List<MessageBodyCalcSegmentResultValue> valueList = new List<MessageBodyCalcSegmentResultValue>();
                        for (int i = 0; i < valueNum; i++)
                        {
                            MessageBodyCalcSegmentResultValue modelValue = new MessageBodyCalcSegmentResultValue();
                            GetGb2312Data(_archive, ref segment);
                            modelValue.Segment = segment;
                            _archive.ReadData(ref percent);
                            modelValue.Percent = percent;
                            valueList.Add(modelValue);
                        }
                        modelItem.ValueList = valueList;
                        recList.Add(modelItem);
                    }

                    messageBodyCalcSegmentResult.RecList = recList;
                    break;
                // A command message carries an int command number right after the header. That
                // number, not the message id, picks the inner case.
                case (int)ProtocelId.eHoops_MSG_ID_COMMAND:
                    //命令编号
                    var commandId = 0;

                    _archive.ReadData(ref commandId);
                    // A command number with no case, and the two cases at the end with empty
                    // bodies, leave messageBody null.
                    switch (commandId)
                    {
                        //选中构件
                        case (int)HoopsCommandType.eSelectEnt:
                            string selectData = string.Empty;
                            // The selection payload is kept as the raw GB2312 string in ComObjs
                            // and is not split here.
                            GetGb2312Data(_archive, ref selectData);
                            MessageBodySelectEnt messageBodySelectEnt = new MessageBodySelectEnt();
                            messageBodySelectEnt.CommandID = (int)HoopsCommandType.eSelectEnt;
                            messageBodySelectEnt.ComObjs = selectData;
                            messageBody = messageBodySelectEnt;
                            messageBody.MsgId = ProtocelId.eHoops_MSG_ID_COMMAND;
                            messageBody.MsgLength = length;
                            break;

                        //播放到指定时间
                        case (int)HoopsCommandType.eCaturePlayCurTime:
                            string currTime = string.Empty;
                            // CurTime is passed on as text and is not parsed into a date here.
                            GetGb2312Data(_archive, ref currTime);
                            MessageBodyCaturePlay messageBodyCaturePlay = new MessageBodyCaturePlay();
                            messageBodyCaturePlay.CommandID = (int)HoopsCommandType.eCaturePlayCurTime;
                            messageBodyCaturePlay.CurTime = currTime;
                            messageBody = messageBodyCaturePlay;
                            messageBody.MsgId = ProtocelId.eHoops_MSG_ID_COMMAND;
                            messageBody.MsgLength = length;
                            break;
                        //右键参数
                        case (int)HoopsCommandType.eSendDlgInfo:
                            string menuData = "";
                            GetGb2312Data(_archive, ref menuData);
                            // Only a payload of exactly three underscore-separated parts is
                            // accepted, read as menu type, floor id and object id. For example,
                            // "2_15_301" gives Menu (MenuType)2, FloorID 15 and ObjID 301. Any
                            // other number of parts returns null.
                            if (!string.IsNullOrEmpty(menuData) && menuData.Split('_').Length == 3)
                            {
                                var arr = menuData.Split('_');
                                MessageBodyMenuCommad messageBodyMenuCommad = new MessageBodyMenuCommad();
                                messageBodyMenuCommad.CommandID = (int)HoopsCommandType.eSendDlgInfo;
                                // This case uses int.Parse, not the TryParse of the next two
                                // cases. A non-numeric part, as in "x_1_2", throws FormatException
                                // out of ParseMessage.
                                messageBodyMenuCommad.Menu = (MenuType)int.Parse(arr[0]);
                                messageBodyMenuCommad.FloorID = int.Parse(arr[1]);
                                messageBodyMenuCommad.ObjID = int.Parse(arr[2]);
                                messageBodyMenuCommad.MsgId = ProtocelId.eHoops_MSG_ID_COMMAND;
                                messageBodyMenuCommad.MsgLength = length;
                                messageBody = messageBodyMenuCommad;
                            }
                            break;

                        //--按构件动效分类显示二三维模型属性 
                        case (int)HoopsCommandType.eSendEntInfo:
                            string part = "";
                            GetGb2312Data(_archive, ref part);
                            // An empty payload returns null without building a body.
                            if (string.IsNullOrEmpty(part))
                            {
                                break;
                            }
                            string[] strPart = part.Split('_');
                            int objID = 0;
                            int attributeFloorId = 0;
                            // Expects exactly two numeric parts, floor first and object second.
                            // "7_88" gives FloorID 7 and ObjID 88, while "7_x" or "7_88_1" return
                            // null.
                            if (strPart.Length == 2 && int.TryParse(strPart[0], out attributeFloorId) && int.TryParse(strPart[1], out objID))
                            {
                                MessageBodyShowEntAttribute mesBodyShowEntAttribute = new MessageBodyShowEntAttribute();
                                mesBodyShowEntAttribute.CommandID = (int)HoopsCommandType.eSendEntInfo;
                                mesBodyShowEntAttribute.ObjID = objID;
                                mesBodyShowEntAttribute.FloorID = attributeFloorId;
                                mesBodyShowEntAttribute.MsgId = ProtocelId.eHoops_MSG_ID_COMMAND;
                                mesBodyShowEntAttribute.MsgLength = length;

                                messageBody = mesBodyShowEntAttribute;
                            }
                            break;
                        //获取构件标签字符串
                        case (int)HoopsCommandType.eLabelHandle:
                            string partValue = "";
                            GetGb2312Data(_archive, ref partValue);
                            if (string.IsNullOrEmpty(partValue))
                            {
                                break;
                            }
                            string[] strPartValue = partValue.Split('_');
                            int labelObjID = 0;
                            int labelFloorId = 0;
                            // Parses floor_object in the same way as the attribute case, but
                            // builds a label body.
                            if (strPartValue.Length == 2 && int.TryParse(strPartValue[0], out labelFloorId) && int.TryParse(strPartValue[1], out labelObjID))
                            {
                                MessageBodyShowEntLabel messageBodyShowEntLabel = new MessageBodyShowEntLabel();
                                messageBodyShowEntLabel.CommandID = (int)HoopsCommandType.eLabelHandle;
                                messageBodyShowEntLabel.ObjID = labelObjID;
                                messageBodyShowEntLabel.FloorID = labelFloorId;
                                messageBodyShowEntLabel.MsgId = ProtocelId.eHoops_MSG_ID_COMMAND;
                                messageBodyShowEntLabel.MsgLength = length;

                                messageBody = messageBodyShowEntLabel;
                            }
                            break;
                        case (int)HoopsCommandType.eSynchronizeOrbit:
                            string commandline = "";
                            // The orbit command line is passed on unparsed in CommandLine.
                            GetGb2312Data(_archive, ref commandline);
                            MessageBodySynOrbitCommand MessageBodySynOrbitCommand = new MessageBodySynOrbitCommand()
                            {
                                CommandID = (int)HoopsCommandType.eSynchronizeOrbit,
                                CommandLine = commandline,
                                MsgId = ProtocelId.eHoops_MSG_ID_COMMAND,
                                MsgLength = length
                            };
                            messageBody = MessageBodySynOrbitCommand;
                            break;
                        // This command and the next read nothing after the command number and
                        // return null.
                        case (int)HoopsCommandType.eUpdataWindowPos:
                            break;
                        case (int)HoopsCommandType.eSendLabelInfo:
                            break;
                    }

                    break;
            }

            // Only the archive is disposed here. The _archive reference stays set.
            _archive.Dispose();

            // Callers must handle null here, which covers unknown ids, unhandled commands and
            // rejected payloads.
            return messageBody;
        }

        /// <summary>
        /// 得到设置分辨率的命令
        /// </summary>
        /// <param name="commandStr">命令字符串</param>
        /// <returns></returns>
        public byte[] GetResizeCommandMessage(string commandStr)
        {
            // Layout is the Int16 command id, the int 2, command number 7, then the ASCII string
            // with its int byte-count prefix.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MSG_ID_COMMAND;
            archive.AddData(id);
            int length = 2;
            archive.AddData(length); //命令长度
            int comand = 7;
            archive.AddData(comand);
            SetData(archive, commandStr);
            // GetDataLen sizes the array exactly, so it holds everything written and nothing more.
            // The archive is disposed only after the copy.
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 得到机械手相关数据
        /// </summary>
        /// <param name="commandStr"></param>
        /// <returns></returns>
        public byte[] GetResizeHoopsAnmControlMessage(string commandStr)
        {
            // Uses the same layout as GetResizeCommandMessage with command number 46, and the
            // string is ASCII through SetData.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MSG_ID_COMMAND;
            archive.AddData(id);
            int length = 2;
            archive.AddData(length); //命令长度
            int comand = 46;
            archive.AddData(comand);
            SetData(archive, commandStr);
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        public byte[] GetSetHoopsAnmControlPointMessage(string date)
        {
            // Uses the same command layout with number 58. The date is sent as ASCII, so any
            // non-ASCII character becomes '?'.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MSG_ID_COMMAND;
            archive.AddData(id);
            int length = 2;
            archive.AddData(length); //命令长度
            int comand = 58; //按编号添加流程,只有一个，就是58
            archive.AddData(comand);
            SetData(archive, date);
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 获取5D构件消息
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="floorId"></param>
        /// <returns></returns>
        public byte[] GetBim5DEntMessage(DbDataReader dr, int floorId, string basePoint, int recNum, bool isProcessWorkseg, ProtocelId protocelId)
        {
            // The header is the id taken from protocelId, version 2, the ASCII base point string,
            // then the record-count slot.
            CPmArchiveBase archive = new CPmArchiveBase(100000);
            Int16 id = (short)protocelId; ;
            archive.AddData(id);
            //版本号 目前固定为2
            int ver = 2;
            archive.AddData(ver);
            SetData(archive, basePoint);
            // recNum is written before the rows are read and replaced in the bytes below by the
            // count of rows actually written.
            int countPos = archive.GetDataLen();
            // The recNum argument only reserves this slot. For example, a caller that passes 50
            // for a reader yielding 40 rows, 3 of them with empty EntInfo, gets 37 written here
            // once the slot is patched.
            archive.AddData(recNum);
            recNum = 0;
            while (dr.Read())
            {
                byte[] entInfo = null;
                entInfo = dr["EntInfo"] as byte[];
                // Rows without geometry are skipped and not counted.
                if (entInfo == null || entInfo.Length == 0)
                {
                    continue;
                }
                recNum++;
                // Each row holds the floorId parameter, the constant 1, ComType, the ASCII ObjID,
                // a work-segment string, Tag, the geometry byte count and the geometry bytes.
                archive.AddData(floorId);
                archive.AddData(1);
                archive.AddData(Convert.ToInt32(dr["ComType"]));
                SetData(archive, dr["ObjID"].ToString());
                //执行段处理逻辑
                if (isProcessWorkseg)
                {
                    //数据不为空且需要处理执行段
                    var workSeg = dr["WorkSegments"].ToString();
                    if (!string.IsNullOrEmpty(workSeg))
                    {
                        SetData(archive, workSeg);
                    }
                    else
                    {
                        SetData(archive, "0");
                    }
                }
                else
                {
                    SetData(archive, "0");
                }
                archive.AddData(Convert.ToInt32(dr["Tag"]));
                archive.AddData(entInfo.Length);
                archive.AddData(entInfo, entInfo.Length);
            }
            byte[] bytes = new byte[0];
            try
            {
                bytes = new byte[archive.GetDataLen()];
                archive.GetSafePtrData(ref bytes);
                // BitConverter writes the four bytes of recNum in machine byte order at countPos.
                // This must match how AddData(int) stored the placeholder.
                BitConverter.GetBytes(recNum).CopyTo(bytes, countPos);
            }
            catch (Exception ex)
            {
                // A failure while copying or patching is logged and rethrown. The finally block
                // disposes the archive on both paths.
                VeldeVo.Log.PmLog.Instance.Error(typeof(HoopsController), "GetBim5DEntMessage,Exception:{0}", ex);
                throw;
            }
            finally
            {
                archive.Dispose();
            }
            return bytes;
        }
        /// <summary>
        /// 获取5D构件消息
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="floorId"></param>
        /// <returns></returns>
        public byte[] GetBim5DCutEntMessage(DbDataReader dr, int floorId, string basePoint, int recNum, bool isProcessWorkseg)
        {
            // This cut variant uses the fixed message id 23, version 2 and the base point, then
            // writes recNum as passed. The count is not recomputed from the rows.
            CPmArchiveBase archive = new CPmArchiveBase(10000);
            Int16 id = 23;
            archive.AddData(id);
            //版本号 目前固定为2
            int ver = 2;
            archive.AddData(ver);
            SetData(archive, basePoint);
            archive.AddData(recNum);
            byte[] entInfo = null;
            while (dr.Read())
            {
                //generated floorID
                var genFloorId = Convert.ToInt32(dr["FloorID"]);
                archive.AddData(genFloorId);
                archive.AddData(1);
                var comType = Convert.ToInt32(dr["ComType"]);
                archive.AddData(comType);
                var objID = dr["ObjID"].ToString();
                SetData(archive, objID);
                // Here Tag comes before a constant 1 and the geometry length, and there is no
                // work-segment string, so rows differ in shape from those of GetBim5DEntMessage.
                archive.AddData(Convert.ToInt32(dr["Tag"]));
                archive.AddData(Convert.ToInt32(1));
                // Rows are not filtered on EntInfo here, so every row read is written.
                entInfo = dr["EntInfo"] as byte[];
                archive.AddData(entInfo.Length);
                archive.AddData(entInfo, entInfo.Length);
            }
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 获取5D构件消息
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="floorId"></param>
        /// <returns></returns>
        public void GetBim5DEntMessage(CPmArchiveBase outArchive, DbDataReader dr, int floorId, ref int recNum)
        {
            // Appends rows to a caller-owned archive with no header or count. recNum rises by one
            // per row, so a caller can run several readers into one archive and write the total
            // itself. This method does not dispose the archive.
            byte[] entInfo = null;
            while (dr.Read())
            {
                // Each row holds floorId, 1, ComType, the ASCII ObjID, Tag, the geometry length
                // and the geometry, with no work-segment field.
                outArchive.AddData(floorId);
                outArchive.AddData(1);
                outArchive.AddData(Convert.ToInt32(dr["ComType"]));
                SetData(outArchive, dr["ObjID"].ToString());
                outArchive.AddData(Convert.ToInt32(dr["Tag"]));
                entInfo = dr["EntInfo"] as byte[];
                outArchive.AddData(entInfo.Length);
                outArchive.AddData(entInfo, entInfo.Length);
                recNum = recNum + 1;
            }
        }

        /// <summary>
        /// 获取动效构件消息
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="floorId"></param>
        /// <returns></returns>
        public byte[] GetBim5DAnmMessage(DbDataReader dr, int floorId, string basePoint, int recNum)
        {
            // The header is the id, version 2, an extra constant 1 and the base point, then a
            // count slot that is patched after the loop as in GetBim5DEntMessage.
            CPmArchiveBase archive = new CPmArchiveBase(10000);
            ////按编号添加流程，只有1个，就是21
            Int16 id = (int)ProtocelId.eHoops_MGS_ID_BIM5DCAMERACATURE;
            archive.AddData(id);
            //版本号 目前固定为2
            int ver = 2;
            archive.AddData(ver);
            archive.AddData(1);
            SetData(archive, basePoint);
            // recNum is written before the rows are read and replaced in the bytes below by the
            // count of rows actually written.
            int countPos = archive.GetDataLen();
            archive.AddData(recNum);
            recNum = 0;
            while (dr.Read())
            {
                // A row lacking either date, whether as DBNull or as empty text, is skipped and
                // not counted.
                if (dr["StartDate"] == DBNull.Value || dr["FinishDate"] == DBNull.Value ||
                    string.IsNullOrEmpty(dr["FinishDate"].ToString()) ||
                    string.IsNullOrEmpty(dr["StartDate"].ToString()))
                    continue;
                var startDate = DateProcess.ToDateTime(Convert.ToString(dr["StartDate"]));
                // A parsed year of 1970 also skips the row. The start and finish dates are each
                // checked on their own.
                if (startDate.Year == 1970)
                {
                    continue;
                }
                var finishDate = DateProcess.ToDateTime(Convert.ToString(dr["FinishDate"]));
                if (finishDate.Year == 1970)
                {
                    continue;
                }
                recNum++;
                // Each row holds 1, ComType, the ASCII ObjID, the start and finish dates as GB2312
                // yyyy-MM-dd strings of ten bytes each after an int prefix, Tag, the geometry
                // length and the geometry. No floor id is written.
                archive.AddData(1);
                archive.AddData(Convert.ToInt32(dr["ComType"]));
                SetData(archive, dr["ObjID"].ToString());
                SetGB2312Data(archive, startDate.ToString("yyyy-MM-dd"));
                SetGB2312Data(archive, finishDate.ToString("yyyy-MM-dd"));
                archive.AddData(Convert.ToInt32(dr["Tag"]));
                byte[] entInfo = null;
                entInfo = dr["EntInfo"] as byte[];
                archive.AddData(entInfo.Length);
                archive.AddData(entInfo, entInfo.Length);
            }
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            // Replaces the placeholder with the number of rows that passed the date checks.
            BitConverter.GetBytes(recNum).CopyTo(bytes, countPos);
            archive.Dispose();
            return bytes;
        }



        /// <summary>
        /// 得到分段信息对应的字节数组
        /// </summary>
        /// <param name="entList">模型数据列表</param>
        /// <returns></returns>
        public byte[] GetSegmentMessage(List<ModelBasementEntX> entList)
        {
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MGS_ID_BASEMENTINFO; //按编号添加流程，只有1个，就是17
            archive.AddData(id);
            //版本号 目前固定为2
            int ver = 2;
            archive.AddData(ver);
            // The count written here excludes items that the loop skips for an empty name or
            // geometry.
            archive.AddData(entList.Count(m => !string.IsNullOrEmpty(m.ComName) && !string.IsNullOrEmpty(m.EntInfo)));
            foreach (var item in entList)
            {
                if (string.IsNullOrEmpty(item.ComName) || string.IsNullOrEmpty(item.EntInfo))
                {
                    continue;
                }
                // Each item writes its floor, the GB2312 component name (so Chinese names
                // survive), the ASCII geometry string, the ASCII id text, then Height with no
                // cast.
                archive.AddData(item.FloorID);
                SetGB2312Data(archive, item.ComName);
                SetData(archive, item.EntInfo);
                SetData(archive, item.ID.ToString());
                archive.AddData(item.Height);
            }
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 得到分段信息对应的字节数组
        /// </summary>
        /// <param name="ds">模型数据</param>
        /// <returns></returns>
        public byte[] GetSegmentCalcMessage(DataSet ds, int floorId)
        {
            // The count is the full row count of the first table. No rows are skipped, so every
            // row needs EntInfo bytes for the Length read below.
            CPmArchiveBase archive = new CPmArchiveBase();

            Int16 id = (int)ProtocelId.eHoops_MGS_ID_CALBASEMENT; //计算构件分段消息

            archive.AddData(id);
            //版本号 目前固定为2
            int ver = 2;
            archive.AddData(ver);
            archive.AddData(ds.Tables[0].Rows.Count);
            byte[] entInfo = null;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Every row uses the floorId parameter. GetSegmetCalcMessage writes the same
                // layout but takes the floor from each row.
                archive.AddData(floorId);
                archive.AddData(Convert.ToInt32(dr["ComType"]));
                archive.AddData(Convert.ToInt32(dr["ComID"]));
                SetData(archive, dr["ObjID"].ToString());
                entInfo = dr["EntInfo"] as byte[];
                archive.AddData(entInfo.Length);
                archive.AddData(entInfo, entInfo.Length);
            }
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 得到Hoops命令行的字节数组
        /// </summary>
        /// <param name="command">命令编号</param>
        /// <returns></returns>
        public byte[] GetHoopsCommandMessage(HoopsCommandType command, string content = null)
        {
            // Writes the command layout with content as GB2312 text. When content is null or empty
            // nothing follows the command number, so the peer gets no string field at all, not an
            // empty one. Three ASCII letters, for example, add an int 3 and three bytes.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MSG_ID_COMMAND;
            archive.AddData(id);
            int length = 2; //2个字节
            archive.AddData(length); //长度2个字节，命令编号2个字节
            int comand = (int)command;
            archive.AddData(comand);
            if (!string.IsNullOrEmpty(content))
            {
                SetGB2312Data(archive, content);
            }

            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }


        /// <summary>
        /// 需要删除的分段构件
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public byte[] GetDeleteSegmentCommandMessage(string content)
        {
            // Command 21 with an ASCII string. GetClearAxisMessage builds the same bytes for the
            // same string.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MSG_ID_COMMAND;
            archive.AddData(id);
            int length = 2; //2个字节
            archive.AddData(length); //长度2个字节，命令编号2个字节
            int comand = 21;
            archive.AddData(comand);
            SetData(archive, content);
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }
        /// <summary>
        /// 得到图片生成消息
        /// </summary>
        /// <param name="strPicPath">图片路径及文件名</param>
        /// <param name="width">图片宽</param>
        /// <param name="height">图片高</param>
        /// <returns></returns>
        public byte[] GetHoopsSnapshotMessage(string strPicPath, int width, int height)
        {
            // The snapshot layout is the id, the int 2, the GB2312 path (so Chinese folder names
            // survive), the width, then the height.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MSG_ID_OUTPUTPIC;
            archive.AddData(id);
            int length = 2; //2个字节
            archive.AddData(length);
            SetGB2312Data(archive, strPicPath);
            archive.AddData(width);
            archive.AddData(height);
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 得到显示二、三维界面消息
        /// </summary>
        /// <param name="show">二、三维</param>
        /// <returns></returns>
        public byte[] GetShowWindow(int show)
        {
            // show is sent as decimal text under command 36. For example, 1 becomes the one-byte
            // string "1" with a prefix of 1.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MSG_ID_COMMAND;
            archive.AddData(id);
            int length = 2; //2个字节
            archive.AddData(length); //长度2个字节，状态1个字节
            int comand = 36;
            archive.AddData(comand);
            SetData(archive, show.ToString());
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 得到二维三维显示切换消息
        /// </summary>
        /// <param name="plane">二、三维</param>
        /// <returns></returns>
        public byte[] GetShowPlane(string plane)
        {
            // Command 37 carries plane as ASCII text.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MSG_ID_COMMAND;
            archive.AddData(id);
            int length = 2; //2个字节
            archive.AddData(length); //长度2个字节，状态1个字节
            int comand = 37;
            archive.AddData(comand);
            SetData(archive, plane);
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 得到筛选构建整合的字节数组
        /// </summary>
        /// <param name="components">构建类别</param>
        /// <returns></returns>
        public byte[] GetComponentFilterMessage(int componentNum, IEnumerable<int> components, int floorNum, IEnumerable<int> floorIds, int displayMode)
        {
            // The layout is the id, version 2, displayMode, a constant 1, componentNum, each
            // component, floorNum, then each floor id.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MSG_ID_LAYERSHOW;
            archive.AddData(id);
            //版本号 目前固定为2
            int ver = 2;
            archive.AddData(ver);
            archive.AddData(displayMode);
            archive.AddData(1);
            // componentNum and floorNum are written as given and not checked against the
            // sequences, so the reader relies on callers passing matching counts. For example,
            // components {3,5} needs a componentNum of 2.
            archive.AddData(componentNum);
            foreach (var item in components)
            {
                archive.AddData(item);
            }
            archive.AddData(floorNum);
            foreach (var item in floorIds)
            {
                archive.AddData(item);
            }
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 获取分段计算的消息体
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public byte[] GetSegmetCalcMessage(DataSet ds)
        {
            // Same as GetSegmentCalcMessage, except that each row supplies its own FloorID.
            CPmArchiveBase archive = new CPmArchiveBase();

            Int16 id = (int)ProtocelId.eHoops_MGS_ID_CALBASEMENT; //按编号添加流程，只有1个，就是18

            archive.AddData(id);
            //版本号 目前固定为2
            int ver = 2;
            archive.AddData(ver);
            archive.AddData(ds.Tables[0].Rows.Count);
            byte[] entInfo = null;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                archive.AddData(Convert.ToInt32(dr["FloorID"]));
                archive.AddData(Convert.ToInt32(dr["ComType"]));
                archive.AddData(Convert.ToInt32(dr["ComID"]));
                SetData(archive, dr["ObjID"].ToString());
                entInfo = dr["EntInfo"] as byte[];
                archive.AddData(entInfo.Length);
                archive.AddData(entInfo, entInfo.Length);
            }
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 获取高亮显示构件的消息体
        /// </summary>
        /// <param name="labelCount">label数量</param>
        /// <param name="labels">构件标签列表</param>
        /// <returns></returns>
        public byte[] GetComEntLabelMessage(int labelCount, IEnumerable<ComEntLabel> labels)
        {
            // labelCount is written as given. Each label then adds its ASCII handle, the color's
            // ToString text, Type and the ASCII content.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MGS_ID_BIM5DCREATELABEL;
            archive.AddData(id);
            //版本号 目前固定为2
            int ver = 2;
            archive.AddData(ver);
            archive.AddData(labelCount);
            foreach (var item in labels)
            {
                SetData(archive, item.Handle);
                // The color travels as whatever text ToString returns for its type, and the peer
                // has to parse that text.
                SetData(archive, item.Color.ToString());
                archive.AddData(item.Type);
                SetData(archive, item.Content);

            }
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 获取高亮显示构件的消息
        /// </summary>
        /// <param name="handles">选取构件的handle列表</param>
        /// <returns></returns>
        public byte[] GetComEntHighLightMessage(string handles)
        {
            // Command 52 sends the handle list as one ASCII string. The caller decides how the
            // handles are separated within it.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MSG_ID_COMMAND;
            archive.AddData(id);
            int length = 2; //2个字节
            archive.AddData(length); //长度2个字节，状态1个字节
            int comand = 52;
            archive.AddData(comand);
            SetData(archive, handles);
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 获取场景漫游的消息
        /// </summary>
        /// <returns></returns>
        public byte[] GetCameraWalkMessage()
        {
            // Writes the header only, the id and the int 2, with no command number or body.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MSG_ID_CAMERAWALK;
            archive.AddData(id);
            int length = 2; //2个字节
            archive.AddData(length); //长度2个字节，状态1个字节
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 获取动效开始播放的消息
        /// </summary>
        /// <returns></returns>
        public byte[] GetStartCameraWalkMessage()
        {
            // Command 6 has no payload after the command number.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MSG_ID_COMMAND;
            archive.AddData(id);
            int length = 2; //2个字节
            archive.AddData(length); //长度2个字节，状态1个字节
            int comand = 6;
            archive.AddData(comand);
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 获取缓存状态的消息体
        /// </summary>
        /// <returns></returns>
        public byte[] GetAnmCacheMessage(string commandline)
        {
            // Command 54 carries commandline as ASCII.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MSG_ID_COMMAND;
            archive.AddData(id);
            int length = 2; //2个字节
            archive.AddData(length); //长度2个字节，状态1个字节
            int comand = 54;
            archive.AddData(comand);
            SetData(archive, commandline);
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// Writes content as a length-prefixed block: an Int32 byte count, then the ASCII bytes.
        /// The bytes are staged in a local archive. Its contents are read back
        /// out and the archive is disposed after each use.
        /// </summary>
        private void SetData(CPmArchiveBase outArchive, string content)
        {
            // The ASCII bytes are staged in a temporary archive, then read back and prefixed with
            // their count. For example, "AB12" becomes the int 4 followed by four bytes.
            CPmArchiveBase archive = new CPmArchiveBase();
            Serialise(archive, content);
            int size = archive.GetDataLen();
            byte[] bytes = new byte[size];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();

            // The prefix is a byte count, which for ASCII equals the character count.
            outArchive.AddData(bytes.Length);
            outArchive.AddData(bytes, bytes.Length);
        }

        /// <summary>
        /// This is the same length-prefixed layout as SetData, but the bytes are GB2312-encoded.
        /// For example, a two-character Chinese name becomes 4 bytes with a prefix of 4. It also
        /// stages the bytes through a local archive.
        /// </summary>
        public void SetGB2312Data(CPmArchiveBase outArchive, string content)
        {
            // GB2312 uses one byte per ASCII character and two per Chinese character, so the
            // prefix counts bytes, not characters.
            System.Text.Encoding code = System.Text.Encoding.GetEncoding("gb2312");
            //获取要转换字符串的字节值
            byte[] array = code.GetBytes(content);
            CPmArchiveBase archive = new CPmArchiveBase();
            archive.AddData(array, array.Length);
            int size = archive.GetDataLen();
            byte[] bytes = new byte[size];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();

            outArchive.AddData(bytes.Length);
            outArchive.AddData(bytes, bytes.Length);
        }

        public void GetGb2312Data(CPmArchiveBase archive, ref string content)
        {
            // Reads the int byte-count prefix that SetGB2312Data writes, then that many bytes.
            int length = 0;
            archive.ReadData(ref length);
            // A prefix below zero or above the archive's GetDataLen throws InvalidDataException
            // before any array is allocated. Both -1 and a corrupted huge value are caught this
            // way.
            if (length < 0 || length > archive.GetDataLen())
            {
                throw new System.IO.InvalidDataException("GetGb2312Data, invalid string length: " + length);
            }
            byte[] bytes = new byte[length];
            archive.ReadData(bytes, (uint)length);
            System.Text.Encoding code = System.Text.Encoding.GetEncoding("gb2312");
            // The bytes are always decoded as GB2312. An ASCII-only payload decodes the same as it
            // would under ASCII.
            content = code.GetString(bytes);
        }

        private void Serialise(CPmArchiveBase archive, string source)
        {
            // Encoding.ASCII replaces every character above 0x7F with '?', so Chinese text has to
            // go through SetGB2312Data instead.
            byte[] sourceBytes = System.Text.Encoding.ASCII.GetBytes(source);
            archive.AddData(sourceBytes, sourceBytes.Length);
        }

        /// <summary>
        /// build send out copydata
        /// </summary>
        /// <returns></returns>
        public CopyData BuildSendOutCopyData(IntPtr hwnd, byte[] contentToSend)
        {
            //将contentToSend复制到新开辟的内存空间中   
            int length = contentToSend.Length;
            // The unmanaged block belongs to the caller until ReleaseCopyData or the SendMessage
            // wrapper frees it. Use only one of the two per CopyData so the block is not freed
            // twice.
            CopyData copyData = new CopyData();
            copyData.hwnd = hwnd;
            // cbData must equal the allocated size, because the receiving side sizes its copy from
            // it, as ParseMessage does.
            copyData.cbData = length; //申请分配内存   
            copyData.lpData = Marshal.AllocHGlobal(length);
            Marshal.Copy(contentToSend, 0, copyData.lpData, length);
            return copyData;
        }

        /// <summary>
        /// Releases the copy data.
        /// </summary>
        /// <param name="copyData">The copy data.</param>
        public void ReleaseCopyData(CopyData copyData)
        {
            //释放复制数据
            Marshal.FreeHGlobal(copyData.lpData);
        }

        public void SendMessage(IntPtr hwnd, ref CopyData copyData)
        {
            // SendMessage returns only after the receiver has handled WM_COPYDATA, so the buffer
            // is freed after the peer has read it. The return value is ignored.
            SendMessage(hwnd, WM_COPYDATA, 0, ref copyData);
            ReleaseCopyData(copyData);
        }

        /// <summary>   
        /// 添加轴网数据
        /// </summary>   
        /// <param name="list">轴网数据列表</param>
        /// <param name="height">高度</param>
        /// <returns></returns>
        public byte[] GetAxisNetworkMessage(List<ModelSimFloorDetailBufX> list, int height)
        {
            // The layout is the id, version 2, six optional blobs in a fixed key order, then
            // height. Each blob is an int length and its bytes, or just an int 0 when no entry has
            // that key.
            CPmArchiveBase archive = new CPmArchiveBase();

            Int16 id = (int)ProtocelId.eHoops_MSG_ID_AXISDRAW;
            archive.AddData(id);
            //版本号 目前固定为2
            int ver = 2;
            archive.AddData(ver);
            //软件信息 用于对方线、圆弧、函数曲线的显示
            var axisNetworkBuf = list.Where(m => m.Key == 40032).FirstOrDefault();
            if (axisNetworkBuf != null)
            {
                byte[] axisNetwork1Info = axisNetworkBuf.BufValue;
                archive.AddData(axisNetwork1Info.Length);
                archive.AddData(axisNetwork1Info, axisNetwork1Info.Length);
            }
            else
            {
                // Writing 0 keeps the slot, so the reader's fixed order stays aligned even when a
                // blob is missing.
                archive.AddData(0);
            }
            //辅助线信息
            var lineBuf = list.Where(m => m.Key == 40028).FirstOrDefault();
            if (lineBuf != null)
            {
                byte[] lineInfo = lineBuf.BufValue;
                archive.AddData(lineInfo.Length);
                archive.AddData(lineInfo, lineInfo.Length);
            }
            else
            {
                archive.AddData(0);
            }
            //辅助圆弧信息
            var arcBuf = list.Where(m => m.Key == 40029).FirstOrDefault();
            if (arcBuf != null)
            {
                byte[] arcInfo = arcBuf.BufValue;
                archive.AddData(arcInfo.Length);
                archive.AddData(arcInfo, arcInfo.Length);
            }
            else
            {
                archive.AddData(0);
            }
            //辅助文字信息
            var textBuf = list.Where(m => m.Key == 40030).FirstOrDefault();
            if (textBuf != null)
            {
                byte[] textInfo = textBuf.BufValue;
                archive.AddData(textInfo.Length);
                archive.AddData(textInfo, textInfo.Length);
            }
            else
            {
                archive.AddData(0);
            }
            //标签文字信息
            var labelBuf = list.Where(m => m.Key == 40031).FirstOrDefault();
            if (labelBuf != null)
            {
                byte[] labelInfo = labelBuf.BufValue;
                archive.AddData(labelInfo.Length);
                archive.AddData(labelInfo, labelInfo.Length);
            }
            else
            {
                archive.AddData(0);
            }
            //辅助曲线信息
            var curveBuf = list.Where(m => m.Key == 40026).FirstOrDefault();
            if (curveBuf != null)
            {
                byte[] pointInfo = curveBuf.BufValue;
                archive.AddData(pointInfo.Length);
                archive.AddData(pointInfo, pointInfo.Length);
            }
            else
            {
                archive.AddData(0);
            }


            // height is written last, after all six slots.
            archive.AddData(height);
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 得到执行段信息对应的字节数组
        /// </summary>
        /// <param name="listEnt">模型数据</param>
        /// <returns></returns>
        public byte[] GetWorkSegmentMessage(List<ModelBasementEntX> listEnt)
        {
            // Writes id 17 and the same filter and first fields as GetSegmentMessage, then adds
            // Height and CHeight as doubles and the ASCII base point for each item.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = 17; //添加执行段的路由标识
            archive.AddData(id);
            //版本号 目前固定为2
            int ver = 2;
            //添加版本信息
            archive.AddData(ver);
            //添加行数
            archive.AddData(listEnt.Count(m => !string.IsNullOrEmpty(m.ComName) && !string.IsNullOrEmpty(m.EntInfo)));
            //建立出data集
            foreach (var item in listEnt)
            {
                // Items skipped here fail the same test used for the count above, so the count and
                // the records written agree.
                if (string.IsNullOrEmpty(item.ComName) || string.IsNullOrEmpty(item.EntInfo))
                {
                    continue;
                }
                //添加楼层编号
                archive.AddData(item.FloorID);
                //添加构件类型
                SetGB2312Data(archive, item.ComName);
                //添加线条末端点数据
                SetData(archive, item.EntInfo);
                //添加ID,传参
                SetData(archive, item.ID.ToString());
                //添加界面右下角楼层标签显示的高度值
                archive.AddData((double)item.Height);
                //添加构件在水平面上的高程
                archive.AddData((double)item.CHeight);
                //添加构件的basePoint
                string basePoint = item.BasePoint;
                SetData(archive, item.BasePoint);
            }
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }

        /// <summary>
        /// 得到清除辅助轴网
        /// </summary>
        /// <param name="command">命令编号</param>
        /// <returns></returns>
        public byte[] GetClearAxisMessage(string command)
        {
            // Command 21, as in GetDeleteSegmentCommandMessage, so only the caller's string tells
            // the two messages apart.
            CPmArchiveBase archive = new CPmArchiveBase();
            Int16 id = (int)ProtocelId.eHoops_MSG_ID_COMMAND;
            archive.AddData(id);
            int length = 2; //2个字节
            archive.AddData(length); //长度2个字节，命令编号2个字节
            int comand = 21;
            archive.AddData(comand);
            SetData(archive, command);
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            archive.Dispose();
            return bytes;
        }
    }
}
