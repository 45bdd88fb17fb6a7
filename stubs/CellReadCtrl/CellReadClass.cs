// Stand-in for the USB key reader COM class CellReadCtrl.CellReadClass: no key is ever present, so every check answers no key / no privilege.
namespace CellReadCtrl
{
    public class CellReadClass
    {
        private int _softId;
        private int _areaId;
        private string _softName;
        private string _version;

        /// <summary>Remembers which program asks; it changes no answer.</summary>
        public void SetSoftInfo(int softId, int areaId, string softName, string version)
        {
            _softId = softId;
            _areaId = areaId;
            _softName = softName;
            _version = version;
        }

        /// <summary>No key is plugged in.</summary>
        public bool LockExist()
        {
            return false;
        }

        /// <summary>No key of any program is plugged in.</summary>
        public bool SoftLockExist(int softId)
        {
            return false;
        }

        /// <summary>Without a key there is no signed answer: an empty string.</summary>
        public string CheckSoft(int softId, int moduleId, int areaId, string ticks)
        {
            return string.Empty;
        }

        /// <summary>Without a key there is no key name.</summary>
        public string GetRockeyName()
        {
            return string.Empty;
        }
    }
}
