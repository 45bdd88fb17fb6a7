/*
 * Saves and restores a logged-in user's file-transfer state between sessions. Files sit under
 * SerializeDataPath in a subfolder named by hashing the user GUID plus Web API URL, and each file
 * name is the user's CoId followed by a fixed suffix. SerializeData stops the task manager, then
 * writes TaskManOperates with BinaryFormatter and FinishedFileActivityList as XML.
 * DeserializeDataAsync sets the subfolder on a background task and reloads both into
 * GlobalClientObject.FileOperateTaskMan. Read and write failures are logged and swallowed.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Serialization;

using VeldeVo.Common;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using VeldeVo.TorroRel;
using VeldeVo.Log;

namespace VeldeVo.CloudClient.BLL
{
	public class SerializeTaskListHelper
	{
		/// <summary>
		/// Single shared instance; the constructor is private.
		/// </summary>
		public static readonly SerializeTaskListHelper Helper = new SerializeTaskListHelper();

		/// <summary>
		/// Empty until DeserializeDataAsync assigns it; SerializeData returns false while it is
		/// empty.
		/// </summary>
		private string UserSerializedDirectory { get; set; } = string.Empty;

		private SerializeTaskListHelper()
		{
		}

		/// <summary>
		/// The old file is deleted before the empty check, so an empty or null list leaves no file
		/// and nothing is restored next time.
		/// </summary>
		private void SerializeTaskList(ConcurrentDictionary<string, GeneralFileOperate> taskList, string serializeName)
		{
			// The task manager is stopped only when there is something to save.
			if(taskList != null && taskList.Count > 0)
				GlobalClientObject.FileOperateTaskMan.StopTaskManWork();

			string serializeFile = Path.Combine(
				GlobalClientObject.CloudClientConfig.SerializeDataPath,
				UserSerializedDirectory,
				((mCloudUser)GlobalClientObject.Session.CurrentLoginUser).CoId + serializeName
				);

			if(File.Exists(serializeFile))
				File.Delete(serializeFile);

			if(taskList == null || taskList.Count == 0)
				return;

			Stream stream = null;
			try
			{
				stream = new FileStream(serializeFile, FileMode.Create, FileAccess.ReadWrite);
				BinaryFormatter binaryForamt = new BinaryFormatter();
				binaryForamt.Serialize(stream, taskList);
			}
			catch(Exception err)
			{
				PmLog.Instance.Error(typeof(FileOperateTaskMan), "Failed in SerializeTaskList(serializeName:{0}) with error:{1}", serializeName, err);
			}
			finally
			{
				stream?.Close();
			}
		}

		/// <summary>
		/// Unlike SerializeTaskList, an empty or null input returns before deleting, so an older
		/// file is kept.
		/// </summary>
		private void SerializeOtherProgressList<T>(ConcurrentDictionary<string, T> stacks, string serializeName) where T : new()
		{
			if(stacks == null || stacks.Count == 0)
				return;

			string serializeFile = Path.Combine(
				GlobalClientObject.CloudClientConfig.SerializeDataPath,
				UserSerializedDirectory,
				((mCloudUser)GlobalClientObject.Session.CurrentLoginUser).CoId + serializeName
				);

			if(File.Exists(serializeFile))
				File.Delete(serializeFile);

			Stream stream = null;
			try
			{
				stream = new FileStream(serializeFile, FileMode.Create, FileAccess.ReadWrite);
				BinaryFormatter binaryForamt = new BinaryFormatter();
				binaryForamt.Serialize(stream, stacks);
			}
			catch(Exception err)
			{
				PmLog.Instance.Error(typeof(FileOperateTaskMan), "Failed in SerializeOtherProgressList(serializeName:{0}) with error:{1}", serializeName, err);
			}
			finally
			{
				stream?.Close();
			}
		}

		/// <summary>
		/// Returns an empty dictionary when the file is missing, deserializes to null, or fails to
		/// read.
		/// </summary>
		private ConcurrentDictionary<string, T> DeserializeOtherProgressList<T>(Type activityType, string serializeName) where T : new()
		{
			string serializeFile = Path.Combine(
				GlobalClientObject.CloudClientConfig.SerializeDataPath,
				UserSerializedDirectory,
				((mCloudUser)GlobalClientObject.Session.CurrentLoginUser).CoId + serializeName
				);

			if(!File.Exists(serializeFile))
				return new ConcurrentDictionary<string, T>();

			Stream stream = new FileStream(serializeFile, FileMode.Open, FileAccess.Read);
			stream.Position = 0;
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(activityType);
				ConcurrentDictionary<string, T> stacks = (ConcurrentDictionary<string, T>)xmlSerializer.Deserialize(stream);
				if(stacks != null)
				{
					return stacks;
				}
				
				return new ConcurrentDictionary<string, T>();
			}
			catch(Exception err)
			{
				PmLog.Instance.Error(typeof(FileOperateTaskMan), "Failed in DeserializeActivityList(serializeName:{0}) with error:{1}", serializeName, err);
			}
			finally
			{
				stream.Close();
			}

			return new ConcurrentDictionary<string, T>();
		}
		/// <summary>
		/// Returns false when the user subfolder is not yet known or there is no task manager;
		/// returns true even when a write failed, since those errors are only logged.
		/// </summary>
		public bool SerializeData()
		{
			if(string.IsNullOrEmpty(UserSerializedDirectory))
				return false;
			string serializeDataPath = Path.Combine(GlobalClientObject.CloudClientConfig.SerializeDataPath, UserSerializedDirectory);
			if(!Directory.Exists(serializeDataPath))
				Directory.CreateDirectory(serializeDataPath);

			if(GlobalClientObject.FileOperateTaskMan == null)
				return false;

			// Work is stopped before either snapshot is taken.
			GlobalClientObject.FileOperateTaskMan.StopTaskManWork();

			SerializeTaskList(GlobalClientObject.FileOperateTaskMan.TaskManOperates, "TaskManOperates.dat");
			SerializeActivityList(GlobalClientObject.FileOperateTaskMan.FinishedFileActivityList, "FinishedFileActivityList.dat");

			return true;
		}

		/// <summary>
		/// As with the task list, the old file is deleted first and an empty list writes nothing.
		/// </summary>
		private void SerializeActivityList(FileActivityCollection activityList, string serializeName)
		{
			string serializeFile = Path.Combine(
				GlobalClientObject.CloudClientConfig.SerializeDataPath,
				UserSerializedDirectory,
				((mCloudUser)GlobalClientObject.Session.CurrentLoginUser).CoId + serializeName
				);
			if(File.Exists(serializeFile))
				File.Delete(serializeFile);

			if(activityList == null || activityList.Count == 0)
				return;

			Stream stream = new FileStream(serializeFile, FileMode.Create, FileAccess.ReadWrite);
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(FileActivityCollection));
				xmlSerializer.Serialize(stream, activityList);
			}
			catch(Exception err)
			{
				PmLog.Instance.Error(typeof(FileOperateTaskMan), "Failed in SerializeActivityList(serializeName:{0}) with error:{1}", serializeName, err);
			}
			finally
			{
				stream.Close();
			}
		}

		/// <summary>
		/// Entries are merged into TaskManOperates with TryAdd, so keys already present keep their
		/// current values. Entries with an Activity are also routed to the matching activity list
		/// by TaskCacheType.
		/// </summary>
		public void DeserializeTaskList()
		{
			ConcurrentDictionary<string, GeneralFileOperate> activityList = new ConcurrentDictionary<string, GeneralFileOperate>();

			string serializeFile = Path.Combine(
				GlobalClientObject.CloudClientConfig.SerializeDataPath,
				UserSerializedDirectory,
				((mCloudUser)GlobalClientObject.Session.CurrentLoginUser).CoId +
				"TaskManOperates.dat"
				);
			if(!File.Exists(serializeFile))
				return;

			Stream stream = null;
			try
			{
				stream = new FileStream(serializeFile, FileMode.Open, FileAccess.Read);
				// An empty file is skipped, leaving nothing to merge.
				if(stream.Length > 0)
				{
					BinaryFormatter binaryForamt = new BinaryFormatter();
					stream.Position = 0;
					activityList = (ConcurrentDictionary<string, GeneralFileOperate>)binaryForamt.Deserialize(stream);
					//add data to taskmanOperates
					foreach(var operate in activityList)
					{
						GlobalClientObject.FileOperateTaskMan.TaskManOperates.TryAdd(operate.Key, operate.Value);
						if(operate.Value.Activity != null)
						{
							switch(operate.Value.TaskCacheType)
							{
								case TaskCacheType.Upload:
									GlobalClientObject.FileOperateTaskMan.AddToUploadFileActivity(operate.Value.Activity);
									break;
								case TaskCacheType.Download:
									GlobalClientObject.FileOperateTaskMan.AddToDownloadFileActivity(operate.Value.Activity);
									break;
								case TaskCacheType.Other:
									GlobalClientObject.FileOperateTaskMan.AddToOtherFileActivity(operate.Value.Activity);
									break;
								case TaskCacheType.Result:
									GlobalClientObject.FileOperateTaskMan.AddToResultFileActivity(operate.Value.Activity);
									break;
								case TaskCacheType.Received:

									// Received entries are routed by FileOperateType; any other
									// operate type is only added to TaskManOperates.
									if(operate.Value.FileOperateType == FileOperateType.Upload)
										GlobalClientObject.FileOperateTaskMan.AddToUploadFileActivity(operate.Value.Activity);
									else if(operate.Value.FileOperateType == FileOperateType.Download)
										GlobalClientObject.FileOperateTaskMan.AddToDownloadFileActivity(operate.Value.Activity);
									break;
								case TaskCacheType.Error:
									// The Error entry's Activity is not added to any list.
									operate.Value.OperateState = FileTaskOperateState.NotStart; // 要想重试
									break;
							}
						}
					}
				}
			}
			catch(Exception err)
			{
				PmLog.Instance.Error(typeof(FileOperateTaskMan), "Failed in DeserializeTaskList(serializeName:{0}) with error:{1}", "TaskManOperates.dat", err);
			}
			finally
			{
				stream?.Close();
			}
			// If routing throws partway, this loop still adds the remaining deserialized entries;
			// the (v, old) => old update keeps any value already present for a key.
			foreach(var operate in activityList)
			{
				GlobalClientObject.FileOperateTaskMan.TaskManOperates.AddOrUpdate(operate.Key, operate.Value, (v, old) => old);
			}

		}

		/// <summary>
		/// Lowercasing makes the folder name independent of the case of the GUID text and URL; the
		/// same user on another server gets a different folder.
		/// </summary>
		private string GetUserSerializedDirectory()
		{
			string userGuid = ((mCloudUser)GlobalClientObject.Session.CurrentLoginUser).UserGuid.ToString();
			string webApiServerUrl = GlobalClientObject.CloudClientConfig.CloudClientWebApiServerUrl;
			string directory = userGuid + webApiServerUrl;
			return FilePubfun.StringToMd5(directory.ToLower());
		}

		/// <summary>
		/// Returns without waiting for the load to finish. Because the subfolder is set inside the
		/// task, a SerializeData call before the task runs returns false.
		/// </summary>
		public void DeserializeDataAsync()
		{
			Task.Factory.StartNew(() =>
			{
				UserSerializedDirectory = GetUserSerializedDirectory();
				DeserializeTaskList();
				InnerDeserializeActivityList(DeserializeActivityList(typeof(FileActivityCollection), "FinishedFileActivityList.dat"), GlobalClientObject.FileOperateTaskMan.FinishedFileActivityList);
			});
		}

		/// <summary>
		/// Returns null when the file is missing or cannot be read; InnerDeserializeActivityList
		/// treats null as nothing to load.
		/// </summary>
		private FileActivityCollection DeserializeActivityList(Type activityType, string serializeName)
		{
			string serializeFile = Path.Combine(
				GlobalClientObject.CloudClientConfig.SerializeDataPath,
				UserSerializedDirectory,
				((mCloudUser)GlobalClientObject.Session.CurrentLoginUser).CoId + serializeName
				);
			if(!File.Exists(serializeFile))
				return null;

			Stream stream = new FileStream(serializeFile, FileMode.Open, FileAccess.Read);
			stream.Position = 0;
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(activityType);
				return (FileActivityCollection)xmlSerializer.Deserialize(stream);
			}
			catch(Exception err)
			{
				PmLog.Instance.Error(typeof(FileOperateTaskMan), "Failed in DeserializeActivityList(serializeName:{0}) with error:{1}", serializeName, err);
			}
			finally
			{
				stream.Close();
			}
			return null;
		}

		/// <summary>
		/// The clear-and-add runs through GlobalClientObject.TaskDispatcher.Invoke. A null source
		/// leaves the target untouched, while an empty source still clears it.
		/// </summary>
		private void InnerDeserializeActivityList(FileActivityCollection activityListSrc, FileActivityCollection activityList)
		{
			if(activityListSrc == null)
				return;

			FileActivityCollection list = activityListSrc;
			GlobalClientObject.TaskDispatcher.Invoke(new Action(() =>
			{
				activityList.Clear();

				if(list.Count <= 0)
					return;

				foreach(var activity in list)
				{
					activityList.Add(activity);
				}
			}));
		}
	}
}
