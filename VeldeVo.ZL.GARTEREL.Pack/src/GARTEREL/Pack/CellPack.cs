/*
 * Reads and writes a pack file, which is a ZIP archive of a hidden work directory whose bytes are
 * scrambled by PackEncrypt. Open reads the whole file, undoes the scrambling and feeds the archive
 * to ProcessZPack. ProcessZPack writes the config database into the work directory and loads the
 * cell data into the supplied IPMCell. Saving runs the other way: the container writes its data
 * into the work directory, and the directory is zipped, scrambled and copied over the target file.
 * The work directory is derived from _packfile through GetPackDirectory and removed by Dispose, so
 * Open must set _packfile before Save or Dispose run.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbHelper;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Library.Math;
using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.GARTEREL.Pack
{
	/// <summary>
	/// Reversible byte scrambling for pack files. Encoding inverts six of the eight bits in a few
	/// short runs of bytes and appends c_StreamPMCell40 as a trailing marker. Decoding strips the
	/// marker and applies the same bit change again, which restores the bytes. Data without the
	/// marker is handed to AES decryption instead.
	/// </summary>
	internal static class PackEncrypt
	{
		/// <summary>
		/// Marker appended by PMEncAlg; finding it at the end of the data is what makes DecryptCell
		/// choose PMDecAlg.
		/// </summary>
		private static byte[] c_StreamPMCell40;
		/// <summary>
		/// The UTF-8 bytes of this text become the Rijndael key, so its byte length must be a key
		/// size Rijndael accepts.
		/// </summary>
		private static string key;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static PackEncrypt()
		{
			PackEncrypt.c_StreamPMCell40 = System.Text.Encoding.Default.GetBytes("PACK_MARKER_PLACEHOLDER");
			PackEncrypt.key = "AES_KEY_PLACEHOLDER_32_BYTES_000";
		}

		/// <summary>
		/// True only when the data is strictly longer than the marker and its last bytes equal the
		/// marker byte for byte; data no longer than the marker is never taken as marked.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsPMEncAlg(byte[] cell)
		{
			byte[] arrstream = PackEncrypt.c_StreamPMCell40;
			if(cell.Length <= arrstream.Length)
			{
				return false;
			}
			for(int i = 0; i < arrstream.Length; ++i)
			{
				if(cell[cell.Length - arrstream.Length + i] != arrstream[i])
				{
					return false;
				}
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[] AESEncAlg(byte[] dataBytes)
		{
			byte[] input = dataBytes;
			System.Security.Cryptography.RijndaelManaged rijndaelManaged = new System.Security.Cryptography.RijndaelManaged();
			rijndaelManaged.Key = System.Text.Encoding.UTF8.GetBytes(PackEncrypt.key);
			rijndaelManaged.Mode = System.Security.Cryptography.CipherMode.ECB;
			rijndaelManaged.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
			System.Security.Cryptography.ICryptoTransform cryptoTransform = rijndaelManaged.CreateEncryptor();
			byte[] resultArray = cryptoTransform.TransformFinalBlock(input, 0, input.Length);
			return resultArray;
		}

		/// <summary>
		/// Decrypts with the key in ECB mode with PKCS7 padding; input that is not a whole number
		/// of blocks, or has bad padding, makes TransformFinalBlock throw a CryptographicException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[] AESDecAlg(byte[] dataBytes)
		{
			byte[] input = dataBytes;
			System.Security.Cryptography.RijndaelManaged rijndaelManaged = new System.Security.Cryptography.RijndaelManaged();
			rijndaelManaged.Key = System.Text.Encoding.UTF8.GetBytes(PackEncrypt.key);
			rijndaelManaged.Mode = System.Security.Cryptography.CipherMode.ECB;
			rijndaelManaged.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
			System.Security.Cryptography.ICryptoTransform cryptoTransform = rijndaelManaged.CreateDecryptor();
			byte[] resultArray = cryptoTransform.TransformFinalBlock(input, 0, input.Length);
			return resultArray;
		}

		/// <summary>
		/// Copies the data, appends the marker, then changes five runs of changelen bytes that
		/// start at multiples of partlen. For 100 bytes, onelen is 10, changelen 2 and partlen 20,
		/// so bytes 0-1, 20-21, 40-41, 60-61 and 80-81 change. Below 50 bytes changelen is 0, and
		/// only the marker is added. Every run ends before the original length, so the marker is
		/// never altered.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[] PMEncAlg(byte[] dateBytes)
		{
			byte[] arrstream = PackEncrypt.c_StreamPMCell40;
			byte[] encbytes = new byte[dateBytes.Length + arrstream.Length];
			dateBytes.CopyTo(encbytes, 0);
			arrstream.CopyTo(encbytes, dateBytes.Length);
			int onelen = dateBytes.Length / 10;
			int changelen = onelen / 5;
			int partlen = dateBytes.Length / 5;
			for(int i = 0; i < 5; ++i)
			{
				for(int j = i * partlen; j < i * partlen + changelen; ++j)
				{
					// Net effect on each byte: bits under mask 24 keep their value and the bits
					// under mask 231 are inverted, so 0x00 becomes 0xE7 and 0xE7 becomes 0x00
					// again.
					encbytes[j] = (byte)~encbytes[j];
					byte tempbyte = encbytes[j];
					encbytes[j] = (byte)(encbytes[j] & 24);
					encbytes[j] = (byte)~encbytes[j];
					encbytes[j] = (byte)(encbytes[j] & 24);
					tempbyte = (byte)(tempbyte & 231);
					tempbyte = (byte)(tempbyte | encbytes[j]);
					encbytes[j] = tempbyte;
				}
			}
			return encbytes;
		}

		/// <summary>
		/// Drops the trailing marker and recomputes onelen, changelen and partlen from the
		/// remaining length, which equals the original length, so the same positions PMEncAlg
		/// changed are visited. Input shorter than the marker gives a negative array size, so
		/// callers check the marker first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[] PMDecAlg(byte[] dateBytes)
		{
			byte[] arrstream = PackEncrypt.c_StreamPMCell40;
			byte[] decbytes = new byte[dateBytes.Length - arrstream.Length];
			Array.Copy(dateBytes, decbytes, decbytes.Length);
			int onelen = decbytes.Length / 10;
			int changelen = onelen / 5;
			int partlen = decbytes.Length / 5;
			for(int i = 0; i < 5; ++i)
			{
				for(int j = i * partlen; j < i * partlen + changelen; ++j)
				{
					// Same bit change as in PMEncAlg in a different order: bits under 24 are kept
					// and bits under 231 inverted, so applying it to a scrambled byte restores it.
					byte tempbyte = decbytes[j];
					decbytes[j] = (byte)(decbytes[j] & 24);
					decbytes[j] = (byte)~decbytes[j];
					decbytes[j] = (byte)(decbytes[j] & 24);
					tempbyte = (byte)(tempbyte & 231);
					tempbyte = (byte)(tempbyte | decbytes[j]);
					decbytes[j] = (byte)~tempbyte;
				}
			}
			return decbytes;
		}

		/// <summary>
		/// Writing uses only the marker scheme, so files produced here always end with the marker
		/// and are read back through PMDecAlg.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] EncryptCell(byte[] olddata)
		{
			return PackEncrypt.PMEncAlg(olddata);
		}

		/// <summary>
		/// Unmarked data goes to AES decryption, which throws if it is not valid ciphertext for the
		/// key.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] DecryptCell(byte[] olddata)
		{
			if(PackEncrypt.IsPMEncAlg(olddata))
			{
				return PackEncrypt.PMDecAlg(olddata);
			}

			return PackEncrypt.AESDecAlg(olddata);
		}
	}

	public partial class CellPack : IDisposable
	{
		public CellConfigDbHelper CellConfig
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._cellConfig;
			}
		}

		public string Packfile
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._packfile;
			}
		}

		public IPMCell Container
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._container;
			}
		}

		public IPrint PrintContainer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._printContainer;
			}
		}

		public bool ConfigOpened
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._openConfig;
			}
		}

		/// <summary>
		/// Adds a trailing backslash when missing and names the config database; root
		/// C:\p\.celldata\a gives C:\p\.celldata\a\CellConfig.config.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string Getconfig(string root)
		{
			if(!root.EndsWith("\\"))
			{
				root += "\\";
			}

			return string.Format("{0}{1}.{2}", root, "CellConfig", "config");
		}

		/// <summary>
		/// Path the container saves cell data to before it is renamed; root C:\w gives
		/// C:\w\Data.cell.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetCellFile(string root)
		{
			if(!root.EndsWith("\\"))
			{
				root += "\\";
			}

			return string.Format("{0}{1}.{2}", root, "Data", "cell");
		}

		/// <summary>
		/// Name the cell data carries inside the archive; root C:\w gives C:\w\Data.cell1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string Getzpsread(string root)
		{
			if(!root.EndsWith("\\"))
			{
				root += "\\";
			}

			return string.Format("{0}{1}.{2}", root, "Data", "cell1");
		}

		/// <summary>
		/// Work directory of a pack: C:\p\a.zps maps to C:\p\.celldata\a. The directory is created
		/// on every call when missing, so even a lookup made only to delete it creates it first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetPackDirectory(string packFile)
		{
			string path = Path.Combine(Path.GetDirectoryName(packFile), ".celldata", Path.GetFileNameWithoutExtension(packFile));
			CellPack.CreatePackDirectory(path);
			return path;
		}

		/// <summary>
		/// Reads the whole pack into memory, undoes PackEncrypt and passes the result as a stream
		/// to _zipCompress with ProcessZPack as the callback. The file is opened for reading and
		/// writing, so a read-only pack file cannot be opened.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Parse()
		{
			byte[] bytes = null;
			using(FileStream srcfs = new FileStream(this._packfile, FileMode.Open, FileAccess.ReadWrite))
			{
				bytes = new byte[srcfs.Length];
				srcfs.Read(bytes, 0, (int)srcfs.Length);
			}

			byte[] decrBytes = PackEncrypt.DecryptCell(bytes);
			bytes = null;
			using(MemoryStream stream = new MemoryStream())
			{
				stream.Write(decrBytes, 0, decrBytes.Length);
				// Rewind so decompression reads the data just written from its start.
				stream.Position = 0L;
				this._zipCompress.DeCompressFile(stream, ProcessZPack);
			}

			decrBytes = null;
		}

		/// <summary>
		/// Compares the first two bytes, written as decimal text, with "8075". That is bytes 80 and
		/// 75 ('P', 'K'), the start of a ZIP signature. A stream shorter than two bytes yields text
		/// containing "-1" and gives false. Position is reset to 0 on every path so the caller
		/// reads from the start.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsZipStream(Stream stream)
		{
			stream.Position = 0L;
			string header = string.Empty;
			try
			{
				header = stream.ReadByte().ToString();
				int secondByte = stream.ReadByte();
				header += secondByte.ToString();
			}
			catch(Exception e)
			{
				PmLogFactory.Instance.Fatal(e.Message, e);
				stream.Position = 0L;
				return false;
			}

			stream.Position = 0L;
			return header == "8075";
		}

		/// <summary>
		/// Callback for cell data, either a nested archive entry or an entry passed through
		/// directly. It makes sure the work directory exists. Only when Open was called with
		/// openCell does it read the stream into bytes and load them into the container; with a
		/// null container the bytes are read and dropped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ProcessSpreadStream(Stream stream, string key)
		{
			string srcFile = CellPack.GetCellFile(CellPack.GetPackDirectory(this._packfile));
			string dirname = Path.GetDirectoryName(srcFile);
			CellPack.CreatePackDirectory(dirname);
			if(this._openCell)
			{
				byte[] data = LoginOldHelper.StreamToBytes(stream);
				if(this._container != null)
				{
					this._container.LoadData(data);
				}
			}
		}

		/// <summary>
		/// Only a missing directory is created; its attributes are then set to Hidden alone, and an
		/// existing directory is left as it is.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void CreatePackDirectory(string path)
		{
			if(!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
				DirectoryInfo di = new DirectoryInfo(path);
				di.Attributes = FileAttributes.Hidden;
			}
		}

		/// <summary>
		/// Writes the config entry to dbfile only when no file exists there, so a config already in
		/// the work directory is kept rather than overwritten. The database helper is opened only
		/// when config opening was requested.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OpenDbFile(Stream stream, string dbfile)
		{
			if(!File.Exists(dbfile))
			{
				using(FileStream fs = new FileStream(dbfile, FileMode.Create, FileAccess.ReadWrite))
				{
					stream.Position = 0L;
					stream.CopyTo(fs);
				}
			}

			if(this._openConfig)
			{
				if(File.Exists(dbfile))
				{
					this._cellConfig = new CellConfigDbHelper(dbfile);
				}
			}
		}

		/// <summary>
		/// Late opening for a pack opened with openConfig false. Parse has still written
		/// CellConfig.config into the work directory, so this opens that file and marks the config
		/// open only when the file is found.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OpenCellConfig()
		{
			if(this._openConfig)
			{
				return;
			}

			string packdir = CellPack.GetPackDirectory(this._packfile);
			string configFile = CellPack.Getconfig(packdir);
			if(File.Exists(configFile))
			{
				this._cellConfig = new CellConfigDbHelper(configFile);
				this._openConfig = true;
			}
		}

		/// <summary>
		/// Dispatches an entry by its key. A key containing "CellConfig" is the config database and
		/// is written into the work directory. Anything else is cell data: it is unzipped once more
		/// when it starts with a ZIP signature, or otherwise handed to ProcessSpreadStream directly
		/// with an empty key.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ProcessZPack(Stream stream, string key)
		{
			if(key.Contains("CellConfig"))
			{
				string packdir = CellPack.GetPackDirectory(this._packfile);
				CellPack.CreatePackDirectory(packdir);
				string configFile = CellPack.Getconfig(packdir);
				this.OpenDbFile(stream, configFile);
			}
			else
			{
				stream.Position = 0L;
				if(this.IsZipStream(stream))
				{
					this._zipCompress.DeCompressFile(stream, ProcessSpreadStream);
				}
				else
				{
					this.ProcessSpreadStream(stream, "");
				}
			}
		}

		/// <summary>
		/// Returns false without writing the pack when there is no container or its Save fails.
		/// Otherwise the saved Data.cell is renamed to Data.cell1, and the whole work directory,
		/// including the extracted config, is zipped into a .cell1 file beside the target. That
		/// file is scrambled in place, copied over packfile and deleted. The work directory always
		/// follows _packfile, not the packfile argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool InnerSave(string packfile, bool cellConfigColse = true)
		{
			if(this._container == null)
			{
				return false;
			}

			string workpath = CellPack.GetPackDirectory(this._packfile);
			string tempcell = CellPack.GetCellFile(workpath);
			if(!this._container.Save(tempcell))
			{
				return false;
			}

			string zpsread = CellPack.Getzpsread(workpath);
			try
			{
				// File.Move throws when Data.cell1 already exists; the finally removes it after
				// every attempt so the next save can move again.
				File.Move(tempcell, zpsread);
				// Target C:\p\a.zps gives the temporary C:\p\a.cell1 beside it.
				string tempspreadfile = Path.ChangeExtension(packfile, "cell1");
				using(FileStream fileStream = new FileStream(tempspreadfile, FileMode.Create,
				FileAccess.ReadWrite, FileShare.None))
				{
					this._zipCompress.CompressDirectory(workpath, fileStream);
					fileStream.Position = 0L;
					byte[] bytes = null;
					bytes = new byte[fileStream.Length];
					fileStream.Read(bytes, 0, (int)fileStream.Length);
					byte[] encrypt = PackEncrypt.EncryptCell(bytes);
					// Scrambled data is longer by the marker, so the stream is resized and
					// overwritten from its start.
					fileStream.SetLength(encrypt.Length);
					fileStream.Position = 0L;
					fileStream.Write(encrypt, 0, encrypt.Length);
				}

				// Copy with overwrite lets an existing pack file be replaced, which File.Move
				// would refuse.
				File.Copy(tempspreadfile, packfile, true);
				File.Delete(tempspreadfile);
			}
			finally
			{
				File.Delete(zpsread);
			}

			// The container is marked unchanged only after the pack file has been written.
			this._container.CellEditChanged(false);
			return true;
		}

		/// <summary>
		/// Defaults match Open's optional arguments; _packfile stays null until Open or SaveTo sets
		/// it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CellPack()
		{
			this._zipCompress = new SharpCompressHelper();
			this._container = null;
			this._printContainer = null;
			this._openConfig = true;
			this._delayedOpenConfig = false;
			this._openCell = true;
			this.disposedValue = false;
		}

		/// <summary>
		/// Records the options and container, then parses the pack at once. It always returns true;
		/// errors from reading, decrypting or unzipping surface as exceptions. _delayedOpenConfig
		/// keeps the openConfig value given here, since _openConfig can later change through
		/// OpenCellConfig.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Open(string packfile, IPMCell container, bool openConfig = true, bool openCell = true)
		{
			this._openConfig = openConfig;
			this._delayedOpenConfig = openConfig;
			this._openCell = openCell;
			this._packfile = packfile;
			this._container = container;
			this._printContainer = (container as IPrint);
			this.Parse();
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Save()
		{
			return this.InnerSave(this._packfile, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool DelayedSave()
		{
			return this.InnerSave(this._packfile, !this._delayedOpenConfig);
		}

		/// <summary>
		/// Saves from the work directory of the old pack path, then switches _packfile, even when
		/// the save returned false, so later saves and Dispose use the new file's work directory.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SaveTo(string filepath)
		{
			bool result = this.InnerSave(filepath, true);
			this._packfile = filepath;
			return result;
		}

		/// <summary>
		/// Deletes every file in all subdirectories, then the directory itself with a non-recursive
		/// Directory.Delete; a missing directory is a no-op.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DeleteDirectory(string dir)
		{
			if(!Directory.Exists(dir))
			{
				return;
			}

			string[] filenames = Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories);
			foreach(string filename in filenames)
			{
				File.Delete(filename);
			}

			Directory.Delete(dir);
		}

		/// <summary>
		/// Builds a new pack from a spreadsheet file and returns its path, the input path with
		/// extension .zps. Any leftover work directory is cleared. The input is copied to Data.cell
		/// and compressed into Data.cell1. A CellConfigFactory config is opened on
		/// CellConfig.config and disposed. The directory is then zipped into the .zps, which is
		/// read back, scrambled, rewritten and stripped of its work directory.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Create(string spreadfile)
		{
			IZipCompress compress = new SharpCompressHelper();
			ICellConfig cellConfig = CellConfigFactory.Create();
			string filename = Path.ChangeExtension(spreadfile, ".zps");
			string workpath = CellPack.GetPackDirectory(filename);
			if(Directory.Exists(workpath))
			{
				DeleteDirectory(workpath);
			}

			Directory.CreateDirectory(workpath);
			string tempcell = CellPack.GetCellFile(workpath);
			string delConfig = CellPack.Getconfig(workpath);
			string zpsread = CellPack.Getzpsread(workpath);
			File.Copy(spreadfile, tempcell);
			compress.CompressFile(tempcell, "", zpsread);
			File.Delete(tempcell);
			cellConfig.Open(delConfig);
			cellConfig.Dispose();
			compress.CompressDirectory(workpath, filename);
			byte[] bytes = null;
			using(FileStream srcfs = new FileStream(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			{
				bytes = new byte[srcfs.Length];
				srcfs.Read(bytes, 0, (int)srcfs.Length);
			}

			byte[] encrypt = PackEncrypt.EncryptCell(bytes);
			// FileMode.Create truncates, so the plain archive is fully replaced by the scrambled
			// bytes.
			using(FileStream dstfs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
			{
				dstfs.Write(encrypt, 0, encrypt.Length);
			}

			CellPack.DeleteDirectory(workpath);
			return filename;
		}

		/// <summary>
		/// Acts once: removes the work directory with everything extracted or saved there, then
		/// drops the container and config references.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void Dispose(bool disposing)
		{
			if(!this.disposedValue)
			{
				CellPack.DeleteDirectory(CellPack.GetPackDirectory(this._packfile));
				this._container = null;
				this._cellConfig = null;
				this.disposedValue = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			this.Dispose(true);
		}

		private readonly IZipCompress _zipCompress;
		private CellConfigDbHelper _cellConfig;
		private IPMCell _container;
		private IPrint _printContainer;
		private string _packfile;
		/// <summary>
		/// Whether the config database helper is opened; set by Open and OpenCellConfig, read by
		/// OpenDbFile.
		/// </summary>
		private bool _openConfig;
		/// <summary>
		/// openConfig exactly as given to Open; read by DelayedSave.
		/// </summary>
		private bool _delayedOpenConfig;
		/// <summary>
		/// Whether Parse loads cell data into the container.
		/// </summary>
		private bool _openCell;
		private bool disposedValue;
	}
}
