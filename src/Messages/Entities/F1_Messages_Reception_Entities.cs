/*
 * Wraps received messages as reception records that carry a timestamp, a plain-text form and a
 * list of associated notifications. When a standard message is constructed, it checks its
 * per-source sequence index against static counters and its checksum through ivF1MessageUtils. If
 * either check fails, it attaches a sequence or checksum error notification as an associated
 * message. ToString prints the record's own line and then each associated record, so these errors
 * appear directly under the message that raised them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using ivF1.Messages.Utils;

namespace ivF1.Messages.Entities
{
	/* ---------------------------------------------------------------------------------------------
	   Messages reception entities
	   ---------------------------------------------------------------------------------------------*/

	public abstract class ivF1MessageReception
	{
		public readonly DateTime Time;
		/// <summary>
		/// Filled by subclass constructors; ToString prints these entries after the record's own
		/// line.
		/// </summary>
		public readonly List<ivF1MessageReception> AdditionalAssociatedMessages;

		/// <summary>
		/// Type of the payload this record wraps, used to tell reception kinds apart without a type
		/// switch on the record itself.
		/// </summary>
		public abstract Type MessageType { get; }

		public ivF1MessageReception(DateTime time)
		{
			AdditionalAssociatedMessages = new List<ivF1MessageReception>();

			Time = time;
		}

		protected abstract string ToPlainText();
		/// <summary>
		/// Sealed so that subclasses only supply ToPlainText. Each associated record is printed
		/// through its own ToString, on a new line after a CRLF, so nested associations are printed
		/// as well.
		/// </summary>
		public sealed override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(ToPlainText());

			foreach (ivF1MessageReception msg in AdditionalAssociatedMessages)
			{
				sb.Append("\r\n");
				sb.Append(msg.ToString());
			}

			return sb.ToString();
		}

		public XmlNode ToXML()
		{
			return null;
		}
	}


	public class ivF1StandardMessageReception : ivF1MessageReception
	{
		public readonly F1.F1_STANDARD_MESSAGE_S Message;

		/// <summary>
		/// Static, so one counter per source is shared by every reception in the process; each
		/// counter holds the next index expected from its source.
		/// </summary>
		static int m_ll_expected_sequence;
		static int m_hl_expected_sequence;
		static int m_server_expected_sequence;
		static int m_client_expected_sequence;

		public override Type MessageType
		{
			get { return Message.GetType(); }
		}

		public ivF1StandardMessageReception(F1.F1_STANDARD_MESSAGE_S message, DateTime time)
			: base(time)
		{
			Message = message;

			// Reset expected sequence on SCBUS_RESET
			if (Message.id == (int)F1.F1_STANDARD_MESSAGE_ID_T.F1_STM_ID_H2H_SCBUS_RESET)
			{
				// A bus reset zeroes only its own source's counter, and it does so before the
				// check below, so the reset message itself must carry index 0.
				switch ((F1.F1_MESSAGE_SOURCE_T)message.source)
				{
					case F1.F1_MESSAGE_SOURCE_T.F1_MSOURCE_LL:
						m_ll_expected_sequence = 0;
						break;

					case F1.F1_MESSAGE_SOURCE_T.F1_MSOURCE_HL:
						m_hl_expected_sequence = 0;
						break;

					case F1.F1_MESSAGE_SOURCE_T.F1_MSOURCE_INSP_SERVER:
						m_server_expected_sequence = 0;
						break;

					case F1.F1_MESSAGE_SOURCE_T.F1_MSOURCE_INSP_CLIENT:
						m_client_expected_sequence = 0;
						break;
				}
			}

			// Verify the sequence index
			int expected_sequence = 0;
			// The post-increment advances the counter whether or not the index matches. For
			// example, with the counter at 5, a message with index 7 is flagged (expected 5) and
			// the counter becomes 6, so a following message with index 8 is flagged too.
			switch ((F1.F1_MESSAGE_SOURCE_T)message.source)
			{
				case F1.F1_MESSAGE_SOURCE_T.F1_MSOURCE_LL:
					expected_sequence = m_ll_expected_sequence++;
					break;

				case F1.F1_MESSAGE_SOURCE_T.F1_MSOURCE_HL:
					expected_sequence = m_hl_expected_sequence++;
					break;

				case F1.F1_MESSAGE_SOURCE_T.F1_MSOURCE_INSP_SERVER:
					expected_sequence = m_server_expected_sequence++;
					break;

				case F1.F1_MESSAGE_SOURCE_T.F1_MSOURCE_INSP_CLIENT:
					expected_sequence = m_client_expected_sequence++;
					break;
			}

			// Add an additional sub-message if the sequence check failed
			if (expected_sequence != message.seq_index)
			{
				AdditionalAssociatedMessages.Add(
					new ivF1SequenceErrorNotification(
					new ivF1SequenceErrorMessage(
					(F1.F1_MESSAGE_SOURCE_T)message.source, expected_sequence, message.seq_index), time));
			}

			// Verify if the checksum calculation matches with the received value.
			// Add an additional sub-message if it fails
			ivF1ChecksumErrorMessage? checksumError = ivF1MessageUtils.VerifyChecksum(Message);
			if (checksumError != null)
			{
				AdditionalAssociatedMessages.Add(
					new ivF1ChecksumErrorNotification((ivF1ChecksumErrorMessage)checksumError, time));
			}
		}

		protected override string ToPlainText()
		{
			// The placeholders are not in argument order: {5} is Time, {3} and {4} are intParam0
			// and intParam1, and {6} to {11} are intParam2, intParam3 and the four float
			// parameters.
			return (string.Format("{5:MM/dd/yy H:mm:ss}: Standard message {0}, Level: {1}, Source: {2}, Params: ({3},{4},{6},{7},{8},{9},{10},{11})",
				(F1.F1_STANDARD_MESSAGE_ID_T)Message.id, (F1.F1_MESSAGE_LEVEL_T)Message.level, (F1.F1_MESSAGE_SOURCE_T)Message.source, Message.intParam0, Message.intParam1, Time,
				Message.intParam2, Message.intParam3,
				Message.floatParam0, Message.floatParam1, Message.floatParam2, Message.floatParam3));
		}
	}

	/// <summary>
	/// Payload of a sequence error, with both indexes kept so the log line can show the gap.
	/// </summary>
	public struct ivF1SequenceErrorMessage
	{
		public F1.F1_MESSAGE_SOURCE_T MessageSource;

		public int ExpectedSequence;
		public int ReceivedSequence;

		public ivF1SequenceErrorMessage(F1.F1_MESSAGE_SOURCE_T messageSource, int expectedSequence, int receivedSequence)
		{
			MessageSource = messageSource;
			ExpectedSequence = expectedSequence;
			ReceivedSequence = receivedSequence;
		}
	}

	/// <summary>
	/// Payload of a checksum error; the notification prints both checksums in hexadecimal.
	/// </summary>
	public struct ivF1ChecksumErrorMessage
	{
		public F1.F1_MESSAGE_SOURCE_T MessageSource;

		public long MessageSequence;
		public long CalculatedChecksum;
		public long ReceivedChecksum;

		public ivF1ChecksumErrorMessage(F1.F1_MESSAGE_SOURCE_T messageSource, long messageSequence, long calculatedChecksum, long receivedChecksum)
		{
			MessageSource = messageSource;
			MessageSequence = messageSequence;
			CalculatedChecksum = calculatedChecksum;
			ReceivedChecksum = receivedChecksum;
		}
	}

	public class ivF1SequenceErrorNotification : ivF1MessageReception
	{
		public readonly ivF1SequenceErrorMessage Message;

		public override Type MessageType
		{
			get { return Message.GetType(); }
		}

		public ivF1SequenceErrorNotification(ivF1SequenceErrorMessage message, DateTime time)
			: base(time)
		{
			Message = message;
		}

		protected override string ToPlainText()
		{
			return (string.Format("{0:MM/dd/yy H:mm:ss}: Sequence error notification. Source: {1}, Expected SQ: {2}, Received SQ: {3}", Time, Message.MessageSource, Message.ExpectedSequence, Message.ReceivedSequence));
		}
	}

	public class ivF1ChecksumErrorNotification : ivF1MessageReception
	{
		public readonly ivF1ChecksumErrorMessage Message;

		public override Type MessageType
		{
			get { return Message.GetType(); }
		}

		public ivF1ChecksumErrorNotification(ivF1ChecksumErrorMessage message, DateTime time)
			: base(time)
		{
			Message = message;
		}

		protected override string ToPlainText()
		{
			return (string.Format("{0:MM/dd/yy H:mm:ss}: Checksum error notification. Source: {1}, SQ: {2}, Expected Checksum: 0x{3:x}, Received Checksum: 0x{4:x}", Time, Message.MessageSource, Message.MessageSequence, Message.CalculatedChecksum, Message.ReceivedChecksum));
		}
	}

	public class ivF1UnexpectedDisconnectionNotification : ivF1MessageReception
	{
		public override Type MessageType
		{
			// Returns object because this notification wraps no message payload.
			get { return typeof(object); }
		}

		public ivF1UnexpectedDisconnectionNotification(DateTime time)
			: base(time)
		{
		}

		protected override string ToPlainText()
		{
			return (string.Format("{0:MM/dd/yy H:mm:ss}: Unexpected disconnection notification.", Time));
		}
	}
}
