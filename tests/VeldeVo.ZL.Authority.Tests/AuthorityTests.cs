using System.IO;
using System.Linq;
using VeldeVo.ZL.DBSqlite.Tests;
using VeldeVo.ZL.Entity.Constant;
using Xunit;

namespace VeldeVo.ZL.Authority.Tests
{
    /// <summary>
    /// The key reader here is the stand-in of a machine with no key plugged in.
    /// </summary>
    public class AuthorityTests
    {
        static AuthorityTests()
        {
            TestDb.NewFile();
            File.Delete(Variable.SystemDbFile);
            Directory.CreateDirectory(Path.GetDirectoryName(Variable.SystemDbFile));
        }

        [Fact]
        public void WithoutKey_NoLockAndNoModuleIsLicensed()
        {
            Assert.False(LockManager.Instance.LockExist());
            Assert.False(LockManager.Instance.SoftLockExist());
            Assert.Equal(string.Empty, LockManager.Instance.GetLockName());
            Assert.False(LockManager.Instance.CheckSoft(1, 5, 0));
            Assert.False(LockManager.Instance.HasModulePrivilege(1, 5, 0));
        }

        [Fact]
        public void WithoutKey_PackIsNotAuthorized_AndUnknownPacksAreRefused()
        {
            Assert.Equal(1, PackAuthorityMan.Instance.AddPack("pack-a", 1, 0, 5));
            Assert.Equal(0, PackAuthorityMan.Instance.CheckPackAuthority("pack-a"));
            // The status found is kept: a second check answers the same.
            Assert.Equal(0, PackAuthorityMan.Instance.CheckPackAuthority("pack-a"));
            Assert.Equal(-1, PackAuthorityMan.Instance.CheckPackAuthority("pack-b"));
            Assert.Equal(-1, PackAuthorityMan.Instance.CheckPackAuthority(""));
        }

        private class LockedItem : AuthorityItem, ILockAuthority
        {
            public bool LockAvailable { get; set; } = true;
        }

        private class Window
        {
            private readonly LockedItem _print = new LockedItem { AuthorityKey = "Print" };
            public LockedItem Export { get; } = new LockedItem { AuthorityKey = "Export" };
            public LockedItem Print => _print;
        }

        [Fact]
        public void Controller_DisablesTheLockedItemsOfAWindow_WhenNoKeyIsFound()
        {
            var window = new Window();
            // LoadAuthorityItems does these two steps and also hooks the ribbon's bar items, whose
            // WPF base classes Mono has not; so the steps are taken one by one here.
            var found = AuthorityBulder.FindAuthorizableObject(window).OfType<ILockAuthority>().ToArray();
            AuthorityController.Instance.AddLockAuthorityItems(found);
            AuthorityController.Instance.EnableLockAuthority(LockManager.Instance.LockExist());
            Assert.False(window.Print.LockAvailable);
            Assert.False(window.Export.LockAvailable);
        }
    }
}
