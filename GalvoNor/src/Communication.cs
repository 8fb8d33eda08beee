/*
 * Sends command frames to the device at the configured station and reads register data back, over
 * the serial port in Modbus ASCII or RTU framing or over the USB link in ASCII framing. PCtoDSP
 * and DSPtoPC read the device and mode settings on every call and pass their arguments unchanged
 * to one of three transport methods. In all three, callers pass and receive payloads as ASCII hex
 * text; the RTU paths convert to and from binary. Each transport builds a frame with an LRC or
 * CRC, sends it, reads a reply of fixed expected length and checks it, retrying on timeouts or bad
 * replies. Failures return false, with errMsg taken from GlobalVariable.MessageString or from the
 * caught exception.
 */
using System;
using System.IO;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

namespace GalvoNor
{
    /// <summary>
    /// Keeps no state of its own: ports, flags and the message table live in GlobalVariable, and
    /// device, mode and station come from Properties.Settings.Default, read afresh on every call.
    /// </summary>
    static class Communication
    {
        #region 常數宣告
        /// <summary>
        /// Framing bytes: 0x3A, the ASCII colon, opens every ASCII frame built here, and CR then LF
        /// close it.
        /// </summary>
        private const byte STX = 0x3A;
        private const byte LF = 0x0A;
        private const byte CR = 0x0D;
        private const byte ETX = 0x03;
        private const byte ENQ = 0x05;
        private const byte ACK = 0x06;
        private const byte NAK = 0x15;
        #endregion

        #region 方法宣告
        /// <summary>
        /// 送出檢視、控制或操作命令
        /// </summary>
        public static bool PCtoDSP(int group, int command, byte[] write_data, int offset, int count, out string errMsg)
        {
            // Any CommunicationDevice value other than RS232 goes to USB, and with RS232 any
            // ModbusMode other than ASCII goes to RTU, so a changed setting takes effect on the
            // next call.
            if (Properties.Settings.Default.CommunicationDevice == (int)Device.RS232)// RS232
            {
                if (Properties.Settings.Default.ModbusMode == (int)ModbusMode.ASCII)// ASCII
                {
                    return ASCII_PCtoDSP(group, command, write_data, offset, count, out errMsg);
                }
                else// RTU
                {
                    return RTU_PCtoDSP(group, command, write_data, offset, count, out errMsg);
                }
            }
            else// USB
            {
                return USB_PCToDSP(group, command, write_data, offset, count, out errMsg);
            }
        }

