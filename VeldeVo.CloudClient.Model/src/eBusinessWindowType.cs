/*
 * Window kinds: Login is 1, Main 2; no member has value 0.
 */
namespace VeldeVo.CloudClient.Model
{
    public enum eBusinessWindowType
    {
        Login = 1,
        Main
    }
}
