/*
 * Exposes a read-only setting id of the uint kind that the SNS manager calls take.
 */
namespace ivF1.SNS.Interfaces {
    public interface IivF1SettingIdProvider {
        uint Id { get; }
    }
}
