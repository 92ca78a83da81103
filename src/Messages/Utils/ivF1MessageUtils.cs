/*
 * Packs bytes and 16-bit words into wider integers and recomputes a message checksum. The checksum
 * is the sum of the header fields and all eight parameters, with each float taken as its raw bits,
 * and its low 32 bits are compared with checkMsg. VerifyChecksum returns null on a match and
 * otherwise returns an error message that carries both values.
 */
using System;
using System.Text;
using ivF1.Messages.Entities;
using mutKernel;
using F1;

namespace ivF1.Messages.Utils
{
    public static class ivF1MessageUtils
    {
        /// <summary>
        /// Low goes to bits 0-7 and high to bits 8-15; for example low 0x34 and high 0x12 give
        /// 0x1234.
        /// </summary>
        public static UInt16 MakeWord(byte low, byte high)
        {
            return (UInt16)((high << 8) | (low));
        }

        public static UInt32 MakeLong(UInt16 low, UInt16 high)
        {
            return ((UInt32)low) | (((UInt32)high) << 16);
        }

        public static ivF1ChecksumErrorMessage? VerifyChecksum(this F1.F1_STANDARD_MESSAGE_S message)
        {
            // The first term packs source into bits 0-7, level into bits 8-15 and type into bits
            // 16-31.
            Int64 result = MakeLong(MakeWord(message.source, message.level), message.type);
            result += message.msg_size;
            result += message.seq_index;
            result += message.id;
            result += message.intParam0;
            result += message.intParam1;
            result += message.intParam2;
            result += message.intParam3;
            result += ToDWORD(message.floatParam0);
            result += ToDWORD(message.floatParam1);
            result += ToDWORD(message.floatParam2);
            result += ToDWORD(message.floatParam3);

            // The sum is built in Int64 and can pass 32 bits, so masking keeps only the low 32
            // bits, as a wrapping 32-bit add would.
            result &= 0xFFFFFFFF;
            if (result != (message.checkMsg & 0xFFFFFFFF))
            {
                return new ivF1ChecksumErrorMessage((F1_MESSAGE_SOURCE_T)message.source,
                    message.seq_index,
                    result & 0xFFFFFFFF,
                    message.checkMsg & 0xFFFFFFFF);
            }
            
            return null;
        }

        /// <summary>
        /// Gives the float's IEEE bit pattern as a signed int, so 1.0f gives 0x3F800000 and
        /// negative floats give negative numbers; their low 32 bits still add up as unsigned after
        /// the mask.
        /// </summary>
        public static Int64 ToDWORD(this float value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            return BitConverter.ToInt32(bytes, 0);
        }
    }
}
