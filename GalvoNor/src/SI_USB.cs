using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text;
using System.IO;
using System.Globalization;

namespace GalvoNor
{
  /// <summary>
  /// Talks to one drive board through SDASiUsbApi.dll. An open instance holds a device handle and
  /// that board's serial number, and the serial is used to tell whether the board is still plugged
  /// in.
  /// </summary>
  internal class SI_USB:IDisposable
  {
    #region Constants
    private const int SI_SUCCESS = 0;
    private const int SI_DEVICE_NOT_FOUND = 255;
    private const int SI_INVALID_HANDLE = 1;
    private const int SI_READ_ERROR = 2;
    private const int SI_RX_QUEUE_NOT_READY = 3;
    private const int SI_WRITE_ERROR = 4;
    private const int SI_RESET_ERROR = 5;
    private const int SI_INVALID_PARAMETER = 6;
    private const int SI_INVALID_REQUEST_LENGTH = 7;
    private const int SI_DEVICE_IO_FAILED = 8;
    private const int SI_INVALID_BAUDRATE = 9;
    private const int SI_FUNCTION_NOT_SUPPORTED = 10;
    private const int SI_GLOBAL_DATA_ERROR = 11;
    private const int SI_SYSTEM_ERROR_CODE = 12;
    private const int SI_READ_TIMED_OUT = 13;
    private const int SI_WRITE_TIMED_OUT = 14;
    private const int SI_IO_PENDING = 15;
    private const byte FT_READ_MSG = 0;
    private const byte FT_WRITE_MSG = 1;
    /// <summary>
    /// Outgoing payloads are split into chunks of at most this many bytes.
    /// </summary>
    private const int MAX_PACKET_SIZE_WRITE = 512;
    private const int MAX_PACKET_SIZE_READ = 4096;
    private const uint INFINITE = 0xFFFFFFFF;
    private const int SI_RETURN_SERIAL_NUMBER = 0;
    /// <summary>
    /// Modbus ASCII framing: ':' starts a frame and CR LF ends it.
    /// </summary>
    private const byte STX = 0x3A;
    private const byte LF = 0x0A;
    private const byte CR = 0x0D;

    #endregion

    #region Class Variables
    IntPtr hUsb = IntPtr.Zero;									// handle to the open device
    private int station = -1;												//보드 스테이션 번호
    private string serialNumber = "";								//보드 시리얼 번호
    private System.Threading.ReaderWriterLock rwLock =
    new ReaderWriterLock();	//멀티스레드에서 데이터의 무결성을 보호하기 위한 리더라이터락
    #endregion

    #region imports
    //interfacing DLL
    [DllImport("SDASiUsbApi.dll")]
    private static extern int GetUsbDevicesNum(out int nDevices);

    [DllImport("SDASiUsbApi.dll")]
    private static extern int GetDeviceSerialNumber(int devID, byte[] buf);

    [DllImport("SDASiUsbApi.dll")]
    private static extern int OpenUsbDevice(int devID, out IntPtr handle);

    [DllImport("SDASiUsbApi.dll")]
    private static extern int UsbDeviceWrite(IntPtr handle, byte[] buffer, int dwSize, out int dwBytesWritten, uint dwTimeout);

    [DllImport("SDASiUsbApi.dll")]
    private static extern int UsbDeviceRead(IntPtr handle, byte[] buffer, int dwSize, out int dwBytesRead, uint dwTimeout);

    [DllImport("SDASiUsbApi.dll")]
    private static extern int CloseUsbDevice(IntPtr handle);

    [DllImport("SDASiUsbApi.dll")]
    private static extern int CheckRXQueue(IntPtr handle, out int numBytesInQueue, out int queueStatus);

    #endregion

    #region Properties

    public int Station
    {
      get { return station; }
      set { station = value; }
    }

    //USB의 오픈여부
    public bool IsOpen
    {
      get
      {
        // The exclusive writer lock is taken even for this read, and -1 waits without a time
        // limit.
        rwLock.AcquireWriterLock(-1);
        bool reader = (hUsb != IntPtr.Zero);
        rwLock.ReleaseWriterLock();
        return reader;
      }
    }