        /// <summary>
        /// ASCII模式送出檢視、控制或操作命令
        /// </summary>
        public static bool ASCII_PCtoDSP(int group, int command, byte[] write_data, int offset, int count, out string errMsg)
        {
            // A closed serial port fails at once with message 2, before any frame is built or any
            // byte is written.
            if (!GlobalVariable.RS232.IsOpen)
            {
                errMsg = GlobalVariable.MessageString[2];
                return false;
            }

            // Frame layout: colon, station (2 hex chars), function (2), group (2), command (2),
            // count payload chars, LRC (2), CR, LF, hence 13 + count bytes. Example: station 1,
            // group 5, command 0x10 and payload "01F4" give ":0106051001F4EF" followed by CR LF,
            // 17 bytes.
            byte[] sendBuf = new byte[13 + count];
            bool result = false;
            errMsg = "";

            #region Comma-Separated Value

            sendBuf[0] = STX;

            // X2 yields at least two uppercase hex digits and only the first two are kept, so
            // station, group and command must lie in 0..255 to be encoded correctly.
            string hex2ascii = Properties.Settings.Default.Station.ToString("X2");
            sendBuf[1] = (byte)hex2ascii[0];
            sendBuf[2] = (byte)hex2ascii[1];

           // 0x33檢視
           // 0x36控制、操作
            sendBuf[3] = (byte)0x30;
            // Bytes 3 and 4 spell the function "06" in ASCII; the read paths put "03" here.
            sendBuf[4] = (byte)0x36;

            hex2ascii = group.ToString("X2");
            sendBuf[5] = (byte)hex2ascii[0];
            sendBuf[6] = (byte)hex2ascii[1];

            hex2ascii = command.ToString("X2");
            sendBuf[7] = (byte)hex2ascii[0];
            sendBuf[8] = (byte)hex2ascii[1];

            for (int i = 0; i < count; i++)
            {
                // The payload is copied unchanged, so write_data must already hold ASCII hex
                // digits, an even count of them, for LRC to parse it.
                sendBuf[9 + i] = write_data[offset + i];
            }

            // Checksums bytes 1 through 8 + count and writes the two LRC characters at 9 + count
            // and 10 + count; if a pair is not hex, LRC returns false and those two bytes stay 0.
            LRC(sendBuf, 9 + count);

            sendBuf[sendBuf.Length - 2] = CR;
            sendBuf[sendBuf.Length - 1] = LF;

            #endregion

            // Sized like the request because a correct reply is an exact byte-for-byte echo of it.
            byte[] saveBuf = new byte[sendBuf.Length];

            int i_recv;
            bool? sendFlag = null;

            // The input buffer is cleared once, so the first byte read belongs to this request;
            // each pass writes the whole frame again. A silent try (no byte before the timeout)
            // sleeps 1 second, and three silent tries in a row end the call with the timeout text.
            // A reply that is short or wrong counts as a try without sleeping. Switching between
            // silent and replying tries resets j to 0, which the loop then advances to 1.
            try
            {
                // 清除通訊緩衝區
                GlobalVariable.RS232.DiscardInBuffer();

                // 四次詢問伺服未斷電
                for (int j = 0; j < 4; j++)
                {
                    // 論詢計數初始
                    i_recv = 0;

                    // 送出檢視、操作指令
                    GlobalVariable.RS232.Write(sendBuf, 0, sendBuf.Length);

                    // 等待Слave回應超過超時
                    GlobalVariable.RS232.ReadTimeout = 1000;

                    // The first byte may take up to the 1000 ms ReadTimeout set just above; once
                    // it arrives, each further byte must follow within 50 ms. A TimeoutException
                    // at either stage lands in the catch below, where i_recv tells which stage
                    // failed.
                    try
                    {
                        // 讀取Slave回應指令
                        // 讀進第一個byte時會等待timeout
                        // 若有讀到第一個byte, 則等待時間改為0.05秒
                        saveBuf[i_recv] = (byte)GlobalVariable.RS232.ReadByte();

                        // 已讀取計數
                        i_recv++;

                        // 改byte間等待時間為0.05秒
                        GlobalVariable.RS232.ReadTimeout = 50;

                        for (; i_recv < saveBuf.Length; i_recv++)
                        {
                            // 讀取Slave回應指令
                            saveBuf[i_recv] = (byte)GlobalVariable.RS232.ReadByte();
                        }

                        // Any differing byte, checksum and CR LF included, rejects the reply.
                        for (int k = 0; k < saveBuf.Length; k++)
                        {
                            // 確認Slave回應指令是否與檢視、控制或操作指令相同
                            if (sendBuf[k] != saveBuf[k])
                            {
                                // 若Slave回應指令不相同, 則清除通訊緩衝區
                                // 讀取緩衝區資料或等待Slave回應1秒, 均會使GlobalVariable.RS232.ReadTimeout為0
                                while (true)
                                {
                                    // The drain loop only ends when ReadByte throws
                                    // TimeoutException after 50 ms of silence, so stray bytes are
                                    // discarded and the catch sees i_recv equal to the frame
                                    // length, that is, a replying try.
                                    GlobalVariable.RS232.ReadByte();
                                }
                            }
                        }

                        // Success comes only after every byte of the echo matched.
                        return true;
                    }
                    catch (TimeoutException timeout)
                    {
                        // i_recv is 0 only when not even the first byte came back within the
                        // timeout.
                        if (i_recv == 0)// Slave未連線
                        {
                            if (sendFlag != null && (bool)sendFlag)
                            {
                                // The previous try got bytes, so the count of silent tries
                                // restarts.
                                j = 0;
                            }

                            sendFlag = false;

                            // 連續四次Slave未連線, 則回傳網路通訊逾時  
                            if (j == 2)
                            {
                                // Reached on the third silent try in a row; errMsg carries the
                                // exception's own text rather than a MessageString entry.
                                errMsg = timeout.Message;
                                return false;
                            }

                            // 暫停1秒
                            Thread.Sleep(1000);
                        }
                        else
                        {
                            // Bytes arrived, as a partial reply or a drained mismatch. After a
                            // silent try j is reset; otherwise four replying tries in a row
                            // exhaust the loop and fall through to message 3.
                            if (sendFlag != null && (bool)!sendFlag)
                            {
                                j = 0;
                            }

                            sendFlag = true;
                        }
                    }
                }
                // 無通訊回應
                errMsg = GlobalVariable.MessageString[3];
            }
            catch (InvalidOperationException invalidOperation)
            {
                // Port errors from DiscardInBuffer, Write or ReadByte end the call at once with
                // the exception text, and no further tries are made.
                errMsg = invalidOperation.Message;
            }
            catch (IOException ioException)
            {
                errMsg = ioException.Message;
            }

            // result is never set to true, so every path reaching here reports failure.
            return result;
        }

