/*
 * Holds per-shot echo arrays for a scan: Shots is filled with one-based shot numbers, e.g. 1, 2, 3
 * for three shots, while both echo arrays start zeroed.
 */
namespace ivF1.FPA128M
{
    public class ivF1ScanCalibrationEchoes
    {
        public readonly int NumberOfShots;
        public double[] Shots;
        public double[] AccumulatedEchos;
        public double[] InstantaneousEchos;

        public ivF1ScanCalibrationEchoes(int numberOfShots)
        {
            NumberOfShots = numberOfShots;
            Shots = new double[numberOfShots];
            for (int a = 0; a < numberOfShots; a++)
            {
                Shots[a] = a + 1;
            }
            AccumulatedEchos = new double[numberOfShots];
            InstantaneousEchos = new double[numberOfShots];
        }
    }

}