    /// <summary>
    /// Set when the public Transaction closes the handle after a hardware or write failure. A
    /// successful Open clears it.
    /// </summary>
    private bool forcedClose = false;
    public bool ForcedClose
    {
      get { return forcedClose; }
    }

    #endregion

    #region Methods
    /// <summary>
    /// USB를 엽니다.
    /// 연결된 각 디바이스에 스테이션 번호를 요청하여, 현재 연결된 Driver가 지정된 Station Number와 일치하는지 판별합니다.
    /// 따라서 이 메서드를 호출하기전에 Station Number를 지정해야 합니다.
    /// </summary>
    public void Open()
    {
      // Open asks every device for its station and keeps only the one matching this value, so the
      // station must be set first.
      if (station < 0)
      {
        throw new System.ApplicationException(GlobalVariable.MessageString[62]);
      }

      if (this.IsOpen)
      {
        throw new System.ApplicationException(GlobalVariable.MessageString[63]);
      }


      int status;
      int numDevs;
      // Serials are always compared as the full 9-byte ASCII string, so the same buffer size must
      // be used wherever they are read.
      byte[] serialStr = new byte[9];
      // Runs only once, because every path through the body returns or throws.
      while (true)
      {
        //연결된 USB개수 확인
        status = GetUsbDevicesNum(out numDevs);
        if (status != SI_SUCCESS)
        {
          throw new System.ApplicationException(GlobalVariable.MessageString[64]);
        }
        for (int i = 0; i < numDevs; i++)
        {
          //i번째 디바이스 시리얼 넘버 읽기
          status = GetDeviceSerialNumber(i, serialStr);
          //에러 처리
          if (status != SI_SUCCESS)
          {
            // A failed serial read or device open ends the whole scan rather than skipping one
            // device, and Open then throws below. Zero devices also ends on that throw.
            break;
          }
          //device handle구하기
          IntPtr handle;
          status = OpenUsbDevice(i, out handle);
          if (status != SI_SUCCESS)
          {
            break;
          }
          //스테이션번호 요청패킷과 응답패킷 구하기
          string stringSerialNumber = Encoding.ASCII.GetString(serialStr);
          byte[] writePacket, readPacket;
          BuildAskStationWriteReadPacket(out writePacket, out readPacket);
          int driverStation;

          // InvalidOperationException and IOException stop the scan and Open fails.
          // PowerOffException, a wrong station or an invalid reply move on to the next device.
          try
          {
            //보드에 Current Station번호 요청
            while (true)
            {
              // Each pass is one attempt. A TimeoutException (the board did not answer) loops back
              // here with no limit, and autoReTransaction true also resends without limit on a
              // length mismatch.
              try
              {
                //자동 ReTransaction 모드로 트랜젝션을 수행합니다.
                this.Transaction(handle, stringSerialNumber, writePacket, readPacket, true);

                //응답패킷이 정상적으로 도착했는지 체크합니다.
                //응답패킷과 함께 보내온 Driver의 Station Number를 유효성 검사합니다.
                if (this.ValidateAskStationReadPacket(writePacket, readPacket, out driverStation))
                {
                  //정확한 Driver로부터 응답 패킷을 받았습니다.
                  //현재 Driver의 Station Number가 오픈을 원하는 Station Number와 일치하는 지 판별합니다.
                  if (driverStation == station)
                  {
                    //Station Number가 일치하면 Normal로 빠져나갑니다.
                    hUsb = handle;
                    // The handle passes to this instance only on a station match; every other path
                    // closes it.
                    serialNumber = stringSerialNumber;
                    forcedClose = false;
                    return;
                  }
                  else
                  {
                    //Station Number가 일치하지 않으면, Open에 실패합니다.
                    CloseUsbDevice(handle);
                    break;
                  }
                }
                else
                {
                  //應答封包無效: 不再重送, 換下一個 Driver
                  CloseUsbDevice(handle);
                  break;
                }
              }
              catch (TimeoutException ex)
              {
                ex.ToString();
                //TimeoutException이 발생하면 while (true)블록 있으므로 재시도된다.
              }
            }
            // Reached only after closing a device whose reply was invalid or whose station did not
            // match. On the last device there is nothing left to try.
            if (i == numDevs - 1)
            {
              //더 이상 Driver가 없으면 예외를 뱉고 빠져나가기
              throw (new System.ApplicationException(GlobalVariable.MessageString[66]));
            }
            //다음 드라이버로 넘어가기
          }
          catch (System.InvalidOperationException)
          {
            //USB의 physical장애(probably plugged out) 까지 확인한 케이스 -> 예외가 발생했고 이는 USB의 hardware 장애를 의미한다. Open에 실패했다.
            CloseUsbDevice(handle);
            //開啟失敗 (迴圈後丟出例外)
            break;
          }
          catch (System.IO.IOException)
          {
            //USB Write시도중에 장애생김
            CloseUsbDevice(handle);
            //開啟失敗 (迴圈後丟出例外)
            break;
          }
          catch (PowerOffException)
          {
            //보드가 PowerOff 되어 있습니다.
            CloseUsbDevice(handle);
            if (i == numDevs - 1)
            {
              //더 이상 Driver가 없으면 예외를 뱉고 빠져나가기
              throw (new System.ApplicationException(GlobalVariable.MessageString[66]));
            }
            //다음 드라이버로 넘어가기
          }
        }
        //找不到裝置, 或裝置無法開啟、發生硬體錯誤: 開啟失敗
        throw (new System.ApplicationException(GlobalVariable.MessageString[66]));
      }

    }
    /// <summary>
    /// USB를 닫습니다.
    /// </summary>
    public void Close()
    {
      rwLock.AcquireWriterLock(-1);
      if (hUsb != IntPtr.Zero)
      {
        CloseUsbDevice(hUsb);
        hUsb = IntPtr.Zero;
        serialNumber = "";
      }
      rwLock.ReleaseWriterLock();

    }


