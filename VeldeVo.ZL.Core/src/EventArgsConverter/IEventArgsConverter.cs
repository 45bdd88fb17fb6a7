/*
 * Typed form of the event-args converter, turning a TEventArgs and a parameter into a TReturn.
 */
using System.Windows;
using GalaSoft.MvvmLight.Command;


namespace VeldeVo.ZL.Core.EventArgsConverter
{
    public interface IEventArgsConverter<TEventArgs, TReturn> : IEventArgsConverter
    {
        TReturn GenericConvert(TEventArgs value, object parameter);
    }
}
