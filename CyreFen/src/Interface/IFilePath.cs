/*
 * Contract for a type that supplies a file path through RetrunFilePath.
 */
namespace CyreFen.Interface
{

    public interface IFilePath
    {
        string RetrunFilePath();
    }



}
