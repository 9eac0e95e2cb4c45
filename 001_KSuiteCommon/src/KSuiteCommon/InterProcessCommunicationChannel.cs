using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Threading;

namespace KSuiteCommon
{
    /// <summary>
    /// Implements an Inter Process Communication (IPC) or cross-process communication channel.
    /// </summary>
    public class InterProcessCommunicationChannel : IDisposable
    {
        protected bool IsMaster { get; private set; }

        private string m_channelName;

        private Guid m_channelGUID;

        private MemoryMappedFile m_mmFile;

        private Mutex m_mutex;

        private string MutexName
        {
            get
            {
                // The mutex name includes the GUID. A connecting process that passes a different
                // GUID cannot open this mutex.
                return m_channelName + m_channelGUID.ToString() + "_Mutex";
            }
        }

        /// <summary>
        /// Lets a BinaryFormatter reading the channel build only the given types; any other type
        /// in the bytes is refused with a SerializationException.
        /// </summary>
        protected class ChannelBinder : SerializationBinder
        {
            private readonly Type[] m_types;

            public ChannelBinder(params Type[] i_types)
            {
                m_types = i_types;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only the simple assembly name is compared, so version, culture and key token of
                // the writing side do not matter.
                Type type = m_types.FirstOrDefault(t => t.FullName == typeName && t.Assembly.GetName().Name == new AssemblyName(assemblyName).Name);
                if (type == null)
                    throw new SerializationException(string.Format("Type {0} is not read from the channel.", typeName));

                return type;
            }
        }

        /// <summary>
        /// Release all resources.
        /// </summary>
        public virtual void Dispose()
        {
            if (m_mutex != null)
            {
                m_mutex.Close();
                m_mutex.Dispose();
            }

            if (m_mmFile != null)
                m_mmFile.Dispose();
        }

        /// <summary>
        /// Opens the IPC channel with the specified shared memory name and the specified GUID.
        /// The GUID is there to grant the connection to the memory channel by checking that the master has opened the channel.
        /// </summary>
        /// <param name="i_channelName">The name of the shared memory channel to create.</param>
        /// <param name="i_channelGUID">The GUID to store in the channel.</param>
        public void Open(string i_channelName, Guid i_channelGUID)
        {
            if (m_mmFile != null)
                throw new InvalidOperationException(string.Format("Channel {0} is already open.", i_channelName));

            m_channelName = i_channelName;
            m_channelGUID = i_channelGUID;

            // 2097152 bytes (2 MiB) is the fixed channel size. Every offset plus size used by
            // derived classes must stay within it.
            m_mmFile = MemoryMappedFile.CreateNew(m_channelName, 2097152L, MemoryMappedFileAccess.ReadWrite);
            IsMaster = true;

            bool mutexCreated;
            // The mutex is created owned and released at once. Its only job is to exist under
            // MutexName so the other process can open it.
            m_mutex = new Mutex(true, MutexName, out mutexCreated);

            if (!mutexCreated)
                throw new InvalidOperationException(string.Format("A mutex named {0} already exists.", MutexName));

            m_mutex.ReleaseMutex();
        }

        /// <summary>
        /// Connects to an open IPC channel with the specified shared memory name and the specified GUID.
        /// The GUID is there to grant the connection to the memory channel by checking that the master has opened the channel.
        /// </summary>
        /// <param name="i_channelName">The name of the shared memory channel to open.</param>
        /// <param name="i_channelGUID">The GUID to hare in the channel for validation.</param>
        public void ConnectTo(string i_channelName, Guid i_channelGUID)
        {
            // Reusing one instance for a second channel is refused. A fresh instance is needed per
            // connection.
            if (m_mmFile != null)
                throw new InvalidOperationException(string.Format("Channel {0} does not exist.", i_channelName));

            m_channelName = i_channelName;
            m_channelGUID = i_channelGUID;

            // Throws if the master has not created the channel yet. There is no retry here.
            m_mmFile = MemoryMappedFile.OpenExisting(m_channelName);
            IsMaster = false;
        }

