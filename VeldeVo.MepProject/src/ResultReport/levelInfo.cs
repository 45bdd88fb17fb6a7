/*
 * Holds a level's integer id, elevation and name as plain properties that store and return values
 * without validation or conversion.
 */
namespace VeldeVo.MepProject.ResultReport
{
    public class levelInfo
    {
        private int _levelId;
        public int levelId
        {
            get { return _levelId; }
            set { _levelId = value; }
        }

        private double _Elevation;

        public double Elevation
        {
            get { return (_Elevation); }
            set { _Elevation = value; }
        }

        private string _Idx;

        /// <summary>
        /// Name reads and writes the _Idx field; there is no separate name field.
        /// </summary>
        public string Name
        {
            get { return _Idx; }
            set { _Idx = value; }
        }

    }
}
