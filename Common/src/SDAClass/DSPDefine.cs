using System;

namespace SDAClass
{
    /// <summary>
    /// DSP 擷取通道的定義
    /// 擷取項目 (ChannelRetrieveItems 的 index，0 = 無)、Q 格式與使用者單位的比例：
    /// 實際值 = 原始值 * 2^-Q * ChannelUserScales[驅動器型號 - 1, index - 1]
    /// (驅動器型號為 DSPtoPC(2, 0x51) 讀回的 "00hh")
    ///  index  項目                Q    驅動器型號 1     2     3     4
    ///   1     位置命令(pulse)     0               1     1     1     1
    ///   2     位置回授(pulse)     0               1     1     1     1
    ///   3     位置誤差(pulse)     0               1     1     1     1
    ///   4     速度命令(rpm)       13           5000  5000  3000  3000
    ///   5     馬達速度(rpm)       13           5000  5000  3000  3000   (FFT 的速度, SpeedFormatIndex = 4)
    ///   6     速度誤差(rpm)       13           5000  5000  3000  3000
    ///   7     類比速度命令(V)     13             10    10    10    10
    ///   8     轉矩命令(%)         13            300   300   250   250
    ///   9     電流命令(%)         13            300   300   250   250
    ///  10     電流回授(%)         13            300   300   250   250   (FFT 的電流, CurrentFormatIndex = 9)
    /// </summary>
    public static class DSPDefine
    {
        /// <summary>
        /// 擷取項目
        /// </summary>
        public static readonly string[] ChannelRetrieveItems = new string[]
        {
            "無",
            "位置命令(pulse)",
            "位置回授(pulse)",
            "位置誤差(pulse)",
            "速度命令(rpm)",
            "馬達速度(rpm)",
            "速度誤差(rpm)",
            "類比速度命令(V)",
            "轉矩命令(%)",
            "電流命令(%)",
            "電流回授(%)"
        };

        /// <summary>
        /// 各擷取項目 (index - 1) 上傳資料的 Q 格式
        /// </summary>
        public static readonly int[] ChannelQFormats = new int[] { 0, 0, 0, 13, 13, 13, 13, 13, 13, 13 };

        /// <summary>
        /// 使用者單位的比例 [驅動器型號 - 1, 擷取項目 - 1]
        /// </summary>
        public static readonly double[,] ChannelUserScales = new double[,]
        {
            { 1, 1, 1, 5000, 5000, 5000, 10, 300, 300, 300 },
            { 1, 1, 1, 5000, 5000, 5000, 10, 300, 300, 300 },
            { 1, 1, 1, 3000, 3000, 3000, 10, 250, 250, 250 },
            { 1, 1, 1, 3000, 3000, 3000, 10, 250, 250, 250 }
        };
    }
}
