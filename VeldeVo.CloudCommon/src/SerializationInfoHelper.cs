/*
 * Reads typed values from a SerializationInfo through wrappers that never throw. A failed read,
 * whether from a missing entry, a wrong type or an unparsable GUID, is logged through
 * PmLog.Instance with the object name given at construction and the entry name. The wrapper then
 * returns a fixed fallback for that type. Because the fallbacks (false, 0, DateTime.MinValue,
 * empty string, Guid.Empty, null) can also be real stored values, callers cannot tell a failed
 * read from a stored default.
 */
using System;
using System.Runtime.Serialization;
using VeldeVo.Log;

namespace VeldeVo.CloudCommon
{
    /// <summary>
    ///     序列化类辅助类
    /// </summary>
    public class SerializationInfoHelper
    {
        /// <summary>
        ///     序列化信息
        /// </summary>
        private readonly SerializationInfo _info;

        /// <summary>
        ///     序列化类名
        /// </summary>
        private readonly string _objectName;

        /// <summary>
        /// The object name is only used to tag log lines, so the same SerializationInfo can be read
        /// by several helpers with different names.
        /// </summary>
        public SerializationInfoHelper(SerializationInfo info, string objectName)
        {
            _info = info;
            _objectName = objectName;
        }

        public bool GetBoolean(string name)
        {
            try
            {
                return _info.GetBoolean(name);
            }
            catch (Exception ex)
            {                
                // Every exception type is caught here, so a missing entry and a type that cannot
                // be converted both end up as false.
                PmLog.Instance.Error(typeof(SerializationInfoHelper), "Exception in GetBoolean,objectName:{0},paraName:{1},Message:{2}",_objectName,name,ex.Message);
                return false;
            }
        }

        public DateTime GetDateTime(string name)
        {
            try
            {
                return _info.GetDateTime(name);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(SerializationInfoHelper), "Exception in GetDateTime,objectName:{0},paraName:{1},Message:{2}", _objectName, name, ex.Message);
                // DateTime.MinValue is the fallback, so callers that need to detect a failed read
                // can compare against it.
                return DateTime.MinValue;
            }
        }

        public double GetDouble(string name)
        {
            try
            {
                return _info.GetDouble(name);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(SerializationInfoHelper), "Exception in GetDouble,objectName:{0},paraName:{1},Message:{2}", _objectName, name, ex.Message);
                return 0.0;
            }
        }

        /// <summary>
        /// Unlike the other getters, the fallback is chosen by the caller; for example,
        /// GetInt32("Count", -1) returns -1 when "Count" is absent.
        /// </summary>
        public int GetInt32(string name, int defaultValue = 0)
        {
            try
            {
                return _info.GetInt32(name);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(SerializationInfoHelper), "Exception in GetInt32,objectName:{0},paraName:{1},Message:{2}", _objectName, name, ex.Message);
                return defaultValue;
            }
        }

        public long GetInt64(string name)
        {
            try
            {
                return _info.GetInt64(name);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(SerializationInfoHelper), "Exception in GetInt64,objectName:{0},paraName:{1},Message:{2}", _objectName, name, ex.Message);
                return 0;
            }
        }

        public float GetSingle(string name)
        {
            try
            {
                return _info.GetSingle(name);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(SerializationInfoHelper), "Exception in GetSingle,objectName:{0},paraName:{1},Message:{2}", _objectName, name, ex.Message);
                return 0.0f;
            }
        }

        public string GetString(string name)
        {
            try
            {
                return _info.GetString(name);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(SerializationInfoHelper), "Exception in GetString,objectName:{0},paraName:{1},Message:{2}", _objectName, name, ex.Message);
                return string.Empty;
            }
        }

        public Guid GetGuid(string name)
        {
            try
            {
                // The GUID is read back from its string form, so a null or malformed string throws
                // inside the try and yields Guid.Empty, just like a missing entry.
                return Guid.Parse(_info.GetString(name));
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(SerializationInfoHelper), "Exception in GetString,objectName:{0},paraName:{1},Message:{2}", _objectName, name, ex.Message);
                return Guid.Empty;
            }
        }

        public object GetValue(string name,Type type)
        {
            try
            {
                // A null result can mean the read failed, or that null was the stored value.
                return _info.GetValue(name, type);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(SerializationInfoHelper), "Exception in GetValue,objectName:{0},paraName:{1},Message:{2}", _objectName, name, ex.Message);
                return null;
            }
        }
    }
}
