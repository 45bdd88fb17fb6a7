namespace VeldeVo.ZL.Bussiness.Message
{
    /// <summary>
    /// Declares an empty class; an instance carries no data, only its type.
    /// </summary>
    public class ColseConfigMessage
    {
    }
}