    /// <summary>
    /// Transaction Entry point
    /// 보드로 데이터를 출력, 입력하는 역할을 수행합니다.
    /// 보드는 자신의 스테이션 번호로 설정된 메시지에 대해서만 응답합니다.
    /// 기타, 에러가 발생하는 경우에 예외로 통보합니다.
    /// TimeoutException
    /// InvalidOperationException
    /// IOException
    /// PowerOffException
    /// 자동 ReTransaction모드를 지원합니다. 이때에는 ReTransaction의 횟수에 제한이 없습니다.
    /// </summary>
    /// <param name="writeData"></param>
    /// <param name="readData"></param>
    /// <param name="autoReTransaction">자동 ReTransaction의 여부를 결정합니다.
    /// </param>
    /// <returns>수신에러 여부 반환<br></br> 수신에러가 발생한 경우 True</returns>
    public bool Transaction(byte[] writeData, byte[] readData, bool autoReTransaction)
    {
      //USB가 Open되어있지 않으면 수신에러(true) 반환
      if (!IsOpen)
      {
        // A closed instance reports a receive error instead of throwing.
        return true;
      }
      try
      {
        return Transaction(hUsb, serialNumber, writeData, readData, autoReTransaction);
      }
      catch (System.InvalidOperationException ex)
      {
        // Hardware and write failures close the handle and set ForcedClose before rethrowing.
        // TimeoutException and PowerOffException leave the handle open.
        this.Close();
        forcedClose = true;
        throw ex;
      }
      catch (System.IO.IOException ex)
      {
        this.Close();
        forcedClose = true;
        throw ex;
      }

    }

