/*
 * Observer-pattern contracts, where variance lets an IObserver of a base type attach to an
 * ISubject of derived items.
 */
namespace VeldeVo.ZL.Core.Observable
{
    public interface IObserver<in T>
    {
        void Update(T item);
    }

    public interface ISubject<out T>
    {
        void Attach(IObserver<T> observer);
        void Detach(IObserver<T> observer);
        void Notify();
    }
}
