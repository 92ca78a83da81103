/*
 * Contract that lists the built-in SNSI files.
 */
using System.Collections.Generic;
using ivF1.SNS.Entities;

namespace ivF1.SNS.Interfaces {
    public interface IivF1BuiltInSNSIFileDetector {
        List<ivF1SNSIFile> GetBuiltInSNSIFiles();
    }
}
