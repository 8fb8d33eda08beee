/*
 * Holds the user-scoped application settings, each read and written through the base indexer by
 * property name, with its default given by DefaultSettingValue. One synchronized instance is
 * shared through Default. MainForm uses the device, port, baud rate, station and Online values to
 * open the link. Save loads every value before the base class writes them.
 */
using System.Configuration;

namespace GalvoNor.Properties
{
    /// <summary>
    /// 程式的使用者設定, 預設值在 app.config
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Created once, when the type is initialized. Synchronized wraps the instance so that
        /// value access is thread-safe.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// 儲存設定: Mono 只寫入已讀取過的設定值 (其餘寫成空字串), 所以先讀取每一個設定
        /// </summary>
        public override void Save()
        {
            // Reading each value through the indexer loads it before saving. The local variable
            // itself is discarded.
            foreach (SettingsProperty property in Properties)
            {
                object value = this[property.Name];
            }
            base.Save();
        }

        /// <summary>
        /// 通訊連線裝置: 0 RS232, 1 USB
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int CommunicationDevice
        {
            // The default string is converted to the property type; for example, "1" becomes the
            // int 1. The cast then unboxes it.
            get { return (int)this["CommunicationDevice"]; }
            set { this["CommunicationDevice"] = value; }
        }

        /// <summary>
        /// Modbus 模式: 0 ASCII, 1 RTU
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int ModbusMode
        {
            // Stored as a plain int; nothing here checks that it stays 0 or 1.
            get { return (int)this["ModbusMode"]; }
            set { this["ModbusMode"] = value; }
        }

        /// <summary>
        /// 驅動器站號
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int Station
        {
            // MainForm gives this value to the USB link before opening it.
            get { return (int)this["Station"]; }
            set { this["Station"] = value; }
        }

        /// <summary>
        /// RS232 的連接埠名稱
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("COM1")]
        public string PortName
        {
            // PortName and BaudRate are applied to the RS232 port just before it is opened.
            get { return (string)this["PortName"]; }
            set { this["PortName"] = value; }
        }

        /// <summary>
        /// RS232 的鮑率
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("9600")]
        public int BaudRate
        {
            get { return (int)this["BaudRate"]; }
            set { this["BaudRate"] = value; }
        }

        /// <summary>
        /// 是否已連線
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Online
        {
            // Persisted like the other settings, but MainForm sets it to false at every start-up.
            // It therefore shows the state of the running session.
            get { return (bool)this["Online"]; }
            set { this["Online"] = value; }
        }

        /// <summary>
        /// 字型大小: Small, Regular, Big
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Regular")]
        public string CurrentFont
        {
            get { return (string)this["CurrentFont"]; }
            set { this["CurrentFont"] = value; }
        }

        /// <summary>
        /// 目前的伺服系列名稱
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("SDA")]
        public string CurrentServoSeries
        {
            get { return (string)this["CurrentServoSeries"]; }
            set { this["CurrentServoSeries"] = value; }
        }

        /// <summary>
        /// 開啟參數檔的目錄
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string OpenParameterFileDirectory
        {
            // An empty default gives the directory setting no starting value.
            get { return (string)this["OpenParameterFileDirectory"]; }
            set { this["OpenParameterFileDirectory"] = value; }
        }

        /// <summary>
        /// 儲存參數檔的目錄
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SaveParameterFileDirectory
        {
            get { return (string)this["SaveParameterFileDirectory"]; }
            set { this["SaveParameterFileDirectory"] = value; }
        }

        /// <summary>
        /// 開啟參數檔的檔案類型索引
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int OpenParameterFileTypeIndex
        {
            // Both file-type indexes start at 1.
            get { return (int)this["OpenParameterFileTypeIndex"]; }
            set { this["OpenParameterFileTypeIndex"] = value; }
        }

        /// <summary>
        /// 儲存參數檔的檔案類型索引
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int SaveParameterFileTypeIndex
        {
            get { return (int)this["SaveParameterFileTypeIndex"]; }
            set { this["SaveParameterFileTypeIndex"] = value; }
        }
    }
}
