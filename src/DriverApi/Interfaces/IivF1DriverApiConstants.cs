/*
 * Shared timeout default; optional parameters compile this value into each caller.
 */
using F1;
namespace ivF1.DriverApi.Interfaces {

    public static class IivF1DriverApiConstants {
        public const uint DefaultTimeout = 5000;
    }
}
