/*
 * Raised for bad calibration file paths, extensions or resource names, and for failed temp-file
 * writes, with the cause wrapped when there is one.
 */
using System;

namespace ivF1.SNS.Exceptions
{
    public class ivF1SNSException : Exception
    {
        public ivF1SNSException(string message)
            : base(message)
        {
        }

        public ivF1SNSException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
