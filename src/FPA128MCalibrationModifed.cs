/*
 * Void callback signature with no parameters, so handlers learn nothing about the change.
 */
namespace ivF1 {

    public delegate void FPA128MCalibrationModifed();
}