    /// <summary>
    /// Returns true when nothing is open, when the device count or a serial cannot be read, or when
    /// no listed device carries the open board's serial.
    /// </summary>
    public bool IsUSBDeviceRemoved()
    {
      if (IsOpen)
      {
        int status;
        int numDevs;
        byte[] serialStr = new byte[9];
        while (true)
        {
          //GetUsbDevicesNum를 호출합니다. 
          //plugged-out 상황에서는 연결된 USB의 개수가 줄어듭니다.
          status = GetUsbDevicesNum(out numDevs);
          if (status != SI_SUCCESS)
          {
            //API call실패 케이스가 일어나면 USB Disconnection 쪽으로 처리 합니다.
            return true;
          }
          for (int i = 0; i < numDevs; i++)
          {
            //i번째 디바이스 시리얼 넘버 읽기
            status = GetDeviceSerialNumber(i, serialStr);
            //에러 처리
            if (status != SI_SUCCESS)
            {
              break;
            }
            //i번재 디바이스 시리얼이 현재 드라이버의 시리얼과 일치하는지 비교
            if (Encoding.ASCII.GetString(serialStr) == serialNumber)
            {
              //시리얼 일치시 Disconnection된 케이스가 아님
              return false;
            }
            else
            {
              //시리얼 불일치
              if (i == numDevs - 1)
              {
                //검색된 전체 디바이스와 시리얼이 불일치하는 최악의 상황. Disconnection이라 봐도 무방할 것.
                return true;
              }
            }
          }
          //找不到裝置或無法讀取序號: 視為已移除
          return true;
        }
      }
      else
      {
        //USBDisConnection체크를 하려했으나, Open된 드라이버가 존재하지 않으면 Disconnection되었다고 본다.
        return true;
      }
    }

