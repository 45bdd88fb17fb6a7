/*
 * Plain Exception subclass offering a parameterless constructor and one that takes a message.
 */
using System;

namespace VeldeVo.CloudClient.Model
{
    public class TaskTimeOutException : Exception
    {
        public TaskTimeOutException()
        {

        }
        public TaskTimeOutException(string msg) : base(msg)
        {

        }
    }
}
