/*
 * Event data that carries an integer's old and new values, both fixed at construction.
 */
using System;

namespace VeldeVo.CloudClient.BLL
{
    public class ValueChangedEventArgs:EventArgs
    {
        public readonly int oldValue;
        public readonly int newValue;

        public ValueChangedEventArgs (int oldOne, int newOne)
        {
            oldValue = oldOne;
            newValue = newOne;
        }
    }
}
