/*
 * Marks a brick's place in a run, with UnKnow as zero.
 */
namespace VeldeVo.SoldierCourse
{
    public enum IsFirstOrLastBrick
    {
        UnKnow,
        FirstBrick,
        MiddleBrick,
        LastBrick
    }
}