    /// <summary>
    /// One exchange: a 3-byte header [FT_WRITE_MSG, length low, length high], the payload, a read
    /// header, then a 3-byte response flag and the reply. Only the low 16 bits of the length are
    /// sent; for example, 17 bytes gives 0x11 0x00.
    /// </summary>
    private bool Transaction(IntPtr handle, string driverSerialNumber, byte[] writeData, byte[] readData, bool autoReTransaction)
    {
      int writeBuffLength;
      int status;
      int bytesTransfered;
      byte[] flag = new byte[3];
      bool bCheckSumError;
      while (true)
      {
        writeBuffLength = writeData.Length;
        flag[0] = FT_WRITE_MSG;
        flag[1] = (byte)(writeBuffLength & 0x00FF);
        flag[2] = (byte)((writeBuffLength & 0xFF00) >> 8);
        status = UsbDeviceWrite(handle, flag, flag.Length, out bytesTransfered, INFINITE);
        if (status != SI_SUCCESS)
        {
          throw (new System.IO.IOException(GlobalVariable.MessageString[65]));
        }

        //Transfer the payload
        int nTransfers = writeBuffLength / MAX_PACKET_SIZE_WRITE + ((writeBuffLength % MAX_PACKET_SIZE_WRITE > 0) ? 1 : 0);
        int i;
        int bytesLeft = writeBuffLength;
        byte[] tempWriteBuff = new byte[MAX_PACKET_SIZE_WRITE];
        int tempWriteBytesLen;
        // 600 bytes take 2 transfers (512 and 88), exactly 512 takes one, and an empty payload
        // sends only the header.
        for (i = 0; i < nTransfers; i++)
        {
          if ((tempWriteBytesLen = bytesLeft) > MAX_PACKET_SIZE_WRITE)
          {
            tempWriteBytesLen = MAX_PACKET_SIZE_WRITE;
          }
          //write buff
          Array.Copy(writeData, i * MAX_PACKET_SIZE_WRITE, tempWriteBuff, 0, tempWriteBytesLen);
          //Transfer a packet   
          status = UsbDeviceWrite(handle, tempWriteBuff, tempWriteBytesLen, out bytesTransfered, INFINITE);
          if (status != SI_SUCCESS)
          {
            throw (new System.IO.IOException(GlobalVariable.MessageString[65]));
          }
          bytesLeft -= tempWriteBytesLen;
        }

        flag[0] = FT_READ_MSG;
        flag[1] = (byte)(255);	//file size low byte
        flag[2] = (byte)(255);	//file size high byte
        status = UsbDeviceWrite(handle, flag, flag.Length, out bytesTransfered, INFINITE);
        if (status != SI_SUCCESS)
        {
          throw (new System.IO.IOException(GlobalVariable.MessageString[65]));
        }


        // Blocks until at least the 3 flag bytes are queued, or throws if the board disappears
        // meanwhile.
        CheckReceiveQueue(handle, driverSerialNumber, flag.Length);
        int bytesReceived;
        //Read Response Flag
        status = UsbDeviceRead(handle, flag, flag.Length, out bytesReceived, INFINITE);
        if (status != SI_SUCCESS)
        {
          throw (new System.InvalidOperationException(GlobalVariable.MessageString[67]));
        }
        // A flag[0] of 3 means the board did not answer and 4 means it is powered off. Any other
        // value is taken as a normal reply.
        if (flag[0] == (byte)3)
        {
          //보드가 응답하지 않은 경우입니다.
          throw (new System.TimeoutException(GlobalVariable.MessageString[68]));
        }
        if (flag[0] == (byte)4)
        {
          //보드가 Off되어 있으면 응답패킷의 1byte로서 4를 수신해야만 합니다.
          throw (new PowerOffException(GlobalVariable.MessageString[71]));
        }

        //Read Response Length
        int nBytesRead = (flag[1] | (flag[2] << 8));
        // The reply length comes little-endian from flag[1] and flag[2]; for example, 0x0F 0x00 is
        // 15. Despite its name, this flag records only a length mismatch with readData, and no
        // checksum is checked here.
        bCheckSumError = false;
        if (nBytesRead != readData.Length)
        {
          bCheckSumError = true;
        }
        //Read Response Packet
        byte[] responseBuff = new byte[nBytesRead];
        // The reply is read in full even on a mismatch, so a resend does not start with stale
        // bytes in the queue.
        CheckReceiveQueue(handle, driverSerialNumber, nBytesRead);
        status = UsbDeviceRead(handle, responseBuff, nBytesRead, out bytesReceived, INFINITE);
        if (status != SI_SUCCESS)
        {
          throw (new System.InvalidOperationException(GlobalVariable.MessageString[67]));
        }

        // On a mismatch, readData is left unchanged. Without autoReTransaction the method returns
        // true; with it, the whole exchange repeats.
        if (bCheckSumError)
        {
          if (autoReTransaction == false)
          {
            break;
          }
        }
        else
        {
          Array.Copy(responseBuff, 0, readData, 0, nBytesRead);
          break;
        }

      }
      return bCheckSumError;
    }
    /// <summary>
    /// Polls the receive queue until nBytes are waiting. Between polls it checks that a device with
    /// this serial is still listed, and throws InvalidOperationException if not, which the public
    /// Transaction treats as a disconnect.
    /// </summary>
    private void CheckReceiveQueue(IntPtr handle, string driverSerialNumber, int nBytes)
    {
      int status;
      int bytes;
      int queueStatus;
      byte[] serialStr = new byte[9];
      while (true)
      {
        // queueStatus is the line status for the receive queue.
        status = CheckRXQueue(handle, out bytes, out queueStatus);
        if (status != SI_SUCCESS)
        {
          throw (new System.InvalidOperationException(GlobalVariable.MessageString[67]));
        }
        if (bytes >= nBytes)
        {
          break;
        }
        else
        {

          bool found = false;
          do
          {

            int status2;
            int numDevs;

            //GetUsbDevicesNum를 호출합니다. 
            //plugged-out 상황에서는 연결된 USB의 개수가 줄어듭니다.
            status2 = GetUsbDevicesNum(out numDevs);
            if (status2 != SI_SUCCESS)
            {
              //API call실패 케이스가 일어나면 USB Disconnection 쪽으로 예외처리 합니다.
              throw (new System.InvalidOperationException(GlobalVariable.MessageString[67]));
            }
            for (int i = 0; i < numDevs; i++)
            {
              //i번째 디바이스 시리얼 넘버 읽기
              status2 = GetDeviceSerialNumber(i, serialStr);
              //USB API 에러
              if (status2 != SI_SUCCESS)
              {
                break;
              }
              //i번재 디바이스 시리얼이 현재 드라이버의 시리얼과 일치하는지 비교
              if (Encoding.ASCII.GetString(serialStr) == driverSerialNumber)
              {
                //시리얼 일치시 disconnect체크 빠져나가고 status = CheckRxQueue호출로 들어간다.
                found = true;
                break;
              }
              else
              {
                //시리얼 불일치
                if (i == numDevs - 1)
                {
                  //검색된 전체 디바이스와 시리얼이 불일치하는 최악의 상황
                  throw (new System.InvalidOperationException(GlobalVariable.MessageString[67]));
                }
              }
            }
            // Reached when a serial read failed or the list was empty. The do-while never repeats,
            // since found is either true or an exception has been thrown.
            if (!found)
            {
              //找不到裝置或無法讀取序號: 視為已移除
              throw (new System.InvalidOperationException(GlobalVariable.MessageString[67]));
            }
          } while (!found);
        }
      }
    }

