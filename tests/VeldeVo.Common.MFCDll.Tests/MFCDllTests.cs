using VeldeVo.General.MFCDll;
using Xunit;

namespace VeldeVo.Common.MFCDll.Tests
{
    public class CPmArchiveBaseTests
    {
        [Fact]
        public void TypedValuesReadBackInOrderAcrossChainedNodes()
        {
            // Nodes of 8 bytes, so the values and the byte block span several chained nodes.
            var archive = new CPmArchiveBase(8);
            archive.AddData((short)-7);
            archive.AddData(123456);
            archive.AddData(1.5f);
            archive.AddData(-2.25);
            archive.AddData(true);
            byte[] block = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
            archive.AddData(block, block.Length);
            Assert.Equal(30, archive.GetDataLen());
            Assert.NotNull(archive.GetArchiveRootNode().GetNextStringNode().GetNextStringNode());

            archive.SeekToStart();
            short s = 0; int i = 0; float f = 0; double d = 0; bool b = false;
            byte[] read = new byte[block.Length];
            Assert.True(archive.ReadData(ref s) && archive.ReadData(ref i) && archive.ReadData(ref f) && archive.ReadData(ref d) && archive.ReadData(ref b));
            archive.ReadData(read, (uint)read.Length);
            Assert.Equal((-7, 123456, 1.5f, -2.25, true), (s, i, f, d, b));
            Assert.Equal(block, read);

            // At the end: IsEnd says so and a further read fails, leaving the value as it was.
            Assert.Equal(1, archive.IsEnd());
            Assert.False(archive.ReadData(ref i));
            Assert.Equal(123456, i);
            byte[] past = { 9, 9, 9 };
            archive.ReadData(past, (uint)past.Length);
            Assert.Equal(new byte[] { 9, 9, 9 }, past);

            // Seeking by position and by step lands inside later nodes.
            archive.SeekTo(2);
            archive.ReadData(ref i);
            archive.SeekStep(4);
            archive.ReadData(ref d);
            Assert.Equal((123456, -2.25, 18L), (i, d, (long)archive.GetCurPos()));

            // The bytes handed on (as a message sender does) read back the same in a fresh archive.
            byte[] bytes = new byte[archive.GetDataLen()];
            archive.GetSafePtrData(ref bytes);
            var copy = new CPmArchiveBase();
            copy.AddData(bytes, bytes.Length);
            copy.SeekToStart();
            copy.ReadData(ref s);
            copy.ReadData(ref i);
            Assert.Equal((-7, 123456), (s, i));
            archive.Dispose();
            copy.Dispose();
        }

        [Fact]
        public void AByteReadPastTheEndSaysItFailed()
        {
            using (var archive = new CPmArchiveBase())
            {
                byte[] read = new byte[4];
                Assert.False(archive.ReadData(read, 4));
                archive.AddData(new byte[] { 1, 2, 3 }, 3);
                archive.SeekToStart();
                Assert.False(archive.ReadData(read, 4));
                Assert.True(archive.ReadData(read, 3));
            }
        }
    }

    public class LicenceTests
    {
        [Fact]
        public void ChecksRefuseWithoutAKey()
        {
            Assert.False(CPmLockMan.Instance().HasModulePrivilege(339, 100, 0));
            Assert.Equal(0, CPmLockMan.Instance().CheckHasRockey());
            foreach (bool hiBim in new[] { true, false })
            {
                CRevitModelCheck check = CRevitModelCheck.Instance(hiBim);
                Assert.False(check.DoCheckPmRevit());
                Assert.False(check.HasLock());
                Assert.False(check.CheckNetUser("user", "id", "token"));
                int auType = -1;
                string msg = null;
                Assert.False(check.HasModulePrivilege(100, ref auType, ref msg));
            }
            CRevitModelCheck.Release();
        }
    }
}
