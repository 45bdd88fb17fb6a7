/*
 * Interface for a pair of parameterless, void methods: Register and Unregister.
 */
using GalaSoft.MvvmLight.Messaging;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public interface IMessageRegistor
    {
        void Register();

        void Unregister();
    }
}