    /// <summary>
    /// 현재 연결된 스테이션 번호를 묻는 패킷을 구성합니다.
    /// </summary>
    /// <param name="writePacket">구성된 요청 패킷</param>
    /// <param name="readPacket">스테이션 번호요청에 대한 응답 패킷</param>
    private void BuildAskStationWriteReadPacket(out byte[] writePacket, out byte[] readPacket)
    {
      // The request is 17 bytes: STX, 12 hex characters, 2 LRC characters and CR LF. The reply is
      // 15 bytes: STX, 4 + 2 + 4 characters, 2 LRC characters and CR LF.
      writePacket = new byte[17];
      readPacket = new byte[15];

      /*
      *	STX   0 0 0 3   0 2 3 1   0 0 0 1    C S   CR   LF
      *	3A    30303033  30323331  30303031   SS    0D   0A
      *
      *	*3A : STX
      *	*30303033 : 0003
      *	*30323331 : 0231, 레지스터 번호(Current Station Number)
      *	*30303031 : 0001, Data Length
      *	*SS(bytes) : Check Sum. 'Hex' to 'Ascii'.
      *	*0D : CR
      *	*0A : LF
      */

      writePacket[0] = STX;		// STX
      writePacket[1] = 0x30;	// 0
      writePacket[2] = 0x30;	// 0
      writePacket[3] = 0x30;	// 0
      writePacket[4] = 0x33;	// 3
      writePacket[5] = 0x30;	// 0
      writePacket[6] = 0x32;	// 2
      writePacket[7] = 0x33;	// 3
      writePacket[8] = 0x31;	// 1

      writePacket[9] = 0x30;	// 0
      writePacket[10] = 0x30;	// 0
      writePacket[11] = 0x30;	// 0
      writePacket[12] = 0x31;	// 1

      // Fills positions 13 and 14 from the hex pairs at 1 to 12. Here the pairs 00 03 02 31 00 01
      // sum to 0x37, giving "C9".
      LRC(writePacket, 13);

      writePacket[15] = CR;		// CR
      writePacket[16] = LF;		// LF
    }

    /// <summary>
    /// 응답패킷의 유효성을 검사합니다.
    /// </summary>
    /// <param name="writePacket">보드에 쓰여진 요구 패킷</param>
    /// <param name="readPacket">
    /// 읽혀진 응답 패킷. 레지스터 읽기 요청 패킷의 응답 프로토콜에 따라 
    /// 유효성 검사가 이루어집니다.
    /// 형식이 다른 패킷에 대해서는 유효성을 검사하지 않습니다.
    /// </param>
    /// <param name="driverStation">드라이버의 현재 스테이션 번호</param>
    /// <returns>읽혀진 응답 패킷의 유효성을 검사하고, 응답의 에러 상태를 반환합니다.</returns>

