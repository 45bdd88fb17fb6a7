/*
 * Adapts a typed converter to MvvmLight's untyped IEventArgsConverter. Convert casts the incoming
 * value and hands it to GenericConvert, which subclasses implement.
 */
using System;
using System.Windows;

namespace VeldeVo.ZL.Core.EventArgsConverter
{
    public abstract class EventArgsConverterBase<TEventArgs, TReturn> :
        IEventArgsConverter<TEventArgs, TReturn>, GalaSoft.MvvmLight.Command.IEventArgsConverter
    {

        public abstract TReturn GenericConvert(TEventArgs value, object parameter);



        /// <summary>
        /// The cast throws when the incoming value is not a TEventArgs.
        /// </summary>
        public object Convert(object value, object parameter)
        {
            return this.GenericConvert((TEventArgs)value, parameter);
        }
    }
}
