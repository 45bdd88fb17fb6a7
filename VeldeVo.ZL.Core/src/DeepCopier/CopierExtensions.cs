namespace DeepCopier
{
    /// <summary>
    /// Copier.Copy called on the value itself: value.Copy&lt;TSource, TTarget&gt;(). The value is
    /// taken as TSource, so a base-typed reference to a TSource object can be copied directly.
    /// </summary>
    public static class CopierExtensions
    {
        public static TTarget Copy<TSource, TTarget>(this object source)
        {
            return Copier.Copy<TSource, TTarget>((TSource)source);
        }
    }
}
