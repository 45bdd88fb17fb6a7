/*
 * Plain Exception subclass with a parameterless constructor and one that takes a message.
 */
using System;

namespace VeldeVo.CloudClient.Model
{
    public class JsonToObjectException : Exception
    {
        public JsonToObjectException() { }

        public JsonToObjectException(string msg) : base(msg) { }
    }
}
