/*
 * Declares a login that takes a user id and password and returns a string, plus a logout that
 * takes an access token.
 */
namespace VeldeVo.ZL.Authority
{
    public interface ILogin
    {
        string Login(string userId, string passWord);

        void Logout(string accessToken);
    }
}
