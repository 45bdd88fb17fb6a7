/*
 * Compresses one file into a single-entry zip archive and extracts the first entry of such an
 * archive. Both directions copy in 5 MB chunks, check a CancellationTokenSource between chunks,
 * and report whole-percent progress through a ProgressHandler. ZipFile replaces any existing
 * archive and creates its folder before writing. UnZipFile writes the entry to a
 * timestamp-prefixed file under the target folder and rejects names that resolve outside it via
 * IsInsideFolder. When the input is not a zip archive, UnZipFile returns the input path unchanged
 * instead of failing.
 */
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using VeldeVo.Log;
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace VeldeVo.CloudClient.BLL
{
	public class FileZipHelper
	{
		/// <summary>
		/// The source is opened with FileShare.None, so the call fails while another handle has it
		/// open; the one entry is named after the source file.
		/// </summary>
		public static void ZipFile(string zipSaveTo, string zipFrom, ProgressHandler progress, CancellationTokenSource cancelToken)
		{
			// Any earlier archive at the target path is removed first, so the output holds only
			// this file.
			if(File.Exists(zipSaveTo)) File.Delete(zipSaveTo);
			var zipFileDir = Path.GetDirectoryName(zipSaveTo);
			if(zipFileDir != null && !Directory.Exists(zipFileDir))
				Directory.CreateDirectory(zipFileDir);

			using(var zipFileToCreate = new FileStream(zipSaveTo, FileMode.Create, FileAccess.Write))
			{
				using(var zipOutputStream = new ZipOutputStream(zipFileToCreate))
				{
					// Zip64 is on in a 64-bit process, and in a 32-bit one when the source file
					// is too large for a plain zip entry; otherwise it is off.
					zipOutputStream.UseZip64 = (Environment.Is64BitProcess || new FileInfo(zipFrom).Length >= uint.MaxValue) ? UseZip64.On : UseZip64.Off;
					var onlyFileName = Path.GetFileName(zipFrom);
					// The fallback name is used only when Path.GetFileName yields null.
					var bytes = Encoding.UTF8.GetBytes(onlyFileName ?? "DefaultEntityName");
					zipOutputStream.PutNextEntry(new ZipEntry(Encoding.UTF8.GetString(bytes)));
					using(var srcFileStream = new FileStream(zipFrom, FileMode.Open, FileAccess.Read, FileShare.None))
					{
						// 5 * 1024 * 1024 = 5,242,880 bytes per read, allocated once and reused.
						int bufferSize = 1024 * 1024 * 5;
						int percent = 0;
						srcFileStream.Position = 0;
						byte[] buffer = new byte[bufferSize];
						while(srcFileStream.Position < srcFileStream.Length)
						{
							// Cancellation is checked before each chunk and returns at once,
							// skipping the explicit Close calls; the using blocks still dispose
							// both streams.
							if(cancelToken != null && cancelToken.IsCancellationRequested)
							{
								return;
							}
							int size = srcFileStream.Read(buffer, 0, bufferSize);
							// A zero-byte read ends the loop even if Position has not reached
							// Length, so a file that shrinks while being read cannot loop forever.
							if(size == 0) { break; }
							zipOutputStream.Write(buffer, 0, size);

							// Example: after 3,145,728 of 10,485,760 bytes the ratio is 0.3,
							// giving 30.
							int newPercent = (int)Math.Round((double)srcFileStream.Position / srcFileStream.Length * 100);
							// Progress fires only when the percent rose by at least one point; a
							// source under 5 MB reports once, at 100.
							if(newPercent - percent >= 1)
							{
								progress?.Invoke(zipOutputStream, new ProgressEventArgs(zipSaveTo, newPercent, zipOutputStream.Length));
								percent = newPercent;
							}
						}
						srcFileStream.Close();
					}
					zipOutputStream.Close();
				}
			}
		}

		/// <summary>
		/// Only the first entry is read; returns the extracted file path, or zipFileFullName itself
		/// when the input is not a zip.
		/// </summary>
		public static string UnZipFile(string unzipFileSavePath, string zipFileFullName, ProgressHandler progress, CancellationTokenSource cancelToken)
		{
			string unzipFileFullName;
			using(var zipFileToOpen = new FileStream(zipFileFullName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				try
				{
					using(var zipInputStream = new ZipInputStream(zipFileToOpen))
					{
						var zipEntry = zipInputStream.GetNextEntry();
						// A directory entry throws here; its message does not match the check in
						// the catch, so it is rethrown.
						if(!zipEntry.IsFile) throw new Exception("只支持压缩包内只有一个文件的压缩包！");
						// The name is the 17-digit yyyyMMddHHmmssfff stamp, an underscore and the
						// entry name, so repeated extractions of the same entry get distinct
						// names.
						unzipFileFullName = Path.Combine(unzipFileSavePath, DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + zipEntry.Name);
						// An entry name such as ../x would combine to a path outside
						// unzipFileSavePath; it is refused before anything is written.
						if(!IsInsideFolder(unzipFileSavePath, unzipFileFullName))
							throw new IOException("压缩包内文件路径超出解压目录：" + zipEntry.Name);
						if(File.Exists(unzipFileFullName)) File.Delete(unzipFileFullName);

						string dir = Path.GetDirectoryName(unzipFileFullName);
						if(dir != null && !Directory.Exists(dir))
							Directory.CreateDirectory(dir);
						using(var unzipFile = new FileStream(unzipFileFullName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
						{
							// When the entry states its size, the file is sized to it up front; the
							// loop stops when the written position reaches that size or the stream ends.
							if(zipEntry.Size >= 0)
								unzipFile.SetLength(zipEntry.Size);
							unzipFile.Position = 0;
							int percent = 0;

							int bufferSize = 1024 * 1024 * 5;
							byte[] buffer = new byte[bufferSize];
							// With an unknown size (-1) the loop runs until the input stream is
							// exhausted.
							while(zipEntry.Size < 0 || unzipFile.Position < unzipFile.Length)
							{
								int n = zipInputStream.Read(buffer, 0, bufferSize);
								if(n == 0) { break; }
								unzipFile.Write(buffer, 0, n);
								// Cancellation is checked after a chunk is written, so the
								// returned file is pre-sized but only partly filled.
								if(cancelToken != null && cancelToken.IsCancellationRequested)
								{
									return unzipFileFullName;
								}

								// An entry that does not state its size has no length to report progress against.
								if(zipEntry.Size < 0) continue;
								// The percent comes from the zip input stream's Position and
								// Length, not from the output file.
								int newPercent = (int)Math.Round(zipInputStream.Position / (double)zipInputStream.Length * 100);
								if(newPercent - percent >= 1)
								{
									// The folder path, not the extracted file's path, is passed to
									// the handler.
									progress?.Invoke(zipInputStream, new ProgressEventArgs(unzipFileSavePath, newPercent, zipInputStream.Length));
									percent = newPercent;
								}
							}
							unzipFile.Close();
						}
						zipInputStream.Close();
					}
				}
				catch(Exception err)
				{
					// A non-zip input is recognised only by the library's exception text; the
					// input path is returned so the caller can use the file as it is.
					if(err.Message.StartsWith("Wrong Local header signature", StringComparison.OrdinalIgnoreCase))
					{
						//不是压缩文件
						unzipFileFullName = zipFileFullName;
						PmLog.Instance.Warn(typeof(FileZipHelper), "File is not zipfile in UnZipFile,zipFileFullName:{0}", zipFileFullName);
					}
					else
					{
						throw;
					}
				}
			}

			return unzipFileFullName;
		}

		/// <summary>
		/// Example: folder C:\out and path C:\out\..\x resolve to C:\out\ and C:\x, giving false;
		/// the added separator stops C:\out2\x from matching C:\out. An empty folder means the
		/// current directory, and case is ignored.
		/// </summary>
		private static bool IsInsideFolder(string folder, string path)
		{
			string folderFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
			if(!folderFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
				folderFull += Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(folderFull, StringComparison.OrdinalIgnoreCase);
		}
	}
}