    private bool ValidateAskStationReadPacket(byte[] writePacket, byte[] readPacket, out int driverStation)
    {
      driverStation = -1;
      /*
      *	STX   0 0 0 3   0 2   D D D D   C S   CR   LF
      *	3A    30303033  3032  ........  SS    0D   0A
      *
      *	*3A : STX
      *	*30303033 : 요청 패킷과 동일
      *	*3032 : 02, Data Length
      *	*DDDD : 스테이션 번호 (Hex Ascii)
      *	*SS(bytes) : Check Sum. 'Hex' to 'Ascii'.
      *	*0D : CR
      *	*0A : LF
      */

      int len = 1;//send char len

      //LRC비교를 위한 request로부터 읽은 checksum backup
      byte lrcH = readPacket[readPacket.Length - 4];
      // These must be copied before LRC below overwrites positions Length-4 and Length-3 with the
      // recomputed value; the later check then compares the received value against the recomputed
      // one. readPacket is changed in place.
      byte lrcL = readPacket[readPacket.Length - 3];

      //generate new lrc from the read packet from driver
      if (!LRC(readPacket, readPacket.Length - 4))
      {
        return false;
      }

      byte dataLenInReadPacket;
      // One register is two data bytes, so the Data Length field at positions 5-6 must read "02".
      byte dataLen = (byte)(len * 2);	//data len
      //Data Length 변형 2bytes'0' '2' -> 1byte
      if (!byte.TryParse(Encoding.ASCII.GetString(readPacket, 5, 2), NumberStyles.HexNumber, null, out dataLenInReadPacket))
      {
        return false;
      }
      // Bytes 1-4 must echo the request's "0003".
      if ((readPacket[0] != STX)                       ||
          (readPacket[1] != writePacket[1])            ||
          (readPacket[2] != writePacket[2])            ||
          (readPacket[3] != writePacket[3])            ||
          (readPacket[4] != writePacket[4])            ||
          (dataLenInReadPacket != dataLen)             ||
          (readPacket[readPacket.Length - 4] != lrcH)  ||
          (readPacket[readPacket.Length - 3] != lrcL)  ||
          (readPacket[readPacket.Length - 2] != CR)    ||
          (readPacket[readPacket.Length - 1] != LF))
      {
        return false;
      }

      // Bytes 7-10 hold the station in hex; for example, "000A" gives 10.
      if (int.TryParse(Encoding.ASCII.GetString(readPacket, 7, 4), NumberStyles.HexNumber, null, out driverStation))
      {
        return true;
      }
      else
      {
        driverStation = -1;
        return false;
      }
    }

    /// <summary>
    /// Computes an LRC over the hex pairs from index 1 up to length-1 and writes it as two
    /// uppercase hex characters at packet[length] and packet[length+1]. Returns false and writes
    /// nothing if a pair is not valid hex.
    /// </summary>
    private bool LRC(byte[] packet, int length)
    {
      byte sum = 0;
      byte data;
      int i;
      for (i = 1; i < length; i += 2)
      {
        if (!byte.TryParse(Encoding.ASCII.GetString(packet, i, 2), NumberStyles.HexNumber, null, out data))
        {
          return false;
        }
        sum += data;
      }
      // Takes the two's complement of the byte sum, which wraps at 256: 0x37 becomes 0xC8 + 1 =
      // 0xC9.
      sum = (byte)(~sum);
      sum++;
      string str = (sum & 0xFF).ToString("X2");
      packet[length] = (byte)str[0];
      packet[length + 1] = (byte)str[1];
      return true;
    }

    #endregion

    /// <summary>
    /// 보드의 파워가 off 되어있을 때 사용하는 예외
    /// </summary>
    public class PowerOffException : System.ApplicationException
    {
      public PowerOffException(string exceptionMsg) : base(exceptionMsg) { }
    }


    /// <summary>
    /// Closes the handle if it is open and does nothing on a second call. ForcedClose keeps its
    /// value.
    /// </summary>
    public void Dispose()
    {
      if (this.IsOpen)
      {
        CloseUsbDevice(hUsb);
        hUsb = IntPtr.Zero;
        serialNumber = "";
      }
    }
  }
}