        /// <summary>
        /// RTU模式送出檢視、控制或操作命令
        /// </summary>
        public static bool RTU_PCtoDSP(int group, int command, byte[] write_data, int offset, int count, out string errMsg)
        {
            if (!GlobalVariable.RS232.IsOpen)
            {
                errMsg = GlobalVariable.MessageString[2];
                return false;
            }

            // count is expected to be even, since each two ASCII hex characters become one binary
            // byte. The frame is station, 0x06, group, command, count / 2 data bytes and two CRC
            // bytes; for example, payload "01F4" gives data bytes 0x01 0xF4 in an 8-byte frame.
            int dataLength = count / 2;
            byte[] sendBuf = new byte[6 + dataLength];
            bool result = false;
            errMsg = "";

            #region Packet

            // Binary fields: the casts keep only the low 8 bits of station, group and command.
            sendBuf[0] = (byte)Properties.Settings.Default.Station;
            sendBuf[1] = 0x06;
            sendBuf[2] = (byte)group;
            sendBuf[3] = (byte)command;

            int ascii_i = 0, dataBufferCount = 0;

            while (ascii_i < count)
            {
                // This runs before the try below, so the FormatException that byte.Parse throws
                // for non-hex text leaves the method uncaught.
                sendBuf[4 + dataBufferCount] = byte.Parse(Encoding.ASCII.GetString(write_data, offset + ascii_i, 2), NumberStyles.HexNumber);

                ascii_i += 2;
                dataBufferCount++;
            }

            // CRC covers the 4 + count / 2 bytes before it and appends its two bytes, low byte
            // first.
            CRC(sendBuf, 4 + dataLength);

            #endregion

            // As in ASCII mode, the device must echo the exact frame, CRC included.
            byte[] saveBuf = new byte[sendBuf.Length];

            int i_recv;
            bool? sendFlag = null;

            // Same retry scheme as the ASCII write, but the first byte may take only 300 ms.
            try
            {
                // 清除通訊緩衝區
                GlobalVariable.RS232.DiscardInBuffer();

                // 四次詢問伺服未斷電
                for (int j = 0; j < 4; j++)
                {
                    // 論詢計數初始
                    i_recv = 0;

                    // 送出檢視、操作指令
                    GlobalVariable.RS232.Write(sendBuf, 0, sendBuf.Length);

                    // 等待Slave回應超過超時
                    GlobalVariable.RS232.ReadTimeout = 300;

                    try
                    {
                        // 讀取Slave回應指令
                        // 讀進第一個byte時會等待timeout
                        // 若有讀到第一個byte, 則等待時間改為0.05秒
                        saveBuf[i_recv] = (byte)GlobalVariable.RS232.ReadByte();

                        // 已讀取計數
                        i_recv++;

                        // 改byte間等待時間為0.05秒
                        GlobalVariable.RS232.ReadTimeout = 50;

                        for (; i_recv < saveBuf.Length; i_recv++)
                        {
                            // 讀取Slave回應指令
                            saveBuf[i_recv] = (byte)GlobalVariable.RS232.ReadByte();
                        }

                        for (int k = 0; k < saveBuf.Length; k++)
                        {
                            // 確認Slave回應指令是否與檢視、控制或操作指令相同
                            if (sendBuf[k] != saveBuf[k])
                            {
                                // 若Slave回應指令不相同, 則清除通訊緩衝區
                                // 讀取緩衝區資料或等待Slave回應1秒, 均會使GlobalVariable.RS232.ReadTimeout為0
                                while (true)
                                {
                                    GlobalVariable.RS232.ReadByte();
                                }
                            }
                        }

                        return true;
                    }
                    catch (TimeoutException timeout)
                    {
                        if (i_recv == 0)// Slave未連線
                        {
                            if (sendFlag != null && (bool)sendFlag)
                            {
                                j = 0;
                            }

                            sendFlag = false;

                            // 連續四次Slave未連線, 則回傳網路通訊逾時  
                            if (j == 2)
                            {
                                errMsg = timeout.Message;
                                return false;
                            }

                            // 暫停1秒
                            Thread.Sleep(1000);
                        }
                        else
                        {
                            if (sendFlag != null && (bool)!sendFlag)
                            {
                                j = 0;
                            }

                            sendFlag = true;
                        }
                    }
                }
                // 無通訊回應
                errMsg = GlobalVariable.MessageString[3];
            }
            catch (InvalidOperationException invalidOperation)
            {
                errMsg = invalidOperation.Message;
            }
            catch (IOException ioException)
            {
                errMsg = ioException.Message;
            }

            return result;
        }

