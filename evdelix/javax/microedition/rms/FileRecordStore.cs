/*
 * Stores a whole record store as one isolated-storage file, named after the store plus ".rms",
 * with at most one open stream. setParams must run first: it sets the file name and either creates
 * an empty file or requires one to exist. Callers then open the stream with startReader or
 * startWriter before calling read or write. read returns everything from the current position to
 * the end. Failures surface as RecordStoreException.
 */
using evdelix.javax.microedition.rms;
using evdelix.javax.microedition.lcdui;
using System.IO.IsolatedStorage;

namespace evdelix.javax.microedition.rms {
	/// <summary>
	/// FileRecordStore is used to overcome the limits of the native record stores on
	/// certain devices.  It writes one record space in one file.
	/// </summary>
	public class FileRecordStore: RecordStoreDS {
		private System.String fileName;
		private bool create;
		private System.IO.Stream fileIO;
		public static IsolatedStorageFile store;

		internal FileRecordStore()
		{
			// The isolated store is static and shared, and each construction reassigns it.
			store = IsolatedStorageFile.GetUserStoreForApplication();
		}

		public virtual void setParams(System.String name, bool create)
		{
			this.fileName = name + ".rms";
			this.create = create;

			if (create)
			{
				try
				{
					if (!store.FileExists(fileName))
					{
						IsolatedStorageFileStream newFile = store.CreateFile(fileName);
						newFile.Close();
					}
				}
				catch (System.Exception)
				{
					throw new RecordStoreException("Unable to create file " + this.fileName);
				}
			}
			else
			{
				try
				{
					if (!store.FileExists(fileName))
					{	
						throw new System.Exception();
					}
				}
				catch (System.Exception)
				{
					throw new RecordStoreException("Unable to open file " + this.fileName);
				}
			}
		}

		public virtual void startReader()
		{
			try
			{
				if (this.fileIO != null)
				{
					fileIO.Close();
					fileIO = null;
				}
				this.fileIO = new IsolatedStorageFileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, store);

			}
			catch
			{
				throw new RecordStoreException();
			}
		}

		public virtual sbyte[] read()
		{
			try
			{

				sbyte[] data;
				// Reads in 32 KB chunks into a memory buffer until Read returns 0, so a file of
				// any length comes back whole.
				byte[] buffer = new byte[32768];
				int readAmount;

				using (System.IO.MemoryStream inputStream = new System.IO.MemoryStream())
				{
					while ((readAmount = fileIO.Read(buffer,0,buffer.Length)) > 0)
					{
						inputStream.Write(buffer,0,readAmount);
					}

					buffer = inputStream.ToArray();
					inputStream.Close();

					data = SupportClass.convertByteToSByte(buffer);
				}

				return data;
			}
			catch (System.Exception)
			{
				throw new RecordStoreException("Unable to read " + fileName);
			}
		}

		public virtual void startWriter()
		{
			try
			{
				if (fileIO != null)
				{
					fileIO.Close();
					fileIO = null;
					// The file is deleted only when a stream was already open; FileMode.Create
					// truncates or creates it in either case.
					if (store.FileExists(fileName)) {
						store.DeleteFile(fileName);
					}
				}
				this.fileIO = new IsolatedStorageFileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, store);
			}
			catch
			{
				throw new RecordStoreException();
			}
		}

		public virtual bool write(sbyte[] data, int offset, int recLength)
		{
			try
			{
				// The whole array is converted before offset and recLength select the bytes to
				// write. Only IOException is turned into RecordStoreException.
				byte[] temp = SupportClass.convertSByteToByte(data);
				fileIO.Write(temp, offset, recLength);
			}
			catch (System.IO.IOException)
			{
				throw new RecordStoreException("Unable to write data to file " + fileName);
			}
            
			return true;
		}

		public virtual void delete()
		{
			this.close();
			try
			{
				store.DeleteFile(fileName);
			}
			catch (System.Exception)
			{
				throw new RecordStoreException("Can not delete file");
			}
		}

		public virtual void  close()
		{
			try
			{
				if (fileIO != null)
				{
					fileIO.Close();
					fileIO = null;
				}
			}
			catch (System.Exception)
			{
				throw new RecordStoreException();
			}
		}
		public virtual bool isEmpty()
		{
			// Reopens the file from its start and closes any open writer stream first; the result
			// is true only for zero bytes.
			this.startReader();
			sbyte[] temp = this.read();

			return (temp.Length == 0) ? true : false;
		}
	}
}
