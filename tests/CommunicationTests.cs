using System;
using System.Text;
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

        [Fact]
        public void WrittenParameterIsReadBackThroughUsb()
        {
            string errMsg;
            GlobalVariable.USB.Station = 1;
            GlobalVariable.USB.Open();
            try
            {
                byte[] value = Encoding.ASCII.GetBytes("00A5");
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
            Assert.False(GlobalVariable.USB.IsOpen);
            Assert.False(Communication.DSPtoPC(3, 5, new byte[4], 0, 4, out errMsg));
            Assert.Equal(GlobalVariable.MessageString[69], errMsg);
        }

        [Fact]
        public void OpeningAWrongStationThrows()
        {
            GlobalVariable.USB.Station = 7;
            ApplicationException ex = Assert.Throws<ApplicationException>(() => GlobalVariable.USB.Open());
            Assert.Equal(GlobalVariable.MessageString[66], ex.Message);
            Assert.False(GlobalVariable.USB.IsOpen);
        }
    }
}