        /// <summary>
        /// USB送出檢視、控制或操作命令
        /// </summary>
        public static bool USB_PCToDSP(int group, int command, byte[] write_data, int offset, int count, out string errMsg)
        {
            // A closed USB link fails at once, with message 67 when ForcedClose is set and 69
            // otherwise.
            if (!GlobalVariable.USB.IsOpen)
            {
                if (GlobalVariable.USB.ForcedClose)
                {
                    errMsg = GlobalVariable.MessageString[67];
                }
                else
                {
                    errMsg = GlobalVariable.MessageString[69];
                }

                return false;
            }

            // ReadyCommunicationFlag is 1 for the whole transfer; every return below first sets it
            // back to 0.
            Interlocked.Exchange(ref GlobalVariable.ReadyCommunicationFlag, 1);

            // Busy-waits, without sleeping, while HandleUSBRemovedMessageFlag is 1, so the frame
            // is not sent while that flag is set.
            do { } while (GlobalVariable.HandleUSBRemovedMessageFlag == 1);

            errMsg = "";

            bool unequal;
            string hex2ascii;
            // Same ASCII frame and length as ASCII_PCtoDSP, with a reply buffer sized for an exact
            // echo.
            byte[] sendBuf = new byte[13 + count];
            byte[] saveBuf = new byte[sendBuf.Length];

            #region Comma-Separated Value

            sendBuf[0] = STX;

            hex2ascii = Properties.Settings.Default.Station.ToString("X2");
            sendBuf[1] = (byte)hex2ascii[0];
            sendBuf[2] = (byte)hex2ascii[1];

           // 0x33檢視
           // 0x36控制、操作
            sendBuf[3] = (byte)0x30;
            sendBuf[4] = (byte)0x36;

            hex2ascii = group.ToString("X2");
            sendBuf[5] = (byte)hex2ascii[0];
            sendBuf[6] = (byte)hex2ascii[1];

            hex2ascii = command.ToString("X2");
            sendBuf[7] = (byte)hex2ascii[0];
            sendBuf[8] = (byte)hex2ascii[1];

            for (int i = 0; i < count; i++)
            {
                sendBuf[9 + i] = write_data[offset + i];
            }

            LRC(sendBuf, 9 + count);

            sendBuf[sendBuf.Length - 2] = CR;
            sendBuf[sendBuf.Length - 1] = LF;

            #endregion

            int j;

            try
            {
                // Up to three transactions. A timeout, or a reply that differs in any byte, uses
                // one up with no delay, and after the third errMsg gets message 70.
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        // Writes sendBuf and fills saveBuf in one call, so no read or timeout is
                        // managed here.
                        GlobalVariable.USB.Transaction(sendBuf, saveBuf, false);// 送出檢視、操作指令，並接收Slave回應指令

                        unequal = false;

                        // Stops at the first differing byte; unequal then sends the loop to its
                        // next try.
                        for (j = 0; j < saveBuf.Length; j++)
                        {
                            if (sendBuf[j] != saveBuf[j])
                            {
                                unequal = true;
                                break;
                            }
                        }

                        if (unequal)
                        {
                            // 回應不符: 計入三次重試
                        }
                        else
                        {
                            Interlocked.Exchange(ref GlobalVariable.ReadyCommunicationFlag, 0);
                            return true;
                        }
                    }
                    catch (TimeoutException)
                    {

                    }
                }

                errMsg = GlobalVariable.MessageString[70];
            }
            catch (InvalidOperationException invalidOperation)
            {
                errMsg = invalidOperation.Message;
            }
            catch (IOException ioException)
            {
                errMsg = ioException.Message;
            }
            catch (SI_USB.PowerOffException powerOffException)
            {
                // A PowerOffException from the USB layer ends the call at once, like the port
                // errors above, with its own message.
                errMsg = powerOffException.Message;
            }

            Interlocked.Exchange(ref GlobalVariable.ReadyCommunicationFlag, 0);

