using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace PMProcessCommLib.Tests
{
    public class MessageTests
    {
        // Sender side to receiver side, as the worker and the host do it over WM_COPYDATA.
        private static MessageBobyInfo SendAndParse(ProcessStructOpr send, int iKeepBytes = -1)
        {
            CopyData copyData = new CopyData();
            Assert.True(send.ParseBuffer(ref copyData));
            if (iKeepBytes >= 0)
                copyData.cbData = iKeepBytes;
            MessageBobyInfo got = new ProcessStructOpr().ParseMessage(copyData);
            Marshal.FreeHGlobal(copyData.lpData);
            return got;
        }

        [Fact]
        public void MessagesParseBackEqual()
        {
            var send = new ProcessStructOpr();
            send.SetMessageType(MessageBobyBase.eMessageType.eMSG_ID_WorkResult);
            var result = (MessageBoby_WorkResult)send.messageBodyInfo.messageBody;
            result.SimWorkId = 42;
            result.result = 3;
            result.resultInfo = "计算完成 ok";
            var back = (MessageBoby_WorkResult)SendAndParse(send).messageBody;
            Assert.Equal((42, 3, "计算完成 ok"), (back.SimWorkId, back.result, back.resultInfo));

            send.SetMessageType(MessageBobyBase.eMessageType.eMSG_ID_ShakeHand);
            var shake = (MessageBobyShakeHand)send.messageBodyInfo.messageBody;
            shake.SimWorkId = 5;
            shake.ProcessId = 4321;
            shake.HWnd = 99;
            var shakeBack = (MessageBobyShakeHand)SendAndParse(send).messageBody;
            Assert.Equal(shake.ToString(), shakeBack.ToString());
        }

        [Fact]
        public void TextLengthPastTheDataGivesEmptyText()
        {
            var send = new ProcessStructOpr();
            send.SetMessageType(MessageBobyBase.eMessageType.eMSG_ID_ProcessId);
            var progress = (MessageBoby_Process)send.messageBodyInfo.messageBody;
            progress.posId = 60;
            progress.PosInfo = "正在计算第三层的全部构件，请稍候";
            // Type, work id, progress and the text length stay; the text itself is cut off.
            var back = (MessageBoby_Process)SendAndParse(send, 16).messageBody;
            Assert.Equal(60, back.posId);
            Assert.Equal(string.Empty, back.PosInfo);
        }
    }

    public class ProcessTests
    {
        private class Host : ProcessCtrl
        {
            public Process Child { get { return Process; } }
        }

        [Fact]
        public void StartProcessWritesTheIniAndStartsTheWorkerKillEndsIt()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pmproc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string ini = Path.Combine(dir, "Comm.ini");
            var host = new Host();

            // sleep never greets back, so StartProcess waits its time-out and reports no handshake.
            Assert.False(host.StartProcess(7, 1234, "/bin/sleep", dir, "30", ini, 300));
            Assert.False(host.Child.HasExited);

            // The worker reads its settings the way ClientProcessCtrl.DoClientProcess does.
            var value = new StringBuilder(1000);
            Common.GetPrivateProfileString("ProcessInfo", "WorkDir", "error", value, 1000, ini);
            Assert.Equal(dir, value.ToString());
            Common.GetPrivateProfileString("ProcessInfo", "WorkId", "error", value, 100, ini);
            Assert.Equal("7", value.ToString());
            Common.GetPrivateProfileString("ProcessInfo", "HWND", "error", value, 100, ini);
            Assert.Equal("1234", value.ToString());

            Assert.True(host.KillMainProcess());
            Assert.True(host.Child.WaitForExit(5000));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ARunningWorkerIsOkAndAnEndedOneIsNot()
        {
            string ini = Path.Combine(Path.GetTempPath(), "pmproc-" + Guid.NewGuid().ToString("N") + ".ini");
            var host = new Host();
            host.StartProcess(1, 0, "/bin/sleep", Path.GetTempPath(), "30", ini, 100);
            Assert.True(host.CheckProcessIsOK());

            host.KillMainProcess();
            Assert.True(host.Child.WaitForExit(5000));
            Assert.False(host.CheckProcessIsOK());
            File.Delete(ini);
        }
    }
}