        /// <summary>
        /// Writes a stream to the IPC channel.
        /// </summary>
        /// <param name="i_stream">The stream object to write.</param>
        /// <param name="i_offset">The zero-based byte offset in the view at which to begin writing.</param>
        /// <param name="i_size">The number of bytes to write. Default value is zero.</param>
        protected void WriteStream(Stream i_stream, long i_offset = 0, long i_size = 0)
        {
            // On the connecting side the mutex is opened lazily on first access, using the GUID
            // given to ConnectTo.
            m_mutex = m_mutex ?? Mutex.OpenExisting(MutexName);
            m_mutex.WaitOne();
            // The whole stream is written.
            i_stream.Seek(0, SeekOrigin.Begin);

            // The stream will have a seek position set to zero when streaming to IPC memory channel.
            using (MemoryMappedViewStream s = m_mmFile.CreateViewStream(i_offset, i_size, MemoryMappedFileAccess.ReadWrite))
            {
                try
                {
                    // Exactly i_size bytes are taken from the stream, so a size of 0 writes
                    // nothing. Bytes past the end of the stream leave the older channel contents
                    // in place.
                    byte[] streamBuffer = new byte[(int)i_size];
                    int read = i_stream.Read(streamBuffer, 0, (int)i_size);
                    s.Write(streamBuffer, 0, read);
                }
                catch (Exception ex)
                {
                    Logger.Debug(ex.Message);
                    // The exception path releases the mutex itself before rethrowing, because the
                    // release after the using block is not reached.
                    m_mutex.ReleaseMutex();
                    throw;
                }
            }

            m_mutex.ReleaseMutex();
        }