            return false;
        }

        /// <summary>
        /// 接收檢視、控制或操作命令
        /// </summary>
        public static bool DSPtoPC(int group, int command, byte[] saveBuf, int offset, int count, out string errMsg)
        {
            // Sets both cultures of the calling thread to CurrentLanguage on every read and leaves
            // them set after return; .NET exception messages copied into errMsg follow
            // CurrentUICulture. PCtoDSP does not do this.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(GlobalVariable.CurrentLanguage);
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(GlobalVariable.CurrentLanguage);

            if (Properties.Settings.Default.CommunicationDevice == (int)Device.RS232)// RS232
            {
                if (Properties.Settings.Default.ModbusMode == (int)ModbusMode.ASCII)// ASCII
                {
                    return ASCII_DSPtoPC(group, command, saveBuf, offset, count, out errMsg);
                }
                else// RTU
                {
                    return RTU_DSPtoPC(group, command, saveBuf, offset, count, out errMsg);
                }
            }
            else// USB
            {
                return USB_DSPtoPC(group, command, saveBuf, offset, count, out errMsg);
            }
        }

        /// <summary>
        /// ASCII模式接收檢視、控制或操作命令
        /// </summary>
        public static bool ASCII_DSPtoPC(int group, int command, byte[] saveBuf, int offset, int count, out string errMsg)
        {
            if (!GlobalVariable.RS232.IsOpen)
            {
                errMsg = GlobalVariable.MessageString[2];
                return false;
            }

            // The request frame is always 17 bytes: colon, station, function "03", group, command,
            // a four-digit register quantity, LRC, CR, LF.
            byte[] sendBuf = new byte[17];
            bool result = false;
            errMsg = "";

            string hex2ascii;
            // count is the number of ASCII hex characters wanted, and four characters make one
            // register, so count should be a multiple of four. For example, count 8 asks for 2
            // registers and expects a reply byte count of 4 in a 19-byte frame. Count 6 would ask
            // for one register yet wait for a 17-byte frame, so each try times out.
            int dataCount = count / 4;

            #region 封包

            sendBuf[0] = STX;

            hex2ascii = Properties.Settings.Default.Station.ToString("X2");
            sendBuf[1] = (byte)hex2ascii[0];
            sendBuf[2] = (byte)hex2ascii[1];

           // 0x33檢視
           // 0x36控制、操作
            sendBuf[3] = (byte)0x30;
            sendBuf[4] = (byte)0x33;

            hex2ascii = group.ToString("X2");
            sendBuf[5] = (byte)hex2ascii[0];
            sendBuf[6] = (byte)hex2ascii[1];

            hex2ascii = command.ToString("X2");
            sendBuf[7] = (byte)hex2ascii[0];
            sendBuf[8] = (byte)hex2ascii[1];

            // X4 gives four uppercase hex digits, so quantities up to 0xFFFF fit.
            hex2ascii = dataCount.ToString("X4");
            sendBuf[9] = (byte)hex2ascii[0];
            sendBuf[10] = (byte)hex2ascii[1];
            sendBuf[11] = (byte)hex2ascii[2];
            sendBuf[12] = (byte)hex2ascii[3];

            // LRC 檢查碼
            LRC(sendBuf, 13);

            sendBuf[15] = CR;
            sendBuf[16] = LF;

            #endregion

            byte byteCount, lrc_h, lrc_l;
            int i_recv;
            bool? sendFlag = null;

            // Expected reply: colon, station 2, function 2, byte count 2 (indices 5 and 6), count
            // data characters from index 7, LRC 2, CR, LF, hence 11 + count bytes.
            byte[] dataBuf = new byte[11 + count];

            // Same timing and retry rules as ASCII_PCtoDSP: 1000 ms for the first byte and 50 ms
            // for each next one.
            try
            {
                // 清除通訊緩衝區
                GlobalVariable.RS232.DiscardInBuffer();

                // 四次詢問伺服未斷電
                for (int j = 0; j < 4; j++)
                {
                    // 論詢計數初始
                    i_recv = 0;

                    // 送出檢視、操作指令
                    GlobalVariable.RS232.Write(sendBuf, 0, sendBuf.Length);

                    // 等待Слave回應超過超時
                    GlobalVariable.RS232.ReadTimeout = 1000;

                    try
                    {
                        // 讀取Slave回應指令
                        // 讀進第一個byte時會等待timeout
                        // 若有讀到第一個byte, 則等待時間改為0.05秒
                        dataBuf[i_recv] = (byte)GlobalVariable.RS232.ReadByte();

                        // 已讀取計數
                        i_recv++;

                        // 改byte間等待時間為0.05秒
                        GlobalVariable.RS232.ReadTimeout = 50;

                        for (; i_recv < dataBuf.Length; i_recv++)
                        {
                            // 讀取Slave回應指令
                            dataBuf[i_recv] = (byte)GlobalVariable.RS232.ReadByte();
                        }

                        // Slave的LRC檢查碼
                        lrc_h = dataBuf[dataBuf.Length - 4];
                        // Both received LRC characters are kept before LRC is called, because LRC
                        // overwrites those two positions with the value computed from bytes 1 to 6
                        // + count; comparing them afterwards is the checksum check. The other
                        // tests require the colon, the same station and function characters, a
                        // byte count of dataCount * 2 and a closing CR LF.
                        lrc_l = dataBuf[dataBuf.Length - 3];

                        // 確認Slave回應指令是否與檢視、控制或操作指令相同
                        if (!LRC(dataBuf, dataBuf.Length - 4)
                            || !byte.TryParse(Encoding.ASCII.GetString(dataBuf, 5, 2), NumberStyles.HexNumber, null, out byteCount)
                            || dataBuf[0] != STX
                            || dataBuf[1] != sendBuf[1]
                            || dataBuf[2] != sendBuf[2]
                            || dataBuf[3] != sendBuf[3]
                            || dataBuf[4] != sendBuf[4]
                            || byteCount != dataCount * 2
                            || dataBuf[dataBuf.Length - 4] != lrc_h
                            || dataBuf[dataBuf.Length - 3] != lrc_l
                            || dataBuf[dataBuf.Length - 2] != CR
                            || dataBuf[dataBuf.Length - 1] != LF)
                        {
                            // 若Slave回應指令不相同, 則清除通訊緩衝區
                            // 讀取緩衝區資料或等待Slave回應1秒, 均會使GlobalVariable.RS232.ReadTimeout為0
                            while (true)
                            {
                                // A rejected reply is drained until a 50 ms timeout, then counted
                                // as a replying try in the catch below.
                                GlobalVariable.RS232.ReadByte();
                            }
                        }

                        // 解析回應封包
                        Array.Copy(dataBuf, 7, saveBuf, offset, count);

                        // saveBuf from offset now holds the count data characters copied from
                        // index 7, still as ASCII hex.
                        return true;
                    }
                    catch (TimeoutException timeout)
                    {
                        if (i_recv == 0) // Slave未連線
                        {
                            if (sendFlag != null && (bool)sendFlag)
                            {
                                j = 0;
                            }

                            sendFlag = false;

                            // 連續四次Slave未連線, 則回傳網路通訊逾時  
                            if (j == 2)
                            {
                                errMsg = timeout.Message;
                                return false;
                            }

                            // 暫停1秒
                            Thread.Sleep(1000);
                        }
                        else
                        {
                            if (sendFlag != null && (bool)!sendFlag)
                            {
                                j = 0;
                            }

                            sendFlag = true;
                        }
                    }
                }

                // 無通訊回應
                errMsg = GlobalVariable.MessageString[3];
            }
            catch (InvalidOperationException invalidOperation)
            {
                errMsg = invalidOperation.Message;
            }
            catch (IOException ioException)
            {
                errMsg = ioException.Message;
            }

            return result;
        }

        /// <summary>
        /// RTU模式接收檢視、控制或操作命令
        /// </summary>
        public static bool RTU_DSPtoPC(int group, int command, byte[] saveBuf, int offset, int count, out string errMsg)
        {
            // The RTU read request is 8 bytes: station, 0x03, group, command, the register
            // quantity as high byte then low byte, and CRC.
            byte[] sendBuf = new byte[8];
            bool result = false;
            errMsg = "";

            // count is in ASCII hex characters, as for the other read paths, so count 8 gives
            // dataCount 2.
            int dataCount = count / 4;

            #region 封包

            sendBuf[0] = (byte)Properties.Settings.Default.Station;
            sendBuf[1] = 0x03;
            sendBuf[2] = (byte)group;
            sendBuf[3] = (byte)command;
            sendBuf[4] = (byte)((dataCount & 0xFF00) >> 8);
            sendBuf[5] = (byte)(dataCount & 0x00FF);

            CRC(sendBuf, 6);

            #endregion

            // Reply: station, function, byte count, dataCount * 2 data bytes and 2 CRC bytes; for
            // example, dataCount 2 gives a 9-byte buffer.
            byte[] ackBuf = new byte[5 + dataCount * 2];

            int i_recv;
            bool? sendFlag = null;

            // Same retry rules as the RTU write: 300 ms for the first byte and 50 ms between
            // bytes.
            try
            {
                // 清除通訊緩衝區
                GlobalVariable.RS232.DiscardInBuffer();

                // 四次詢問伺服未斷電
                for (int j = 0; j < 4; j++)
                {
                    // 論詢計數初始
                    i_recv = 0;

                    // 送出檢視、操作指令
                    GlobalVariable.RS232.Write(sendBuf, 0, sendBuf.Length);

                    // 等待Слave回應超過超時
                    GlobalVariable.RS232.ReadTimeout = 300;

                    try
                    {
                        // 讀取Slave回應指令
                        // 讀進第一個byte時會等待timeout
                        // 若有讀到第一個byte, 則等待時間改為0.05秒
                        ackBuf[i_recv] = (byte)GlobalVariable.RS232.ReadByte();

                        // 已讀取計數
                        i_recv++;

                        // 改byte間等待時間為0.05秒
                        GlobalVariable.RS232.ReadTimeout = 50;

                        for (; i_recv < ackBuf.Length; i_recv++)
                        {
                            // 讀取Slave回應指令
                            ackBuf[i_recv] = (byte)GlobalVariable.RS232.ReadByte();
                        }

                        // Slave的CRC檢查碼
                        byte crc_h = ackBuf[ackBuf.Length - 2];
                        // The received CRC bytes are saved because the CRC call below overwrites
                        // the last two positions with the value computed over the rest; crc_h
                        // holds the byte that CRC writes as the low byte.
                        byte crc_l = ackBuf[ackBuf.Length - 1];

                        CRC(ackBuf, ackBuf.Length - 2);

                        // 確認Slave回應指令是否與檢視、控制或操作指令相同
                        if (ackBuf[0] != sendBuf[0]
                            || ackBuf[1] != sendBuf[1]
                            || ackBuf[2] != dataCount * 2
                            || ackBuf[ackBuf.Length - 2] != crc_h
                            || ackBuf[ackBuf.Length - 1] != crc_l)
                        {
                            // 若Slave回應指令不相同, 則清除通訊緩衝區
                            // 讀取緩衝區資料或等待Slave回應1秒, 均會使GlobalVariable.RS232.ReadTimeout為0
                            while (true)
                            {
                                // Rejects a reply whose station or function byte differs from the
                                // request, whose byte count is not dataCount * 2, or whose CRC
                                // does not match; the bytes are drained until a 50 ms timeout.
                                GlobalVariable.RS232.ReadByte();
                            }
                        }

                        string tempString;
                        // Data starts at index 3, after station, function and byte count.
                        int ascii_i = 0, dataBufferCount = 3;

                        // 解析回應封包
                        while (ascii_i < count)
                        {
                            // 先轉成2進位再轉成16進位
                            tempString = ackBuf[dataBufferCount].ToString("X2");

                            // Each binary byte becomes two uppercase hex characters, so callers
                            // get the same ASCII form as in ASCII mode; for example, 0x1A is
                            // stored as '1' then 'A'.
                            saveBuf[offset + ascii_i] = (byte)tempString[0];
                            saveBuf[offset + ascii_i + 1] = (byte)tempString[1];

                            ascii_i += 2;
                            dataBufferCount++;
                        }

                        return true;
                    }
                    catch (TimeoutException timeout)
                    {
                        if (i_recv == 0) // Slave未連線
                        {
                            if (sendFlag != null && (bool)sendFlag)
                            {
                                j = 0;
                            }

                            sendFlag = false;

                            // 連續四次Slave未連線, 則回傳網路通訊逾時  
                            if (j == 2)
                            {
                                errMsg = timeout.Message;
                                return false;
                            }

                            // 暫停1秒
                            Thread.Sleep(1000);
                        }
                        else
                        {
                            if (sendFlag != null && (bool)!sendFlag)
                            {
                                j = 0;
                            }

                            sendFlag = true;
                        }
                    }
                }

                // 無通訊回應
                errMsg = GlobalVariable.MessageString[3];
            }
            catch (InvalidOperationException invalidOperation)
            {
                errMsg = invalidOperation.Message;
            }
            catch (IOException ioException)
            {
                errMsg = ioException.Message;
            }

            return result;
        }

        /// <summary>
        /// USB模式接收檢視、控制或操作命令
        /// </summary>
        public static bool USB_DSPtoPC(int group, int command, byte[] saveBuf, int offset, int count, out string errMsg)
        {
            if (!GlobalVariable.USB.IsOpen)
            {
                if (GlobalVariable.USB.ForcedClose)
                {
                    errMsg = GlobalVariable.MessageString[67];
                }
                else
                {
                    errMsg = GlobalVariable.MessageString[69];
                }

                return false;
            }

            // Same flag and wait as USB_PCToDSP; the flag is cleared before every return below.
            Interlocked.Exchange(ref GlobalVariable.ReadyCommunicationFlag, 1);

            do { } while (GlobalVariable.HandleUSBRemovedMessageFlag == 1);

            errMsg = "";

            int dataCount = count / 4;
            string hex2ascii;
            // Same 17-byte request and 11 + count reply layout as ASCII_DSPtoPC.
            byte[] sendBuf = new byte[17];
            byte[] saveTemp = new byte[11 + count];

            #region 封包

            sendBuf[0] = STX;

            hex2ascii = Properties.Settings.Default.Station.ToString("X2");
            sendBuf[1] = (byte)hex2ascii[0];
            sendBuf[2] = (byte)hex2ascii[1];

           // 0x33檢視
           // 0x36控制、操作
            sendBuf[3] = (byte)0x30;
            sendBuf[4] = (byte)0x33;

            hex2ascii = group.ToString("X2");
            sendBuf[5] = (byte)hex2ascii[0];
            sendBuf[6] = (byte)hex2ascii[1];

            hex2ascii = command.ToString("X2");
            sendBuf[7] = (byte)hex2ascii[0];
            sendBuf[8] = (byte)hex2ascii[1];

            hex2ascii = dataCount.ToString("X4");
            sendBuf[9] = (byte)hex2ascii[0];
            sendBuf[10] = (byte)hex2ascii[1];
            sendBuf[11] = (byte)hex2ascii[2];
            sendBuf[12] = (byte)hex2ascii[3];

            // LRC 檢查碼
            LRC(sendBuf, 13);

            sendBuf[15] = CR;
            sendBuf[16] = LF;
            #endregion

            byte byteCount, lrc_h, lrc_l;

            try
            {
                // Three transactions at most; timeouts and rejected replies each use one, and then
                // errMsg gets message 70.
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        GlobalVariable.USB.Transaction(sendBuf, saveTemp, false);// 送出檢視、操作指令，並接收Slave回應指令

                        // Slave的LRC檢查碼
                        lrc_h = saveTemp[saveTemp.Length - 4];
                        // The received LRC characters are saved before LRC rewrites them, then the
                        // same tests as in ASCII_DSPtoPC follow; a failed test just moves on to
                        // the next try.
                        lrc_l = saveTemp[saveTemp.Length - 3];

                        // 確認Slave回應指令是否與檢視、控制或操作指令相同
                        if (!LRC(saveTemp, saveTemp.Length - 4)
                            || !byte.TryParse(Encoding.ASCII.GetString(saveTemp, 5, 2), NumberStyles.HexNumber, null, out byteCount) 
                            || saveTemp[0] != STX 
                            || saveTemp[1] != sendBuf[1] 
                            || saveTemp[2] != sendBuf[2] 
                            || saveTemp[3] != sendBuf[3] 
                            || saveTemp[4] != sendBuf[4]
                            || byteCount != dataCount * 2 
                            || saveTemp[saveTemp.Length - 4] != lrc_h 
                            || saveTemp[saveTemp.Length - 3] != lrc_l 
                            || saveTemp[saveTemp.Length - 2] != CR 
                            || saveTemp[saveTemp.Length - 1] != LF)
                        {
                            // 回應不符: 計入三次重試
                        }
                        else
                        {
                            // 解析回應封包
                            Array.Copy(saveTemp, 7, saveBuf, offset, count);

                            Interlocked.Exchange(ref GlobalVariable.ReadyCommunicationFlag, 0);

                            return true;
                        }
                    }
                    catch (TimeoutException)
                    {

                    }
                }

                errMsg = GlobalVariable.MessageString[70];
            }
            catch (InvalidOperationException invalidOperation)
            {
                errMsg = invalidOperation.Message;
            }
            catch (IOException ioException)
            {
                errMsg = ioException.Message;
            }
            catch (SI_USB.PowerOffException powerOffException)
            {
                errMsg = powerOffException.Message;
            }

            Interlocked.Exchange(ref GlobalVariable.ReadyCommunicationFlag, 0);

            return false;
        }

        /// <summary>
        /// ASCII模式計算LRC
        /// </summary>
        private static bool LRC(byte[] packet, int length)
        {
            // Sums the hex-pair values of packet[1] up to packet[length - 1] in a byte, wrapping
            // on overflow, and writes the two's complement as two uppercase hex characters at
            // length and length + 1. Example: pairs 01 06 05 10 01 F4 sum to 0x111, kept as 0x11;
            // its complement 0xEE plus one is 0xEF, written as 'E' then 'F'.
            byte sum = 0;
            byte temp;

            // Starting at 1 skips the colon; length - 1 must be even, or the last pair reaches
            // into packet[length].
            for (int j = 1; j < length; j += 2)
            {
                if (!byte.TryParse(Encoding.ASCII.GetString(packet, j, 2), NumberStyles.HexNumber, null, out temp))
                {
                    // A non-hex pair returns false before anything is written, leaving
                    // packet[length] and packet[length + 1] as they were.
                    return false;
                }

                sum += temp;
            }

            // The complement plus one gives the value that makes the byte sum plus the checksum
            // equal 0 mod 256.
            sum = (byte)~sum;
            sum++;

            string hex2ascii = ((byte)(sum & 0xFF)).ToString("X2");
            packet[length] = (byte)hex2ascii[0];
            packet[length + 1] = (byte)hex2ascii[1];

            return true;
        }

        /// <summary>
        /// RTU模式計算CRC
        /// </summary>
        private static void CRC(byte[] packet, int length)
        {
            // Modbus CRC-16: start at 0xFFFF, XOR in each byte, then shift right eight times,
            // XORing 0xA001 whenever a 1 bit falls out.
            int crc = 0xffff, c = 0;

            for (int i = 0; i < length; i++)
            {
                crc = crc ^ packet[i];

                for (int idx = 0; idx < 8; idx++)
                {
                    c = crc & 1;
                    crc >>= 1;
                    if (c == 1)
                    {
                        crc ^= 0xA001;
                    }
                }
            }
            // The CRC is written low byte first at packet[length] and high byte at packet[length +
            // 1], so packet needs two free bytes after the covered range.
            packet[length] = (byte)(crc & 0xFF);
            packet[length + 1] = (byte)((crc & 0xFF00) >> 8);
        }
        #endregion

        #region 處理連線裝置
        /// <summary>
        /// 通訊連線裝置
        /// </summary>
        public enum Device : int
        {
            /// <summary>
            /// RS232
            /// </summary>
            RS232 = 0,
            /// <summary>
            /// USB
            /// </summary>
            USB = 1
        }

        /// <summary>
        /// Modbus Mode
        /// </summary>
        public enum ModbusMode : int
        {
            /// <summary>
            /// ASCII
            /// </summary>
            ASCII = 0,
            /// <summary>
            /// RTU
            /// </summary>
            RTU = 1
        }

        /// <summary>
        /// Modbus Protocol
        /// </summary>
        public enum ModbusProtocol : int
        {
            /// <summary>
            /// 無同位元 停止位元：2
            /// </summary>
            N82 = 0,
            /// <summary>
            /// 偶同位元 停止位元：1
            /// </summary>
            E81 = 1,
            /// <summary>
            /// 奇同位元 停止位元：1
            /// </summary>
            O81 = 2,
            /// <summary>
            /// 無同位元 停止位元：2
            /// </summary>
            N72 = 3,
            /// <summary>
            /// 偶同位元 停止位元：1
            /// </summary>
            E71 = 4,
            /// <summary>
            /// 奇同位元 停止位元：1
            /// </summary>
            O71 = 5
        }

        /// <summary>
        /// 暫存資料的讀寫群組
        /// </summary>
        public static class Address
        {
            /// <summary>
            /// DSP 至 PC 的暫存資料群組
            /// </summary>
            public const int TmpDSPtoPC2 = 4;
            /// <summary>
            /// PC 至 DSP 的暫存資料群組
            /// </summary>
            public const int PCtoTmpDSP2 = 5;
        }
        #endregion
    }
}
