/*
 * Contract that reports whether a given ivFTT2 has a TX submodule.
 */
namespace ivF1.FTT2.SubmoduleDetection.Interfaces {

    public interface IivFTT2SubmoduleDetector {

        bool HasTxModule(ivFTT2 ftt);

    } // IivFTT2SubmoduleDetector
} // ivF1.FTT2.SubmoduleDetection.Interfaces
