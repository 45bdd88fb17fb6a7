/*
 * Routed event arguments carrying an exception in the public ErrorException field, which the
 * constructor leaves unset.
 */
using System;
using System.Windows;

namespace VeldeVo.Common.CloudLink.Controls
{
    public class GifImageExceptionRoutedEventArgs : RoutedEventArgs
    {
        public Exception ErrorException;
        public GifImageExceptionRoutedEventArgs(RoutedEvent routedEvent, object obj)
            : base(routedEvent, obj)
        {

        }
    } 
}
