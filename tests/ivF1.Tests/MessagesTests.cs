/*
 * Checks standard message reception: after a reconnect, pushed messages arrive and carry no
 * checksum errors. An unexpected disconnection raises the host's event, and reception restarted on
 * the restored link takes messages again. A reception built from a message with a wrong checksum
 * carries a checksum error holding the received value. The message manager is a non-public
 * property, so it is read by reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using ivF1.Messages.Entities;
using ivF1.Messages.Implementations;
using Xunit;

namespace ivF1.Tests
{
    public class MessagesTests
    {
        static ivF1MessageManager Messages(ivF1 system)
        {
            return (ivF1MessageManager)typeof(ivF1).GetProperty("MessageManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
        }

        static F1.F1_STANDARD_MESSAGE_S Message(F1.F1_STANDARD_MESSAGE_ID_T id)
        {
            // The checksum is left at its default; the first test relies on these messages
            // carrying no error notification.
            return new F1.F1_STANDARD_MESSAGE_S { source = (byte)F1.F1_MESSAGE_SOURCE_T.F1_MSOURCE_HL, id = (uint)id, intParam0 = 7, floatParam0 = 1.5f };
        }

        [Fact]
        public void MessagesArriveCheckedAndAnUnexpectedDisconnectionReachesTheHostAfterAReconnect()
        {
            ivF1 system = SystemFixture.Connected();
            try
            {
                // The full disconnect and reconnect means the messages below arrive over the
                // second connection.
                system.Disconnect();
                system.PhysicalDisconnected();
                system.Connect();
                system.PhysicalConnected();

                WivF1.WivF1 wrapper = WrapperFixture.Wrapper(system);
                wrapper.PushStandardMessage(Message(F1.F1_STANDARD_MESSAGE_ID_T.F1_STM_ID_H2H_SCBUS_RESET));
                wrapper.PushStandardMessage(Message(F1.F1_STANDARD_MESSAGE_ID_T.F1_STM_ID_H2H_VERSION_RECOMMENDED));
                Assert.True(WrapperFixture.WaitFor(() => Messages(system).GetAllReceptions().Count == 2));
                // No checksum error or other notification is attached to either reception.
                Assert.All(Messages(system).GetAllReceptions(), r => Assert.Empty(r.AdditionalAssociatedMessages));

                bool disconnected = false;
                system.UnexpectedDisconnectionDetected += delegate { disconnected = true; };
                wrapper.SimulateUnexpectedDisconnection();
                Assert.True(WrapperFixture.WaitFor(() => disconnected));

                // Once the link is back, reception ended by the disconnection starts again.
                system.Connect();
                bool restarted = false;
                // Retries StartReceivingMessages until it succeeds; the || stops further calls
                // once it has returned true.
                Assert.True(WrapperFixture.WaitFor(() => restarted || (restarted = Messages(system).StartReceivingMessages())));
                wrapper.PushStandardMessage(Message(F1.F1_STANDARD_MESSAGE_ID_T.F1_STM_ID_H2H_SCBUS_RESET));
                // Only one more message is pushed, yet the count must reach four, two above what
                // the first two pushes left.
                Assert.True(WrapperFixture.WaitFor(() => Messages(system).GetAllReceptions().Count == 4));
            }
            finally { system.Disconnect(); system.PhysicalDisconnected(); }
        }

        [Fact]
        public void AWrongChecksumIsReportedWithTheReceivedValue()
        {
            F1.F1_STANDARD_MESSAGE_S message = Message(F1.F1_STANDARD_MESSAGE_ID_T.F1_STM_ID_H2H_SCBUS_RESET);
            // A checksum that differs from what the message needs; the reception's constructor
            // alone must detect it.
            message.checkMsg = 0x1234;
            ivF1StandardMessageReception reception = new ivF1StandardMessageReception(message, DateTime.Now);
            ivF1ChecksumErrorNotification error = reception.AdditionalAssociatedMessages.OfType<ivF1ChecksumErrorNotification>().Single();
            Assert.Equal(0x1234, error.Message.ReceivedChecksum);
        }
    }
}
