/*
 * Lays out a named shared channel as three fixed regions: a 64-byte GUID at offset 0, a 1024-byte
 * device block at 64 and an 8-byte analytics value at 1088. Open creates the channel and writes
 * the GUID, so that a process calling ConnectTo can compare it and confirm it reached the same
 * channel. Devices go through BinaryFormatter in the overridden Write and InnerRead, and other
 * types fall back to the base channel.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using KSuiteCommon.Devices;

namespace KSuiteCommon
{
    public class LauncherKessIPCChannelHost : InterProcessCommunicationChannel
    {
        private static readonly string CHANNEL_NAME = @"Launcher-Kess-IPC";

        private static readonly Int64 GUID_OFFSET = 0;
        private static readonly Int64 GUID_SIZE = 64;

        /// <summary>
        /// Each offset is the previous offset plus its size, so changing a size shifts every later
        /// region; here 0 + 64 = 64.
        /// </summary>
        private static readonly Int64 DEVICE_OFFSET = GUID_OFFSET + GUID_SIZE;
        private static readonly Int64 DEVICE_SIZE = 1024;

        /// <summary>
        /// Works out to 64 + 1024 = 1088, so the three regions end at byte 1096.
        /// </summary>
        private static readonly Int64 ANALYTICS_OFFSET = DEVICE_OFFSET + DEVICE_SIZE;
        private static readonly Int64 ANALYTICS_SIZE = 8;       // Long

        public void Open(Guid i_channelGUID)
        {
            this.Open(CHANNEL_NAME, i_channelGUID);
            // ConnectTo on the other side only passes its comparison once this GUID has been
            // written.
            this.Write<Guid>(i_channelGUID, GUID_OFFSET, GUID_SIZE);
        }

        public void ConnectTo(Guid i_channelGUID)
        {
            // Apre la connessione al canale esistente
            this.ConnectTo(CHANNEL_NAME, i_channelGUID);

            // Io server verifico se GUID passato tramite il canale è corretto
            Guid l_channelGUID = this.Read<Guid>(GUID_OFFSET, GUID_SIZE);
            // The channel is not closed before the exception is thrown.
            if (l_channelGUID != i_channelGUID)
            {
                throw new InvalidOperationException(String.Format("Wrong Channel GUID specified: unable to connect to channel {0}.", CHANNEL_NAME));
            }
        }

        public void WriteDevice(KESSV2Device i_device)
        {
            this.Write<KESSV2Device>(i_device, DEVICE_OFFSET, DEVICE_SIZE);
        }

        public KESSV2Device ReadDevice(IDeviceManagerSettings i_deviceManagerSettings, IDeviceRegister i_register)
        {
            KESSV2Device l_device = this.Read<KESSV2Device>(DEVICE_OFFSET, DEVICE_SIZE);
            // The deserialized device gets the caller's settings and register, which replace any
            // values read from the channel.
            l_device.DeviceManagerSettings = i_deviceManagerSettings;
            l_device.DeviceRegister = i_register;
            
            return l_device;
        }

        public void WriteAnalyticsMetaInfo(AnalyticsBroker AnalyticsBroker)
        {
            this.Write<Int64>(AnalyticsBroker.Dump, ANALYTICS_OFFSET, ANALYTICS_SIZE);
        }

        public Int64 ReadAnalyticsMetaInfo()
        {
            return this.Read<Int64>(ANALYTICS_OFFSET, ANALYTICS_SIZE);
        }

        protected override void Write<T>(T i_value, Int64 i_offset = 0, Int64 i_size = 0)
        {
            Stream l_stream = new MemoryStream();
            
            if(typeof(T) == typeof(KESSV2Device))
            {
                KESSV2Device l_deviceToPersist = i_value as KESSV2Device;
                // A null device writes nothing and leaves the earlier device bytes in place.
                if (l_deviceToPersist != null)
                {
                    BinaryFormatter l_binaryFormatter = new BinaryFormatter();
                    l_binaryFormatter.Serialize(l_stream, l_deviceToPersist);

                    this.WriteStream(l_stream, i_offset, i_size);
                }
            }
            else
            {
                base.Write<T>(i_value, i_offset, i_size);
            }
        }

        protected override T InnerRead<T>(Stream i_stream, Int64 i_offset = 0, Int64 i_size = 0)
        {
            if (typeof(T) == typeof(KESSV2Device))
            {
                BinaryFormatter l_binaryFormatter = new BinaryFormatter();
                // The ChannelBinder is given the device type and the s_DeviceInfo type, and it
                // resolves types during deserialization.
                l_binaryFormatter.Binder = new ChannelBinder(typeof(KESSV2Device), typeof(KESSCommunication.KESSCommunication.s_DeviceInfo));
                return (T)l_binaryFormatter.Deserialize(i_stream);
            }

            return base.InnerRead<T>(i_stream, i_offset, i_size);
        }
    }
}
