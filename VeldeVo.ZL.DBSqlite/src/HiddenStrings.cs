// Stand-in for the code's own string decryptor, which is absent: it decodes nothing and always throws.
using System;

namespace btFy13pd5uf4WC4h18
{
    /// <summary>
    /// The string decryptor that ProjectPackInfoMge and ProjectTemplatePacksMge call for their
    /// trigger table names. Those strings are hidden by the code and are not decoded here, so
    /// every call throws.
    /// </summary>
    internal static class kgbOBx7BanbFa22Hp9
    {
        internal static string ol99ukmDA(int id)
        {
            throw new NotSupportedException($"Hidden string {id} is not available.");
        }
    }
}
