/*
 * Exercises Communication.PCtoDSP and DSPtoPC and the GlobalVariable.USB link against a drive
 * reached through USB station 1. Each test that opens the shared static USB object closes it again
 * in a finally block, so later tests start from a closed link. The constructor loads
 * GlobalVariable.MessageString first, because failures are checked by comparing errMsg with
 * entries of that table. Calls that could block on a faulty link run through Within, which bounds
 * them to ten seconds. The environment variables SDA_BAD_LRC and SDA_UNPLUGGED are set only for
 * the test that uses them and are cleared in finally.
 */
using System;
using System.Text;
using System.Threading;
using GalvoNor;
using Xunit;

namespace GalvoNor.Tests
{
    public class CommunicationTests
    {
        public CommunicationTests()
        {
            GlobalVariable.LoadMessageString();
        }

        // 在另一個執行緒呼叫, 10 秒內須返回; 傳回其例外
        private static Exception Within(Action call)
        {
            Exception error = null;
            // The thread is a background thread, so a call that never returns cannot keep the test
            // process alive. Any exception is caught on that thread and handed back instead of
            // being lost.
            Thread thread = new Thread(() => { try { call(); } catch (Exception ex) { error = ex; } }) { IsBackground = true };
            thread.Start();
            // Join gives up after 10000 ms and the assert then fails the test; when it succeeds,
            // values the call wrote, such as a captured result or errMsg, are visible here.
            Assert.True(thread.Join(10000), "the call did not return");
            return error;
        }

        [Fact]
        public void WrittenParameterIsReadBackThroughUsb()
        {
            string errMsg;
            GlobalVariable.USB.Station = 1;
            GlobalVariable.USB.Open();
            try
            {
                byte[] value = Encoding.ASCII.GetBytes("00A5");
                // The same two leading arguments are used to write and then read four ASCII bytes,
                // so the round trip shows that the value is stored where it is read from.
                Assert.True(Communication.PCtoDSP(3, 5, value, 0, 4, out errMsg), errMsg);
                byte[] read = new byte[4];
                Assert.True(Communication.DSPtoPC(3, 5, read, 0, 4, out errMsg), errMsg);
                Assert.Equal("00A5", Encoding.ASCII.GetString(read));
            }
            finally
            {
                GlobalVariable.USB.Close();
            }
        }

        [Fact]
        public void ReadingWhileNotConnectedFailsWithItsMessage()
        {
            string errMsg;
            // Nothing opens the link here, so the read must fail with MessageString[69]; the last
            // assert shows that Transaction on a closed link still returns true.
            Assert.False(GlobalVariable.USB.IsOpen);
            Assert.False(Communication.DSPtoPC(3, 5, new byte[4], 0, 4, out errMsg));
            Assert.Equal(GlobalVariable.MessageString[69], errMsg);
            Assert.True(GlobalVariable.USB.Transaction(new byte[17], new byte[15], true));
        }

        [Fact]
        public void RepliesWithABadChecksumFailAfterThreeTries()
        {
            string errMsg = null;
            bool result = true;
            GlobalVariable.USB.Station = 1;
            GlobalVariable.USB.Open();
            // The variable is set after Open has succeeded, so only the transfers and the later
            // reopen run with it.
            Environment.SetEnvironmentVariable("SDA_BAD_LRC", "1");
            try
            {
                Assert.Null(Within(() => result = Communication.PCtoDSP(3, 5, Encoding.ASCII.GetBytes("00A5"), 0, 4, out errMsg)));
                Assert.False(result);
                Assert.Equal(GlobalVariable.MessageString[70], errMsg);

                result = true;
                Assert.Null(Within(() => result = Communication.DSPtoPC(3, 5, new byte[4], 0, 4, out errMsg)));
                Assert.False(result);
                Assert.Equal(GlobalVariable.MessageString[70], errMsg);
                // The failed transfers must leave ReadyCommunicationFlag at 0.
                Assert.Equal(0, GlobalVariable.ReadyCommunicationFlag);

                GlobalVariable.USB.Close();
                // MessageString[66] is the no-drive-at-this-station text, as the language test
                // shows; reopening while the variable is set must throw it and leave the link
                // closed.
                Assert.Equal(GlobalVariable.MessageString[66], Assert.IsType<ApplicationException>(Within(() => GlobalVariable.USB.Open())).Message);
                Assert.False(GlobalVariable.USB.IsOpen);
            }
            finally
            {
                Environment.SetEnvironmentVariable("SDA_BAD_LRC", null);
                GlobalVariable.USB.Close();
            }
        }

        [Fact]
        public void AnUnpluggedDeviceIsReportedInsteadOfWaitedFor()
        {
            string errMsg = null;
            bool result = false;
            GlobalVariable.USB.Station = 1;
            GlobalVariable.USB.Open();
            Environment.SetEnvironmentVariable("SDA_UNPLUGGED", "1");
            try
            {
                // IsUSBDeviceRemoved must answer within the ten seconds instead of blocking.
                Assert.Null(Within(() => result = GlobalVariable.USB.IsUSBDeviceRemoved()));
                Assert.True(result);

                result = true;
                Assert.Null(Within(() => result = Communication.DSPtoPC(3, 5, new byte[4], 0, 4, out errMsg)));
                Assert.False(result);
                // A read on the unplugged device fails with MessageString[67] and also leaves the
                // link closed.
                Assert.Equal(GlobalVariable.MessageString[67], errMsg);
                Assert.False(GlobalVariable.USB.IsOpen);

                Assert.Equal(GlobalVariable.MessageString[66], Assert.IsType<ApplicationException>(Within(() => GlobalVariable.USB.Open())).Message);
                Assert.False(GlobalVariable.USB.IsOpen);

                // Clearing the variable inside the try shows that the link can be reopened; the
                // finally clears it again in case an earlier assert failed.
                Environment.SetEnvironmentVariable("SDA_UNPLUGGED", null);
                GlobalVariable.USB.Open();
                Assert.True(GlobalVariable.USB.IsOpen);
            }
            finally
            {
                Environment.SetEnvironmentVariable("SDA_UNPLUGGED", null);
                GlobalVariable.USB.Close();
            }
        }

        [Fact]
        public void OpeningAWrongStationThrows()
        {
            // Station 7 differs from the station 1 used elsewhere; Open must throw with
            // MessageString[66] and leave the link closed.
            GlobalVariable.USB.Station = 7;
            ApplicationException ex = Assert.Throws<ApplicationException>(() => GlobalVariable.USB.Open());
            Assert.Equal(GlobalVariable.MessageString[66], ex.Message);
            Assert.False(GlobalVariable.USB.IsOpen);
        }
    }
}