        /// <summary>
        /// Writes the object to the IPC channel.
        /// </summary>
        /// <typeparam name="T">The type of the object to write.</typeparam>
        /// <param name="i_value">The value to write.</param>
        /// <param name="i_offset">The zero-based byte offset in the view at which to begin writing.</param>
        /// <param name="i_size">The number of bytes to write. Default value is zero.</param>
        protected virtual void Write<T>(T i_value, Int64 i_offset = 0, Int64 i_size = 0)
        {
            Stream stream = new MemoryStream();

            if (typeof(T) == typeof(Guid))
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // A Guid string is 36 characters, and BinaryWriter adds a 1-byte length
                    // prefix, so 37 bytes fit in the 64-byte GUID slot.
                    writer.Write(i_value.ToString());
                    // Called inside the using, because disposing the writer also closes the
                    // MemoryStream.
                    WriteStream(stream, i_offset, i_size);
                }
            }
            else if (typeof(T) == typeof(Int64))
            {
                // Handle Int64
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // Converts the generic value to Int64 through its text form. The 8 bytes
                    // written match ANALYTICS_SIZE.
                    writer.Write(Int64.Parse(i_value.ToString()));
                    WriteStream(stream, i_offset, i_size);
                }
            }
            else
            {
                // Unknown object type.
                throw new NotSupportedException(string.Format("Cannot write an object of type {0} to stream.", typeof(T)));
            }
        }

        /// <summary>
        /// Read from the stream.
        /// </summary>
        /// <param name="io_stream">The IO stream.</param>
        /// <param name="i_offset">The zero-based byte offset in the view at which to begin reading.</param>
        /// <param name="i_size">The i_size.</param>
        protected void ReadStream(ref Stream io_stream, Int64 i_offset = 0, Int64 i_size = 0)
        {
            m_mutex = m_mutex ?? Mutex.OpenExisting(MutexName);
            m_mutex.WaitOne();
            using (MemoryMappedViewStream stream = m_mmFile.CreateViewStream(i_offset, i_size, MemoryMappedFileAccess.Read))
            {
                byte[] streamBuffer = new byte[(int)i_size];
                for (int i = 0; i < streamBuffer.Length; i++)
                {
                    streamBuffer[i] = (byte)i;
                }

                stream.Read(streamBuffer, 0, (int)i_size);
                // All i_size bytes of the region are copied, including any unused tail. The
                // readers below consume only what they need from the front.
                io_stream.Write(streamBuffer, 0, (int)i_size);
            }

            // The whole stream is read.
            io_stream.Seek(0, SeekOrigin.Begin);
            m_mutex.ReleaseMutex();
        }

        /// <summary>
        /// Reads an object from the IPC channel.
        /// </summary>
        /// <typeparam name="T">The type of the object to read.</typeparam>
        /// <param name="i_offset">The zero-based byte offset in the view at which to begin reading.</param>
        /// <param name="i_size">The number of bytes to read. Default value is zero.</param>
        protected T Read<T>(Int64 i_offset = 0, Int64 i_size = 0)
        {
            Stream tempStream = new MemoryStream();
            ReadStream(ref tempStream, i_offset, i_size);

            // i_offset and i_size are passed on, but the stream already holds only the region's
            // bytes starting at position 0.
            return InnerRead<T>(tempStream, i_offset, i_size);
        }

        /// <summary>
        /// Reads an object from the IPC channel.
        /// </summary>
        /// <typeparam name="T">The type of the object to read.</typeparam>
        /// <param name="i_stream">The source stream.</param>
        /// <param name="i_offset">The i_offset.</param>
        /// <param name="i_size">The number of bytes to read. Default value is zero.</param>
        /// <returns>Object read from i_stream.</returns>
        protected virtual T InnerRead<T>(Stream i_stream, Int64 i_offset = 0, Int64 i_size = 0)
        {
            object readObject = null;

            if (typeof(T) == typeof(Guid))
            {
                using (BinaryReader reader = new BinaryReader(i_stream))
                {
                    readObject = Guid.Parse(reader.ReadString());
                }
            }
            else if (typeof(T) == typeof(Int64))
            {
                using (BinaryReader reader = new BinaryReader(i_stream))
                {
                    readObject = reader.ReadInt64();
                }
            }
            else
            {
                // Unknown object type.
                throw new NotSupportedException(string.Format("Cannot read an object of type {0} from stream.", typeof(T)));
            }

            // Only reached for Guid and Int64, whose parsers throw rather than return null.
            if (readObject == null)
                throw new ArgumentException(string.Format("Unable to read type {0} from stream.", typeof(T)));

            return (T)readObject;
        }
    }

    /// <summary>
    /// Implements the IPC or shared memory channel for Launcher-KTag synchronization.
    /// </summary>
    public class LauncherKTagIPCChannelHost : InterProcessCommunicationChannel
    {
        private static readonly string CHANNEL_NAME = "Launcher-KTag-IPC";

        /// <summary>
        /// Shared memory model:
        /// 0 byte offset               <-- GUID
        /// 64 bytes (GUID_SIZE) offset   <-- DEVICE
        /// 1048640 bytes (GUID_SIZE + DEVICE_SIZE) offset   <-- ANALYTICS
        /// 2097152 bytes                <-- Max IPC/Shared memory size
        /// </summary>
        private static readonly Int64 GUID_OFFSET = 0;

        /// <summary>
        /// Layout: GUID at 0 for 64 bytes, device at 64 for 1048576 bytes, analytics at 1048640 for
        /// 8 bytes. That ends at 1048648, inside the 2097152-byte channel.
        /// </summary>
        private static readonly Int64 GUID_SIZE = 64;

        private static readonly Int64 DEVICE_OFFSET = GUID_OFFSET + GUID_SIZE;

		// Massima dimensione consentita per salvare dati interprocesso
        private static readonly Int64 DEVICE_SIZE = 1048576;

        private static readonly Int64 ANALYTICS_OFFSET = DEVICE_OFFSET + DEVICE_SIZE;

        private static readonly Int64 ANALYTICS_SIZE = 8;

        /// <summary>
        /// Opens a new master IPC channel.
        /// </summary>
        /// <param name="i_channelGUID">The i_channel GUID.</param>
        public void Open(Guid i_channelGUID)
        {
            Open(CHANNEL_NAME, i_channelGUID);
            // The GUID is written right after creation, so a connecting process can compare it
            // before touching the device slot.
            Write(i_channelGUID, GUID_OFFSET, GUID_SIZE);
        }

        /// <summary>
        /// Opens the IPC channel as KTag application.
        /// </summary>
        /// <param name="i_channelGUID">The i_channel GUID.</param>
        public void ConnectTo(Guid i_channelGUID)
        {
            ConnectTo(CHANNEL_NAME, i_channelGUID);

            // With a GUID that differs from the master's, the mutex lookup in ReadStream fails
            // before this comparison is reached.
            Guid guid = Read<Guid>(GUID_OFFSET, GUID_SIZE);

            if (guid != i_channelGUID)
                throw new InvalidOperationException(string.Format("Wrong Channel GUID specified: unable to connect to channel {0}.", CHANNEL_NAME));
        }

        /// <summary>
        /// Writes the device to the IPC channel.
        /// </summary>
        /// <param name="i_device">The device.</param>
        public void WriteDevice(Devices.KTagDevice i_device)
        {
            Logger.Debug("Prima di WriteDevice: {0}; {1}; {2}", i_device.ToString(), DEVICE_OFFSET.ToString(), DEVICE_SIZE.ToString());
            // A serialized device larger than DEVICE_SIZE (1048576 bytes) is cut off at that size
            // and will not deserialize.
            Write(i_device, DEVICE_OFFSET, DEVICE_SIZE);
        }

        /// <summary>
        /// Reads the device from the IPC channel.
        /// </summary>
        /// <param name="i_deviceManagerSettings">The device manager settings.</param>
        /// <param name="i_register">The register.</param>
        /// <returns></returns>
        public Devices.KTagDevice ReadDevice(Devices.IDeviceManagerSettings i_deviceManagerSettings, Devices.IDeviceRegister i_register)
        {
            Devices.KTagDevice device = Read<Devices.KTagDevice>(DEVICE_OFFSET, DEVICE_SIZE);
            // The reading process supplies its own settings and register. They are set on the copy
            // that comes out of the channel.
            device.DeviceManagerSettings = i_deviceManagerSettings;
            device.DeviceRegister = i_register;

            return device;
        }

        /// <summary>
        /// Writes the analytics meta info.
        /// </summary>
        /// <param name="AnalyticsBroker"></param>
        public void WriteAnalyticsMetaInfo(AnalyticsBroker AnalyticsBroker)
        {
            Write(AnalyticsBroker.Dump, ANALYTICS_OFFSET, ANALYTICS_SIZE);
        }

        /// <summary>
        /// Reads the analytics meta info.
        /// </summary>
        /// <returns></returns>
        public Int64 ReadAnalyticsMetaInfo()
        {
            return Read<Int64>(ANALYTICS_OFFSET, ANALYTICS_SIZE);
        }

        /// <summary>
        /// KTagDevice overridden object writer to the IPC channel.
        /// </summary>
        /// <typeparam name="T">The type of the object to write.</typeparam>
        /// <param name="i_value">The i_ value.</param>
        /// <param name="i_offset">The i_offset.</param>
        /// <param name="i_size">The i_size.</param>
        protected override void Write<T>(T i_value, Int64 i_offset = 0, Int64 i_size = 0)
        {
            Stream stream = new MemoryStream();

            if (typeof(T) == typeof(Devices.KTagDevice))
            {
                Devices.KTagDevice device = i_value as Devices.KTagDevice;
                Logger.Debug("WriteDevice (1): {0}", device.ToString());

                // A null device writes nothing, so the slot keeps whatever was there before.
                if (device != null)
                {
                    BinaryFormatter serializer = new BinaryFormatter();
                    serializer.Serialize(stream, device);
                    Logger.Debug("WriteDevice (2): {0}; {1}; {2}", device.ToString(), i_offset.ToString(), i_size.ToString());
                    WriteStream(stream, i_offset, i_size);
                }
            }
            else
            {
                base.Write(i_value, i_offset, i_size);
            }
        }

        /// <summary>
        /// KTagDevice overridden object reader from the IPC channel.
        /// </summary>
        /// <typeparam name="T">The type of the object to write.</typeparam>
        /// <param name="i_stream">The i_ value.</param>
        /// <param name="i_offset">The i_offset.</param>
        /// <param name="i_size">The i_size.</param>
        /// <returns></returns>
        protected override T InnerRead<T>(Stream i_stream, Int64 i_offset = 0, Int64 i_size = 0)
        {
            if (typeof(T) == typeof(Devices.KTagDevice))
            {
                BinaryFormatter deserializer = new BinaryFormatter();
                // Every type the serialized graph carries must be listed here, or Deserialize
                // throws SerializationException.
                deserializer.Binder = new ChannelBinder(typeof(Devices.KTagDevice), typeof(KTAGCommunication.KTAGCommunication.s_DeviceInfo));
                return (T)deserializer.Deserialize(i_stream);
            }
            else
            {
                return base.InnerRead<T>(i_stream, i_offset, i_size);
            }
        }
    }
}
